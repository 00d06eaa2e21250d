/*
 * The one MonoBehaviour that TelemetryManager spawns when the main menu wakes. It sends the mod_launch events on
 * its first frame, a mod_heartbeat every hour after that, and posts each JSON payload with UnityWebRequest.
 */
using System.Collections;
using BepInEx.Logging;
using UnityEngine;
using UnityEngine.Networking;

namespace Belriro.Common.Managers.Telemetry
{
    internal class TelemetryRunner : MonoBehaviour
    {
        private const float HeartbeatSeconds = 3600f;
        private static readonly ManualLogSource _logger = BepInEx.Logging.Logger.CreateLogSource("TelemetryRunner");

        public static TelemetryRunner? Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            // Launch events go out once, on the first frame, before the hourly loop starts.
            TelemetryManager.SendModLaunchEvents();
            StartCoroutine(HeartbeatLoop());
        }

        private void OnDestroy()
        {
            // The newest runner becomes Instance, and this clears it only while it still points
            // here, so an older runner's destruction can't drop a newer one.
            if (Instance == this) Instance = null;
        }

        private IEnumerator HeartbeatLoop()
        {
            while (true)
            {
                // This wait runs on real time, so pausing or scaling game time doesn't stretch the
                // hour. Each heartbeat reports the fixed 3,600,000 ms, not the time actually
                // measured.
                yield return new WaitForSecondsRealtime(HeartbeatSeconds);
                TelemetryManager.SendHeartbeatEvents((long)(HeartbeatSeconds * 1000));
            }
        }

        public void PostPayload(string url, string payload)
        {
            // Each post runs as its own coroutine on this runner, so posts overlap and end if the
            // runner is destroyed.
            StartCoroutine(Post(url, payload));
        }

        private IEnumerator Post(string url, string payload)
        {
            using (UnityWebRequest req = UnityWebRequest.Post(url, payload, "application/json"))
            {
                // The timeout is in seconds. A timed-out or failed post is only logged as a
                // warning and is never retried.
                req.timeout = 10;
                yield return req.SendWebRequest();

                if (req.result == UnityWebRequest.Result.Success)
                    _logger.LogDebug($"Telemetry events posted (HTTP {req.responseCode}).");
                else
                    _logger.LogWarning($"Telemetry post failed: {req.error}");
            }
        }
    }
}
