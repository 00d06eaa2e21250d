/*
 * Tests the telemetry manager end to end. A mod is registered under ModId, and its events are
 * caught in one of two ways: by a local HTTP listener, or by reading the POST lines the run prints
 * to the captured console. Their JSON is then checked field by field. Each test opens a TestHost
 * first so that registries, counters, config bindings and PlayerPrefs start empty. Private
 * handlers are reached by reflection to feed log lines and unhandled exceptions straight in. The
 * ShieldMeBruh namespace makes stack frames carry the registered mod's prefix, which is how errors
 * are matched to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using BepInEx.Configuration;
using UnityEngine;
using Xunit;
using Belriro.Common.Managers.Configuration;
using Belriro.Common.Managers.Telemetry;

namespace ShieldMeBruh
{
    /// <summary>
    /// Lives in the ShieldMeBruh namespace so that its frames in a stack trace carry the prefix the
    /// error matching looks for.
    /// </summary>
    internal static class Patches
    {
        /// <summary>
        /// Throwing and catching gives the exception a stack trace with this method in it. An
        /// exception only created with new has no trace, so the location check would have no frame
        /// to find.
        /// </summary>
        public static Exception Thrown(Exception ex)
        {
            try { throw ex; }
            catch (Exception caught) { return caught; }
        }

        /// <summary>
        /// Logs a caught exception through Unity's logger, so it reaches telemetry the way a
        /// handled error in the mod would, with Block as the top frame.
        /// </summary>
        public static void Block()
        {
            try { throw new InvalidOperationException("shield broke"); }
            catch (Exception ex) { Debug.LogException(ex); }
        }
    }
}

namespace Belriro.Common.Tests
{
    public class TelemetryTests
    {
        /// <summary>
        /// Passed to Register as the mod's id and expected as the prefix of mod_version, e.g.
        /// "belriro.shieldmebruh-1.0.0".
        /// </summary>
        private const string ModId = "belriro.shieldmebruh";

        // A server on this machine that keeps the JSON bodies posted to it.
        private sealed class PayloadServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public readonly List<JsonElement> Payloads = new List<JsonElement>();
            public readonly string Url;

            public PayloadServer()
            {
                // Binding port 0 lets the OS choose a free port. The probe is stopped at once so
                // the HttpListener can take that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
                probe.Stop();
                _listener.Prefixes.Add(Url);
                _listener.Start();
                // Only one request is accepted per call, so OnRequest arms it again after each
                // body.
                _listener.BeginGetContext(OnRequest, null);
                // Points the web requests made during the test at this listener. Dispose clears it
                // again.
                Environment.SetEnvironmentVariable("STUB_WEB_BASE", Url);
            }

            private void OnRequest(IAsyncResult result)
            {
                HttpListenerContext context;
                // EndGetContext throws once Dispose has closed the listener, so returning here
                // ends the accept loop without arming it again.
                try { context = _listener.EndGetContext(result); }
                catch (Exception) { return; }
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    var payload = JsonDocument.Parse(reader.ReadToEnd()).RootElement;
                    // Locked because WaitFor scans the list from the test thread while requests
                    // arrive on other threads.
                    lock (Payloads) Payloads.Add(payload);
                }
                // A 204 with no body answers the post, and Close sends it.
                context.Response.StatusCode = 204;
                context.Response.Close();
                _listener.BeginGetContext(OnRequest, null);
            }

            // Runs frames until an event of that name has been posted.
            public JsonElement WaitFor(string eventName)
            {
                // 200 passes of a 1/30 s frame plus a 10 ms sleep give roughly two seconds of wall
                // time and about 6.7 seconds of game time before the timeout.
                for (int i = 0; i < 200; i++)
                {
                    lock (Payloads)
                    {
                        // Returns the whole payload, not just the event, so callers can read
                        // top-level fields such as client_id as well as events.
                        foreach (var payload in Payloads)
                            foreach (var ev in payload.GetProperty("events").EnumerateArray())
                                if (ev.GetProperty("name").GetString() == eventName) return payload;
                    }
                    // A frame is run on each pass so that frame-driven code under test gets to
                    // move on between checks.
                    EngineLoop.RunFrame(1f / 30f);
                    Thread.Sleep(10);
                }
                throw new TimeoutException($"no {eventName} posted");
            }

            public void Dispose()
            {
                // Cleared before closing so nothing later in the process is still pointed at a
                // closed port.
                Environment.SetEnvironmentVariable("STUB_WEB_BASE", null);
                _listener.Close();
            }
        }

        // The events posted so far, as the stand-in's request log shows their bodies.
        private static List<JsonElement> Posted(TestHost host) => host.Output.Split('\n')
            .Where(l => l.StartsWith("[UnityWebRequest] POST "))
            .SelectMany(l => JsonDocument.Parse(l.Substring(l.IndexOf('{'))).RootElement.GetProperty("events").EnumerateArray())
            .Select(e => e.GetProperty("params"))
            .ToList();

        /// <summary>
        /// Calls the manager's private log hook directly with the three arguments Unity's
        /// logMessageReceived passes. This lets a test set the exact condition, stack text and log
        /// type, and the type defaults to Error.
        /// </summary>
        private static void LogError(string condition, string stackTrace, LogType type = LogType.Error) =>
            typeof(TelemetryManager).GetMethod("OnLogMessageReceived", BindingFlags.Static | BindingFlags.NonPublic)!
                .Invoke(null, new object[] { condition, stackTrace, type });

        [Fact]
        public void OptedInPlayersPostLaunchHeartbeatSessionAndErrorEvents()
        {
            // TestHost must come first: its constructor clears STUB_WEB_BASE, so a server created
            // before it would lose its URL.
            using var host = new TestHost();
            using var server = new PayloadServer();
            // Launch, heartbeat and session events are tested with opt-in switched on. The error
            // tests below leave it at its default of off and still see posts.
            TelemetryManager.IsEnabled = true;
            TelemetryManager.Register("Shield Me Bruh", "1.0.0", ModId);

            // Building the main menu is what the launch event is awaited on.
            TestHost.StartGame();
            var launch = server.WaitFor("mod_launch");
            Assert.Equal(TelemetryManager.GetClientId(), launch.GetProperty("client_id").GetString());
            var launchParams = launch.GetProperty("events")[0].GetProperty("params");
            Assert.Equal("Shield Me Bruh", launchParams.GetProperty("mod_name").GetString());
            // mod_version joins id and version with a hyphen: "belriro.shieldmebruh" and "1.0.0"
            // give "belriro.shieldmebruh-1.0.0".
            Assert.Equal(ModId + "-1.0.0", launchParams.GetProperty("mod_version").GetString());
            Assert.Equal(JsonValueKind.False, launchParams.GetProperty("is_server").ValueKind);
            Assert.Equal(100, launchParams.GetProperty("engagement_time_msec").GetInt32());

            // A single 3600-second frame moves game time on by an hour in one step, which brings a
            // heartbeat due.
            EngineLoop.RunFrame(3600f);
            server.WaitFor("mod_heartbeat");

            // Setting m_localPlayer before OnSpawned makes this the local player's spawn.
            // mod_count is 1 because only one mod is registered here.
            var player = new GameObject("Player").AddComponent<Player>();
            Player.m_localPlayer = player;
            player.OnSpawned(false);
            Assert.Equal(1, server.WaitFor("world_session_start").GetProperty("events")[0].GetProperty("params").GetProperty("mod_count").GetInt32());

            ShieldMeBruh.Patches.Block();
            var error = server.WaitFor("mod_error").GetProperty("events")[0].GetProperty("params");
            Assert.Equal("InvalidOperationException", error.GetProperty("error_type").GetString());
            Assert.Equal("shield broke", error.GetProperty("error_message").GetString());
            // The location is expected to end in the bare name of this file. The line number after
            // the colon is left open because it shifts with edits.
            Assert.StartsWith("ShieldMeBruh.Patches.Block () (TelemetryTests.cs:", error.GetProperty("error_location").GetString());
        }

        [Fact]
        public void ErrorsAreMatchedToTheModInTheirStackAndSanitised()
        {
            using var host = new TestHost();
            // Opt-in stays at its default of off: error reports go out under
            // IsErrorReportingEnabled alone.
            TelemetryManager.Register("Shield Me Bruh", "1.0.0", ModId);

            // The first frame is engine code and is skipped. The "Type: message" condition is
            // split into error_type and error_message, and the location's path is cut to its file
            // name with "at" dropped.
            LogError("NullReferenceException: Object reference not set", "UnityEngine.Object.Destroy ()\nShieldMeBruh.Patches.Block (System.Int32 damage) (at /home/dev/src/ShieldMeBruh/Patches.cs:42)\n");
            // No frame starts with the mod's namespace, so nothing is posted for this line.
            LogError("Boom in other mod", "OtherMod.Main.Run () [0x0000c] in <8f2e1c>:0\n");
            // The "+" of a nested type still matches. The leading "at " and the trailing offset
            // and module text are stripped, and with no "Type:" prefix the type falls back to
            // "Exception".
            LogError("Took damage", "at ShieldMeBruh+Inner.Hit () [0x0000c] in <8f2e1c>:0\n");
            // Warnings are not reported.
            LogError("Warning only", "ShieldMeBruh.Patches.Warn ()", LogType.Warning);
            // Expected to be dropped even though its stack names the mod, because conditions of
            // this form are filtered out.
            LogError("MultiUserChest: storage gone", "ShieldMeBruh.Patches.Chest ()");

            var posted = Posted(host);
            // Of the five lines, only the first and third are expected as posts, in that order.
            Assert.Equal(2, posted.Count);
            Assert.Equal("Shield Me Bruh", posted[0].GetProperty("mod_name").GetString());
            Assert.Equal("NullReferenceException", posted[0].GetProperty("error_type").GetString());
            Assert.Equal("Object reference not set", posted[0].GetProperty("error_message").GetString());
            Assert.Equal("ShieldMeBruh.Patches.Block (System.Int32 damage) (Patches.cs:42)", posted[0].GetProperty("error_location").GetString());
            Assert.Equal("Exception", posted[1].GetProperty("error_type").GetString());
            Assert.Equal("Took damage", posted[1].GetProperty("error_message").GetString());
            Assert.Equal("ShieldMeBruh+Inner.Hit ()", posted[1].GetProperty("error_location").GetString());

            // With error reporting off, even a matching error line is not posted, so the count
            // stays at two.
            TelemetryManager.IsErrorReportingEnabled = false;
            LogError("ArgumentException: late", "ShieldMeBruh.Patches.Late ()");
            Assert.Equal(2, Posted(host).Count);
        }

        [Fact]
        public void UnhandledExceptionsFromTheModAreReportedButKnownQuirksAreNot()
        {
            using var host = new TestHost();
            TelemetryManager.Register("Shield Me Bruh", "1.0.0", ModId);
            // The private handler for AppDomain unhandled exceptions, invoked directly so nothing
            // brings down the test process.
            var handler = typeof(TelemetryManager).GetMethod("OnUnhandledAppDomainException", BindingFlags.Static | BindingFlags.NonPublic)!;

            // A NullReferenceException with this message is expected to be left out as a known
            // quirk, even though it was thrown from the mod's frame.
            handler.Invoke(null, new object[] { this, new UnhandledExceptionEventArgs(ShieldMeBruh.Patches.Thrown(new NullReferenceException("Null method for Foo")), false) });
            handler.Invoke(null, new object[] { this, new UnhandledExceptionEventArgs(ShieldMeBruh.Patches.Thrown(new ArgumentException("bad shield")), false) });

            var posted = Assert.Single(Posted(host));
            Assert.Equal("ArgumentException", posted.GetProperty("error_type").GetString());
            // The location starts at Thrown because that is where the exception was thrown and
            // caught.
            Assert.StartsWith("ShieldMeBruh.Patches.Thrown", posted.GetProperty("error_location").GetString());
        }

        [Fact]
        public void ErrorsAreSentOnceEachAndAtMostTenASession()
        {
            using var host = new TestHost();
            TelemetryManager.Register("Shield Me Bruh", "1.0.0", ModId);

            // The three identical errors share one signature, so only the first is posted.
            for (int i = 0; i < 3; i++) LogError("Exception: same", "ShieldMeBruh.Patches.Same ()");
            // Each location differs, so these are distinct errors. The session cap stops them
            // after nine: one from above plus nine gives ten.
            for (int i = 0; i < 12; i++) TelemetryManager.SendModError("Shield Me Bruh", "1.0.0", new Exception("quoted \"bad\"\nvalue"), $"Patches.cs:{i}");

            var posted = Posted(host);
            Assert.Equal(10, posted.Count);
            Assert.Single(posted, p => p.GetProperty("error_location").GetString() == "ShieldMeBruh.Patches.Same ()");
            // posted[1] is the first SendModError post. Its quotes and newline must survive JSON
            // encoding and come back unchanged.
            Assert.Equal("quoted \"bad\"\nvalue", posted[1].GetProperty("error_message").GetString());
        }

        [Fact]
        public void OptInComesFromTheBoundConfigsElsePlayerPrefs()
        {
            using var host = new TestHost();
            // With no config bound and no PlayerPrefs set, telemetry is off and error reports are
            // on.
            Assert.False(TelemetryManager.IsEnabled);
            Assert.True(TelemetryManager.IsErrorReportingEnabled);
            // While no config is bound, the opt-in is read from PlayerPrefs.
            PlayerPrefs.SetInt("Belriro_Telemetry_OptIn", 1);
            Assert.True(TelemetryManager.IsEnabled);

            string folder = Directory.CreateTempSubdirectory().FullName;
            var first = new ConfigFile(Path.Combine(folder, "first.cfg"), true);
            var second = new ConfigFile(Path.Combine(folder, "second.cfg"), true);
            ConfigSyncBase.Bind(first);
            ConfigSyncBase.Bind(second);
            // Once configs are bound their entries win over PlayerPrefs, and the new entry's
            // default of false hides the stored 1.
            Assert.False(TelemetryManager.IsEnabled);

            // Setting these properties writes to every bound config, not only the first.
            TelemetryManager.IsEnabled = true;
            TelemetryManager.IsErrorReportingEnabled = false;
            // Bind on an existing section and key returns the entry already bound, so its Value
            // shows what the setter stored.
            Assert.True(second.Bind("Local Config", "Enable Anonymous Telemetry", false, "").Value);
            Assert.False(first.Bind("Local Config", "Send Error Reports", true, "").Value);
            // The change is also saved to the first config's file on disk.
            Assert.Contains("Enable Anonymous Telemetry = true", File.ReadAllText(first.ConfigFilePath));
            // PlayerPrefs are updated too: the opt-in stays 1 and error reports are stored as 0.
            // Reading with a default of 1 shows the key was actually written.
            Assert.Equal(1, PlayerPrefs.GetInt("Belriro_Telemetry_OptIn"));
            Assert.Equal(0, PlayerPrefs.GetInt("Belriro_Telemetry_ErrorReports_Enabled", 1));
        }
    }
}
