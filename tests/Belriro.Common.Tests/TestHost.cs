// Helpers the tests share: running frames of the stand-in engine, catching what the run prints and logs, and
// starting each test from a clean process-wide state (the library keeps its registries in AppDomain data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Belriro.Common.Managers.Configuration;
using Belriro.Common.Managers.Telemetry;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belriro.Common.Tests
{
    /// <summary>
    /// Each test creates one in a using statement. The constructor wipes process-wide state left by
    /// earlier tests, and Dispose undoes the log hook and the console redirect. Because this state
    /// is global, tests run one at a time.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        /// <summary>
        /// Saved at construction so Dispose can put the console back.
        /// </summary>
        private readonly TextWriter _originalOut = System.Console.Out;
        private readonly StringWriter _out = new StringWriter();
        public readonly List<(string Condition, LogType Type)> Logs = new List<(string, LogType)>();

        public TestHost()
        {
            // Only root objects are destroyed, since destroying a root takes its children with it.
            foreach (var go in Resources.FindObjectsOfTypeAll<GameObject>())
                if (go.transform.parent == null) UnityEngine.Object.Destroy(go);
            // Destroy takes effect at the end of a frame, so a zero-length frame is run to finish
            // it before the rest of the reset.
            EngineLoop.RunFrame(0f);
            // Clearing these shared entries, including the launch-sent flag, lets each test
            // register mods afresh and see mod_launch again.
            foreach (string key in new[]
            {
                "Belriro_Shared_Telemetry_Entries", "Belriro_Shared_Telemetry_LaunchSent",
                "Belriro_Shared_Splash_Entries", "Belriro_Shared_Splash_Shown"
            })
                AppDomain.CurrentDomain.SetData(key, null);
            var telemetry = typeof(TelemetryManager);
            ((HashSet<string>)telemetry.GetField("_dispatchedErrorSignatures", BindingFlags.Static | BindingFlags.NonPublic)!.GetValue(null)!).Clear();
            telemetry.GetField("_errorDispatchCount", BindingFlags.Static | BindingFlags.NonPublic)!.SetValue(null, 0);
            var config = typeof(ConfigSyncBase);
            // Nulling these properties and emptying the entry lists leaves no config bound, so
            // opt-in falls back to PlayerPrefs, which are wiped next.
            foreach (string name in new[] { "EnableAnonymousTelemetry", "SendErrorReports" })
                config.GetProperty(name, BindingFlags.Static | BindingFlags.Public)!.SetValue(null, null);
            foreach (string name in new[] { "_telemetryEntries", "_errorReportEntries" })
                ((System.Collections.IList)config.GetField(name, BindingFlags.Static | BindingFlags.NonPublic)!.GetValue(null)!).Clear();
            PlayerPrefs.DeleteAll();
            // Cleared here, so a PayloadServer must be created after TestHost for its URL to
            // stick.
            Environment.SetEnvironmentVariable("STUB_WEB_BASE", null);
            // Fresh input and localization instances keep keys and translations from a previous
            // test from leaking in.
            ZInput.instance = new ZInput();
            ZInput.GamepadActive = false;
            Localization.instance = new Localization();
            Application.logMessageReceived += OnLog;
            // Console output is captured from here on. Output returns it, and Posted parses the
            // POST lines in it.
            System.Console.SetOut(_out);
        }

        public string Output
        {
            get { lock (_out) return _out.ToString(); }
        }

        public static void Run(float seconds)
        {
            // Steps in 1/30 s frames until the total reaches seconds. Run(1f) runs about 30
            // frames, and float rounding can add one.
            for (float t = 0f; t < seconds; t += 1f / 30f) EngineLoop.RunFrame(1f / 30f);
        }

        // The game's start: the font, an EventSystem and FejdStartup with its main menu up.
        public static void StartGame()
        {
            new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
            new TMPro.TMP_FontAsset { name = "Valheim-AveriaSerifLibre" };
            var startup = new GameObject("FejdStartup");
            var menu = new GameObject("MainMenu");
            menu.transform.SetParent(startup.transform, false);
            // The menu is made a child of FejdStartup and handed to it as m_mainMenu.
            startup.AddComponent<FejdStartup>().m_mainMenu = menu;
        }

        /// <summary>
        /// Depth-first search that checks the root itself first. It returns the first transform
        /// with that name, or null if there is none.
        /// </summary>
        public static Transform? Find(Transform root, string name)
        {
            if (root.name == name) return root;
            foreach (Transform child in root)
            {
                Transform? found = Find(child, name);
                if (found != null) return found;
            }
            return null;
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            // Locked so that log calls arriving from other threads don't race with reads of the
            // list.
            lock (Logs) Logs.Add((condition, type));
        }

        public void Dispose()
        {
            // Unhooked so that a later test's logs do not land in this instance.
            Application.logMessageReceived -= OnLog;
            System.Console.SetOut(_originalOut);
        }
    }
}
