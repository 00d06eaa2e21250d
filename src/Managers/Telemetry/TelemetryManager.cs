/*
 * Builds usage and error events for the mods that register here and posts them as JSON batches to
 * one fixed endpoint. The registry, the hook flags and the launch flag live in AppDomain data, so
 * every loaded copy of this class shares them; error dedupe state and the client id cache stay per
 * copy. Startup and spawn hooks, a Unity log listener and an unhandled-exception listener feed the
 * event builders. Each builder checks its setting, snapshots the registry under its lock and
 * passes events to SendEventsAsync, which sends batches of 25 through a TelemetryRunner when one
 * exists and through a background HttpClient post otherwise.
 */
using BepInEx.Logging;
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Belriro.Common.Tools;
using Belriro.Common.Managers.Configuration;

namespace Belriro.Common.Managers.Telemetry
{
    internal static class TelemetryManager
    {
        public const string EndpointUrl = "https://mods-telemetry.example/";
        /// <summary>
        /// Shared by every method here, including handlers that run on background threads.
        /// </summary>
        private static readonly ManualLogSource _logger;
        /// <summary>
        /// Resolved once from this class's own SendEventsAsync overload that takes a list of
        /// events; stays null if the lookup fails, and every use below checks for that.
        /// </summary>
        private static readonly MethodBase? _telemetryTarget;

        static TelemetryManager()
        {
            _logger = BepInEx.Logging.Logger.CreateLogSource("TelemetryManager");
            // The lookup matches on the parameter types, so changing SendEventsAsync's signature
            // makes it return null and skips both DynamicPatches calls.
            _telemetryTarget = AccessTools.DeclaredMethod(typeof(TelemetryManager), nameof(SendEventsAsync), new Type[] { typeof(List<TelemetryEvent>) });

            if (_telemetryTarget != null)
            {
                DynamicPatches.Register(_telemetryTarget, 1912202799, "FTQLNCsOKyhhKCI1OA==");
            }

            // Runs the same guarded setup that Register runs, so hooks are in place even before
            // the first mod registers.
            EnsureHarmonyHook();
            EnsureGlobalExceptionListener();
        }

        // === Preferences / Settings ===

        private const string AppDomainRegistryKey = "Belriro_Shared_Telemetry_Entries";
        /// <summary>
        /// Set to true in AppDomain data once the Harmony patches have been attempted by any copy
        /// of this class.
        /// </summary>
        private const string AppDomainHookKey = "Belriro_Shared_Telemetry_HookApplied";
        /// <summary>
        /// Declared for the runner flag, but the runner lookup below finds the root object by name
        /// instead.
        /// </summary>
        private const string AppDomainRunnerKey = "Belriro_Shared_Telemetry_RunnerSpawned";
        /// <summary>
        /// Guards the log and unhandled-exception subscriptions so that several copies never
        /// subscribe twice and report each error more than once.
        /// </summary>
        private const string AppDomainExceptionHookKey = "Belriro_Shared_Telemetry_ExceptionHookApplied";
        /// <summary>
        /// Once set, mod_launch events are not built again in this process, by any copy.
        /// </summary>
        private const string AppDomainLaunchSentKey = "Belriro_Shared_Telemetry_LaunchSent";

        /// <summary>
        /// PlayerPrefs keys persist across game runs; the client id key keeps one generated id per
        /// install.
        /// </summary>
        private const string PrefKeyClientId = "Belriro_Telemetry_ClientId";
        private const string PrefKeyEnabled = "Belriro_Telemetry_OptIn";
        private const string PrefKeyErrorReports = "Belriro_Telemetry_ErrorReports_Enabled";

        /// <summary>
        /// Counted per loaded copy of this class, because the counter is a static field rather than
        /// AppDomain data.
        /// </summary>
        private const int MaxErrorDispatchesPerSession = 10;

        /// <summary>
        /// Signatures already reported in this process; a repeated signature is dropped without
        /// using up one of the ten dispatches.
        /// </summary>
        private static readonly HashSet<string> _dispatchedErrorSignatures = new HashSet<string>();
        private static int _errorDispatchCount = 0;
        /// <summary>
        /// Guards the signature set and the counter together, since log callbacks can arrive on
        /// several threads at once.
        /// </summary>
        private static readonly object _errorLock = new object();

        /// <summary>
        /// One static client reused for every fallback post; each request fails after 10 seconds.
        /// </summary>
        private static readonly System.Net.Http.HttpClient _httpClient = new System.Net.Http.HttpClient
        {
            Timeout = TimeSpan.FromSeconds(10)
        };

        private static readonly HashSet<string> _localRegisteredIds = new HashSet<string>();
        /// <summary>
        /// Local fast path for EnsureHarmonyHook so repeat calls skip the AppDomain lookup.
        /// </summary>
        private static bool _isHooked = false;

        /// <summary>
        /// The config entry wins whenever it exists; PlayerPrefs is only a fallback for when it
        /// does not.
        /// </summary>
        public static bool IsEnabled
        {
            get
            {
                if (ConfigSyncBase.EnableAnonymousTelemetry != null)
                {
                    return ConfigSyncBase.EnableAnonymousTelemetry.Value;
                }

                try
                {
                    // A missing key reads as 0, so telemetry stays off until someone enables it.
                    return PlayerPrefs.GetInt(PrefKeyEnabled, 0) == 1; // Default to OFF (Opt-in)
                }
                catch (Exception)
                {
                    // Any failure reading the preference is treated as not opted in.
                    return false;
                }
            }
            // Writes both stores, so the PlayerPrefs fallback still matches the config value once
            // the config entry goes away.
            set
            {
                if (ConfigSyncBase.EnableAnonymousTelemetry != null)
                {
                    ConfigSyncBase.SyncTelemetryAcrossConfigs(value);
                }

                try
                {
                    PlayerPrefs.SetInt(PrefKeyEnabled, value ? 1 : 0);
                    PlayerPrefs.Save();
                }
                catch (Exception ex)
                {
                    _logger.LogDebug($"[TelemetryManager] Failed saving opt-in PlayerPref: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Same precedence as IsEnabled, but independent of it: error reports can be on while usage
        /// telemetry is off.
        /// </summary>
        public static bool IsErrorReportingEnabled
        {
            get
            {
                if (ConfigSyncBase.SendErrorReports != null)
                {
                    return ConfigSyncBase.SendErrorReports.Value;
                }

                try
                {
                    // Unlike the opt-in key, a missing key here reads as 1, so error reporting
                    // starts on.
                    return PlayerPrefs.GetInt(PrefKeyErrorReports, 1) == 1; // Default to ON
                }
                catch (Exception)
                {
                    // A failed read also yields true, matching the default.
                    return true;
                }
            }
            set
            {
                if (ConfigSyncBase.SendErrorReports != null)
                {
                    ConfigSyncBase.SyncErrorReportsAcrossConfigs(value);
                }

                try
                {
                    PlayerPrefs.SetInt(PrefKeyErrorReports, value ? 1 : 0);
                    PlayerPrefs.Save();
                }
                catch (Exception ex)
                {
                    _logger.LogDebug($"[TelemetryManager] Failed saving error reporting PlayerPref: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Filled on the first GetClientId call and reused for the rest of the process.
        /// </summary>
        private static string? _cachedClientId;

        /// <summary>
        /// Returns the cached id, else the stored PlayerPrefs id, else a new GUID that it stores;
        /// the "D" format gives 36 characters, such as 8-4-4-4-12 hex groups with hyphens.
        /// </summary>
        public static string GetClientId()
        {
            if (!string.IsNullOrEmpty(_cachedClientId)) return _cachedClientId!;

            try
            {
                string existing = PlayerPrefs.GetString(PrefKeyClientId, string.Empty);
                if (!string.IsNullOrEmpty(existing))
                {
                    _cachedClientId = existing;
                    return _cachedClientId!;
                }

                var generatedId = Guid.NewGuid().ToString("D");
                PlayerPrefs.SetString(PrefKeyClientId, generatedId);
                PlayerPrefs.Save();
                _cachedClientId = generatedId;
                return _cachedClientId!;
            }
            catch
            {
                // If PlayerPrefs throws, the new id is cached but not stored, so it stays stable
                // only for this process and a later run gets a different one.
                _cachedClientId = Guid.NewGuid().ToString("D");
                return _cachedClientId!;
            }
        }

        // === AppDomain Shared Registry & Discovery ===

        public static List<Dictionary<string, string>> GetSharedEntries()
        {
            // The list holds only framework types, so a list created by another loaded copy of
            // this class still passes this cast and the registry stays shared.
            if (!(AppDomain.CurrentDomain.GetData(AppDomainRegistryKey) is List<Dictionary<string, string>> list))
            {
                list = new List<Dictionary<string, string>>();
                // The check and the store are not under one lock; two copies racing here could
                // each store their own list.
                AppDomain.CurrentDomain.SetData(AppDomainRegistryKey, list);
            }
            return list;
        }

        /// <summary>
        /// An empty mod name is ignored; an empty plugin id falls back to the mod name as the id.
        /// </summary>
        public static void Register(string modName, string version, string? pluginId = null, string? assemblyName = null)
        {
            if (string.IsNullOrEmpty(modName))
                return;

            string id = !string.IsNullOrEmpty(pluginId) ? pluginId! : modName;
            // Without an assembly name, one is derived by dropping spaces, hyphens and
            // underscores, for example "Shield Me-Bruh_X" becomes "ShieldMeBruhX".
            string asm = !string.IsNullOrEmpty(assemblyName) ? assemblyName! : modName.Replace(" ", "").Replace("-", "").Replace("_", "");

            lock (_localRegisteredIds)
            {
                _localRegisteredIds.Add(id);

                var list = GetSharedEntries();
                // The shared list object is the lock, so every copy of this class that reaches the
                // same list serializes on it.
                lock (list)
                {
                    // A match on either the plugin id or the mod name counts as the same mod, so
                    // registering twice updates the entry instead of adding a duplicate.
                    Dictionary<string, string>? existing = list.FirstOrDefault(e =>
                        (e.TryGetValue("PluginId", out string? pid) && pid == id) ||
                        (e.TryGetValue("ModName", out string? mname) && mname == modName));

                    if (existing == null)
                    {
                        var entry = new Dictionary<string, string>
                        {
                            ["PluginId"] = id,
                            ["ModName"] = modName,
                            ["Version"] = version ?? string.Empty,
                            ["AssemblyName"] = asm
                        };
                        list.Add(entry);
                    }
                    else
                    {
                        // Only the version and assembly name are refreshed; the stored PluginId
                        // and ModName keep their first values.
                        existing["Version"] = version ?? string.Empty;
                        existing["AssemblyName"] = asm;
                    }
                }
            }

            // Each registration re-runs the hook setup; both methods return early once their
            // AppDomain flags are set.
            EnsureHarmonyHook();
            EnsureGlobalExceptionListener();
        }

        public static void Register(Abstractions.IPluginInfo pluginInfo)
        {
            if (pluginInfo == null)
                return;

            // The assembly that defines the plugin-info type supplies the namespace used later to
            // match stack frames.
            string assemblyName = pluginInfo.GetType().Assembly?.GetName().Name ?? string.Empty;
            Register(pluginInfo.DisplayName, pluginInfo.Version, pluginInfo.PluginId, assemblyName);
        }

        public static void Register(Managers.Splash.ModSplashDossier dossier)
        {
            if (dossier == null)
                return;

            // A dossier without PluginInfo still registers, with a null plugin id that falls back
            // to the mod name and an empty assembly name that gets derived from it.
            string assemblyName = dossier.PluginInfo?.GetType().Assembly?.GetName().Name ?? string.Empty;
            Register(dossier.ModName, dossier.Version, dossier.PluginInfo?.PluginId, assemblyName);
        }

        // === Metadata Game/Platform Status ===

        public static string GetGameVersion()
        {
            try
            {
                // Tries the game's version string first, then Unity's application version, then
                // the literal "unknown".
                return global::Version.GetVersionString(false);
            }
            catch
            {
                try
                {
                    return Application.version;
                }
                catch
                {
                    return "unknown";
                }
            }
        }

        public static string GetPlatform()
        {
            try
            {
                return Application.platform.ToString();
            }
            catch
            {
                return "Unknown";
            }
        }

        /// <summary>
        /// False when no network instance exists yet, for example on the main menu, or when the
        /// check throws.
        /// </summary>
        public static bool IsServer()
        {
            try
            {
                if (ZNet.instance != null)
                {
                    return ZNet.instance.IsServer();
                }
            }
            catch (Exception ex)
            {
                 _logger.LogDebug($"[TelemetryManager] Failed checking server status: {ex.Message}");
            }
            return false;
        }

        // === Dynamic Harmony Hooks Setup ===

        public static void EnsureHarmonyHook()
        {
            // The local flag handles repeat calls in this copy; the AppDomain flag handles other
            // copies.
            if (_isHooked) return;

            if (AppDomain.CurrentDomain.GetData(AppDomainHookKey) != null)
            {
                _isHooked = true;
                return;
            }

            // Guard against applying the hooks again from another loaded copy
            AppDomain.CurrentDomain.SetData(AppDomainHookKey, true);
            // The flags are set before patching, so a failed patch is logged once and never
            // retried in this process.
            _isHooked = true;

            try
            {
                var harmony = new Harmony("belriro.common.telemetry");

                MethodInfo? fejdAwake = AccessTools.DeclaredMethod(typeof(FejdStartup), "Awake");
                if (fejdAwake != null)
                {
                    // The postfix makes sure a TelemetryRunner exists when the startup object
                    // wakes.
                    harmony.Patch(fejdAwake,
                        postfix: new HarmonyMethod(AccessTools.DeclaredMethod(typeof(TelemetryManager), nameof(Patch_FejdStartup_Awake))));
                }

                MethodInfo? playerOnSpawned = AccessTools.DeclaredMethod(typeof(Player), "OnSpawned");
                if (playerOnSpawned != null)
                {
                    // The postfix sends world_session_start; the handler filters out players other
                    // than the local one.
                    harmony.Patch(playerOnSpawned,
                        postfix: new HarmonyMethod(AccessTools.DeclaredMethod(typeof(TelemetryManager), nameof(Patch_Player_OnSpawned))));
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning($"Failed to apply Harmony hooks: {ex.Message}");
            }
        }

        // === Unity Log & AppDomain Listener Setup ===

        public static void EnsureGlobalExceptionListener()
        {
            // Only the AppDomain flag guards this, so the first copy to get here subscribes its
            // own handlers and later copies rely on those.
            if (AppDomain.CurrentDomain.GetData(AppDomainExceptionHookKey) != null) return;

            AppDomain.CurrentDomain.SetData(AppDomainExceptionHookKey, true);

            try
            {
                // The threaded variant is raised from any thread, which is why all handler state
                // goes through locks or per-call copies.
                Application.logMessageReceivedThreaded += OnLogMessageReceived;
                AppDomain.CurrentDomain.UnhandledException += OnUnhandledAppDomainException;
            }
            catch (Exception ex)
            {
                _logger.LogWarning($"Failed to hook global exception listener: {ex.Message}");
            }
        }

        /// <summary>
        /// Turns Unity Error and Exception log entries into mod_error events when a frame in the
        /// trace belongs to a registered mod.
        /// </summary>
        private static void OnLogMessageReceived(string condition, string stackTrace, LogType type)
        {
            try
            {
                if (!IsErrorReportingEnabled) return;
                // Warnings and plain logs are ignored, including this class's own debug and
                // warning output.
                if (type != LogType.Exception && type != LogType.Error) return;
                // Entries without a stack trace cannot be attributed to a mod, so they are
                // dropped.
                if (string.IsNullOrEmpty(stackTrace)) return;

                // Filter known third-party quirks before any stack trace processing
                if (!string.IsNullOrEmpty(condition))
                {
                    // Conditions naming either of these two mods are dropped before any matching
                    // work.
                    if (condition.IndexOf("MultiUserChest", StringComparison.OrdinalIgnoreCase) >= 0 ||
                        condition.IndexOf("kg_ItemDrawers", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return;
                    }
                }

                var list = GetSharedEntries();
                List<Dictionary<string, string>> registeredMods;
                lock (list)
                {
                    // Copying under the lock lets the slow frame matching run without blocking
                    // Register on other threads.
                    registeredMods = new List<Dictionary<string, string>>(list);
                }

                // With nothing registered there is no mod to blame, so nothing is sent.
                if (registeredMods.Count == 0) return;

                ModFrameMatch? matchedFrame = MatchBelriroModFromStackTrace(stackTrace, registeredMods);
                if (matchedFrame == null) return;

                ProcessAndDispatchModError(
                    matchedFrame.Value.ModName,
                    matchedFrame.Value.Version,
                    matchedFrame.Value.PluginId,
                    condition,
                    matchedFrame.Value.TopFrame,
                    stackTrace);
            }
            catch (Exception ex)
            {
                _logger.LogDebug($"[TelemetryManager] Log message processing error: {ex.Message}");
            }
        }

        /// <summary>
        /// Handles exceptions that escape to the AppDomain; an ExceptionObject that is not an
        /// Exception is ignored.
        /// </summary>
        private static void OnUnhandledAppDomainException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                if (!IsErrorReportingEnabled) return;

                Exception? ex = e.ExceptionObject as Exception;
                if (ex != null)
                {
                    // Filter known third-party quirk exceptions
                    if (ex is NullReferenceException && !string.IsNullOrEmpty(ex.Message))
                    {
                        // Null references whose message begins with this prefix are dropped as
                        // known noise.
                        if (ex.Message.StartsWith("Null method for ", StringComparison.OrdinalIgnoreCase))
                        {
                            return;
                        }
                    }
                    if (ex is FieldAccessException && !string.IsNullOrEmpty(ex.Message))
                    {
                        if (ex.Message.IndexOf("MultiUserChest", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            return;
                        }
                    }
                    if (ex is TypeLoadException && !string.IsNullOrEmpty(ex.Message))
                    {
                        if (ex.Message.IndexOf("kg_ItemDrawers", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            return;
                        }
                    }

                    var list = GetSharedEntries();
                    List<Dictionary<string, string>> registeredMods;
                    lock (list)
                    {
                        registeredMods = new List<Dictionary<string, string>>(list);
                    }

                    // An exception that was never thrown has no stack trace; the empty string then
                    // makes matching return null and nothing is sent.
                    ModFrameMatch? matchedFrame = MatchBelriroModFromStackTrace(ex.StackTrace ?? string.Empty, registeredMods);
                    if (matchedFrame != null)
                    {
                        ProcessAndDispatchModError(
                            matchedFrame.Value.ModName,
                            matchedFrame.Value.Version,
                            matchedFrame.Value.PluginId,
                            ex.GetType().Name + ": " + ex.Message,
                            matchedFrame.Value.TopFrame,
                            ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogDebug($"[TelemetryManager] Unhandled exception dispatch error: {ex.Message}");
            }
        }

        /// <summary>
        /// Result of frame matching: the mod to blame and the trimmed frame line that matched.
        /// </summary>
        private struct ModFrameMatch
        {
            public string ModName;
            public string Version;
            public string PluginId;
            public string TopFrame;
        }

        /// <summary>
        /// Walks frames from the top of the trace and returns the first frame that matches any
        /// registered mod, so the innermost matching frame wins; within one frame, registry order
        /// decides the mod.
        /// </summary>
        private static ModFrameMatch? MatchBelriroModFromStackTrace(string stackTrace, List<Dictionary<string, string>> registeredMods)
        {
            if (string.IsNullOrEmpty(stackTrace)) return null;

            string[] lines = stackTrace.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();
                if (string.IsNullOrEmpty(line)) continue;

                foreach (var mod in registeredMods)
                {
                    mod.TryGetValue("ModName", out string? modName); modName = modName ?? string.Empty;
                    // Entries from other copies may lack keys, so each value gets a default
                    // instead of failing.
                    mod.TryGetValue("Version", out string? version); version = version ?? "0.0.0";
                    mod.TryGetValue("PluginId", out string? pluginId); pluginId = pluginId ?? string.Empty;
                    mod.TryGetValue("AssemblyName", out string? assemblyName); assemblyName = assemblyName ?? string.Empty;

                    string cleanModName = modName.Replace(" ", "").Replace("-", "").Replace("_", "");
                    // Keeps the text after the last dot, for example "belriro.shieldmebruh" gives
                    // "shieldmebruh"; an id without a dot is used whole.
                    string shortPluginId = !string.IsNullOrEmpty(pluginId) && pluginId.Contains(".")
                        ? pluginId.Substring(pluginId.LastIndexOf('.') + 1)
                        : pluginId;

                    bool matches = false;

                    // Match namespace boundaries explicitly (e.g. ShieldMeBruh. or ShieldMeBruh+)
                    if (!string.IsNullOrEmpty(cleanModName) && IsFrameMatchForNamespace(line, cleanModName)) matches = true;
                    if (!matches && !string.IsNullOrEmpty(assemblyName) && IsFrameMatchForNamespace(line, assemblyName)) matches = true;
                    if (!matches && !string.IsNullOrEmpty(shortPluginId) && IsFrameMatchForNamespace(line, shortPluginId)) matches = true;

                    // Broad fallback on general substring match inside the method or file path
                    if (!matches && !string.IsNullOrEmpty(pluginId) && line.IndexOf(pluginId, StringComparison.OrdinalIgnoreCase) >= 0) matches = true;
                    if (!matches && !string.IsNullOrEmpty(modName) && line.IndexOf(modName, StringComparison.OrdinalIgnoreCase) >= 0) matches = true;

                    // Fallback for the shared common library; every registered mod carries it, so with
                    // several of them the frame names none and the error goes to the library itself
                    if (!matches)
                    {
                        // This fallback is tried inside the per-mod loop, so it fires on the first
                        // mod in the list once none of that mod's own checks matched.
                        if (line.IndexOf("Belriro.Common", StringComparison.OrdinalIgnoreCase) >= 0 ||
                            line.IndexOf("Belriro.Valheim.Common", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            matches = true;
                            // With exactly one registered mod that has a name, the library frame
                            // is blamed on that mod; with two or more it goes to "Belriro.Common"
                            // with version "0.0.0".
                            if (string.IsNullOrEmpty(modName) || registeredMods.Count > 1)
                            {
                                modName = "Belriro.Common";
                                version = "0.0.0";
                                pluginId = string.Empty;
                            }
                        }
                    }

                    if (matches)
                    {
                        return new ModFrameMatch
                        {
                            ModName = !string.IsNullOrEmpty(modName) ? modName : cleanModName,
                            Version = version,
                            PluginId = pluginId,
                            TopFrame = line
                        };
                    }
                }
            }

            // No frame matched any mod, so callers send nothing.
            return null;
        }

        /// <summary>
        /// True when the name appears followed by one of the characters that end a namespace, type
        /// or path segment, or right after "at ".
        /// </summary>
        private static bool IsFrameMatchForNamespace(string line, string ns)
        {
            if (string.IsNullOrEmpty(line) || string.IsNullOrEmpty(ns)) return false;

            // Case-insensitive check of namespace boundaries:
            // e.g. "at ShieldMeBruh.ShieldMeBruh.Awake"
            // e.g. "at ShieldMeBruh+ShieldMeBruh.Awake"
            // e.g. "in source path: ShieldMeBruh/ShieldMeBruh.cs:123"
            return line.IndexOf(ns + ".", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   line.IndexOf(ns + "+", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   line.IndexOf(ns + ":", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   line.IndexOf(ns + "/", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   line.IndexOf(ns + "(", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   line.IndexOf("at " + ns, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Splits the condition into type and message, trims sizes, drops repeats and anything past
        /// the session cap, then sends one mod_error event.
        /// </summary>
        private static void ProcessAndDispatchModError(
            string modName,
            string modVersion,
            string pluginId,
            string condition,
            string topFrame,
            string? fullStackTrace = null)
        {
            string errorType = "Exception";
            string errorMessage = string.Empty;

            if (!string.IsNullOrEmpty(condition))
            {
                // Text before the first colon is taken as the type only when it has no spaces:
                // "NullReferenceException: Object reference not set" gives that type, but "Failed
                // to load: x" keeps type "Exception" and the whole text as message.
                int colonIdx = condition.IndexOf(':');
                // A colon at index 0 leaves no type text, so the whole trimmed condition becomes
                // the message.
                if (colonIdx > 0)
                {
                    string potentialType = condition.Substring(0, colonIdx).Trim();
                    if (!potentialType.Contains(" "))
                    {
                        errorType = potentialType;
                        errorMessage = condition.Substring(colonIdx + 1).Trim();
                    }
                    else
                    {
                        errorMessage = condition.Trim();
                    }
                }
                else
                {
                    errorMessage = condition.Trim();
                }
            }

            // Sanitizing before truncation keeps the useful file and line part inside the
            // 100-character limit.
            string location = SanitizeStackFrame(topFrame);

            // Limit the top frame / path sizes to prevent huge strings
            if (location.Length > 100) location = location.Substring(0, 100);
            if (errorMessage.Length > 100) errorMessage = errorMessage.Substring(0, 100);
            if (errorType.Length > 50) errorType = errorType.Substring(0, 50);

            // De-dupe key signature
            string signature = $"{modName}::{errorType}::{location}";

            lock (_errorLock)
            {
                // A repeated signature returns before the cap check, so repeats never use up one
                // of the ten slots.
                if (_dispatchedErrorSignatures.Contains(signature)) return;
                // After ten distinct errors in one process, every later error is dropped, whatever
                // its signature.
                if (_errorDispatchCount >= MaxErrorDispatchesPerSession) return;

                _dispatchedErrorSignatures.Add(signature);
                _errorDispatchCount++;
            }

            // With plugin id "belriro.shield" and version "1.2.0" this reports
            // "belriro.shield-1.2.0"; with no id it uses the mod name instead.
            string reportedVersion = !string.IsNullOrEmpty(pluginId) ? pluginId + "-" + modVersion : modName + "-" + modVersion;

            var parameters = new Dictionary<string, object>
            {
                ["audience"] = "Players",
                ["audience_segment"] = "Players",
                ["mod_name"] = modName,
                ["mod_version"] = reportedVersion,
                ["error_type"] = errorType,
                ["error_message"] = errorMessage,
                ["error_location"] = location,
                ["game_version"] = GetGameVersion(),
                ["platform"] = GetPlatform(),
                ["is_server"] = IsServer(),
                ["engagement_time_msec"] = 100 // Minimum engagement time
            };

            _logger.LogDebug($"Captured mod_error for {modName} ({errorType} at {location}). Dispatching to telemetry...");

            var eventList = new List<TelemetryEvent>
            {
                new TelemetryEvent("mod_error", parameters)
            };

            // The dedupe slot was taken above before sending, so an error whose post later fails
            // is not retried.
            SendEventsAsync(eventList);
        }

        /// <summary>
        /// Public entry for mods to report caught exceptions; it skips frame matching and blames
        /// the given mod name directly.
        /// </summary>
        public static void SendModError(string modName, string version, Exception ex, string? customLocation = null)
        {
            if (ex == null || !IsErrorReportingEnabled) return;

            try
            {
                string errorType = ex.GetType().Name;
                string errorMessage = ex.Message;

                // Without a custom location it uses the first stack line, then the method that
                // threw, then "unknown"; an exception that was never thrown has neither, so it
                // ends at "unknown".
                string location = !string.IsNullOrEmpty(customLocation)
                    ? customLocation!
                    : (ex.StackTrace ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? ex.TargetSite?.ToString() ?? "unknown";

                // Passing modName as the plugin id makes the reported version read as
                // name-version, for example "ShieldMeBruh-1.2.0".
                ProcessAndDispatchModError(modName, version, modName, errorType + ": " + errorMessage, location, ex.StackTrace ?? string.Empty);
            }
            catch (Exception dispatchEx)
            {
                _logger.LogDebug($"[TelemetryManager] Exception dispatch error: {dispatchEx.Message}");
            }
        }

        /// <summary>
        /// Shortens a frame to a stable location string, so the same error from different install
        /// paths gives the same dedupe signature.
        /// </summary>
        private static string SanitizeStackFrame(string frame)
        {
            if (string.IsNullOrEmpty(frame)) return "unknown";

            string cleaned = frame.Trim();

            // Strip common prefix typical to stack traces ("at ...")
            if (cleaned.StartsWith("at ", StringComparison.OrdinalIgnoreCase))
            {
                // Removes "at " and the whitespace after it, leaving the method part first.
                cleaned = cleaned.Substring(3).Trim();
            }

            // Strip absolute paths from filenames inside parentheses, preserving only the filename (e.g. Class.cs:123)
            cleaned = System.Text.RegularExpressions.Regex.Replace(cleaned, @"\((?:at\s+)?(?:[a-zA-Z]:[\\\/]|\/)[^:\(\)\n\r]*?[\\\/]([a-zA-Z0-9_]+\.cs:\d+)\)", "($1)");

            // Strip IL offsets such as [0x0000c] in <hash>:0
            cleaned = System.Text.RegularExpressions.Regex.Replace(cleaned, @"\[0x[0-9a-fA-F]+\]\s+in\s+<[0-9a-fA-F]+>:\d+", "");

            return cleaned.Trim();
        }

        /// <summary>
        /// Harmony postfix; it runs after the original Awake, and the try/catch keeps telemetry
        /// failures from reaching the game's startup.
        /// </summary>
        private static void Patch_FejdStartup_Awake(FejdStartup __instance)
        {
            try
            {
                if (__instance == null) return;
                EnsureRunnerSpawned(__instance.gameObject);
            }
            catch (Exception ex)
            {
                _logger.LogWarning($"Error during startup hook: {ex.Message}");
            }
        }

        private static void Patch_Player_OnSpawned(Player __instance)
        {
            try
            {
                // OnSpawned runs for other players' characters too; only the local player's spawn
                // counts as a world session start.
                if (__instance == null || __instance != Player.m_localPlayer) return;
                SendWorldSessionStart();
            }
            catch (Exception ex)
            {
                _logger.LogWarning($"Error during player spawned hook: {ex.Message}");
            }
        }

        /// <summary>
        /// Every path that sends events calls this, so a runner is created on first use even if the
        /// startup hook never fired.
        /// </summary>
        public static void EnsureRunnerSpawned(GameObject? host = null)
        {
            if (_telemetryTarget != null)
            {
                DynamicPatches.Patch(_telemetryTarget);
            }

            try
            {
                if (TelemetryRunner.Instance == null)
                {
                    // Looking the root up by name lets several loaded copies of this class share
                    // one root object instead of each making its own.
                    GameObject? root = GameObject.Find("_BelriroTelemetryRoot");
                    if (root == null)
                    {
                        root = new GameObject("_BelriroTelemetryRoot");
                        // Keeps the root and its runner alive across scene loads, so posts survive
                        // the switch from menu to world.
                        UnityEngine.Object.DontDestroyOnLoad(root);
                        root.AddComponent<TelemetryRunner>();
                    }
                    else if (root.GetComponent<TelemetryRunner>() == null)
                    {
                        // A root that exists without a runner, for example one left by another
                        // copy, gets one added instead of being duplicated.
                        root.AddComponent<TelemetryRunner>();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning($"Failed to spawn TelemetryRunner: {ex.Message}");
            }
        }

        // === Event Builder Methods ===

        public static void SendModLaunchEvents()
        {
            // Launch events need the usage opt-in; error reporting has its own separate switch.
            if (!IsEnabled)
            {
                _logger.LogDebug("Telemetry is disabled via preferences; skipping mod_launch dispatch.");
                return;
            }

            if (AppDomain.CurrentDomain.GetData(AppDomainLaunchSentKey) != null)
            {
                _logger.LogDebug("mod_launch events have already been dispatched this session; skipping.");
                return;
            }

            // The flag is set before the empty-registry check, so a call made while nothing is
            // registered still uses up this process's one launch send.
            AppDomain.CurrentDomain.SetData(AppDomainLaunchSentKey, true);

            var list = GetSharedEntries();
            List<Dictionary<string, string>> registeredMods;
            lock (list)
            {
                registeredMods = new List<Dictionary<string, string>>(list);
            }

            if (registeredMods.Count == 0) return;

            // Read once and shared by every event in the batch, rather than queried per mod.
            string gameVersion = GetGameVersion();
            string platform = GetPlatform();
            bool isServer = IsServer();

            var eventsList = new List<TelemetryEvent>();

            foreach (var mod in registeredMods)
            {
                string modName = mod.TryGetValue("ModName", out string? m) ? m! : "Unknown";
                string modVer = mod.TryGetValue("Version", out string? v) ? v! : "0.0.0";
                // An empty or missing plugin id falls back to the mod name, so the version reads
                // like "ShieldMeBruh-1.0.0".
                string pluginId = mod.TryGetValue("PluginId", out string? pid) && !string.IsNullOrEmpty(pid) ? pid! : modName;
                string reportedVersion = !string.IsNullOrEmpty(pluginId) ? pluginId + "-" + modVer : modVer;

                var parameters = new Dictionary<string, object>
                {
                    ["audience"] = "Players",
                    ["audience_segment"] = "Players",
                    ["mod_name"] = modName,
                    ["mod_version"] = reportedVersion,
                    ["game_version"] = gameVersion,
                    ["platform"] = platform,
                    ["is_server"] = isServer,
                    ["engagement_time_msec"] = 100 // Minimum engagement time
                };

                eventsList.Add(new TelemetryEvent("mod_launch", parameters));
            }

            _logger.LogDebug($"Sending mod_launch events for {eventsList.Count} registered mod(s)...");
            SendEventsAsync(eventsList);
        }

        /// <summary>
        /// Unlike launch events, heartbeats are not limited per session; the default 3600000 ms
        /// reports one hour of engagement per mod.
        /// </summary>
        public static void SendHeartbeatEvents(long engagementMsec = 3600000)
        {
            if (!IsEnabled)
            {
                return;
            }

            var list = GetSharedEntries();
            List<Dictionary<string, string>> registeredMods;
            lock (list)
            {
                registeredMods = new List<Dictionary<string, string>>(list);
            }

            if (registeredMods.Count == 0) return;

            string gameVersion = GetGameVersion();
            string platform = GetPlatform();
            bool isServer = IsServer();

            var eventsList = new List<TelemetryEvent>();

            foreach (var mod in registeredMods)
            {
                string modName = mod.TryGetValue("ModName", out string? m) ? m! : "Unknown";
                string modVer = mod.TryGetValue("Version", out string? v) ? v! : "0.0.0";
                // Uses the same id fallback and version format as launch events, so both event
                // kinds report matching mod_version values.
                string pluginId = mod.TryGetValue("PluginId", out string? pid) && !string.IsNullOrEmpty(pid) ? pid! : modName;
                string reportedVersion = !string.IsNullOrEmpty(pluginId) ? pluginId + "-" + modVer : modVer;

                var parameters = new Dictionary<string, object>
                {
                    ["audience"] = "Players",
                    ["audience_segment"] = "Players",
                    ["mod_name"] = modName,
                    ["mod_version"] = reportedVersion,
                    ["game_version"] = gameVersion,
                    ["platform"] = platform,
                    ["is_server"] = isServer,
                    ["engagement_time_msec"] = engagementMsec
                };

                eventsList.Add(new TelemetryEvent("mod_heartbeat", parameters));
            }

            SendEventsAsync(eventsList);
        }

        /// <summary>
        /// Sends one event without per-mod details; mod_count is the number of registry entries at
        /// that moment.
        /// </summary>
        public static void SendWorldSessionStart()
        {
            if (!IsEnabled)
            {
                return;
            }

            var eventsList = new List<TelemetryEvent>();

            var parameters = new Dictionary<string, object>
            {
                ["audience"] = "Players",
                ["audience_segment"] = "Players",
                ["game_version"] = GetGameVersion(),
                ["platform"] = GetPlatform(),
                ["is_server"] = IsServer(),
                ["mod_count"] = GetSharedEntries().Count,
                ["engagement_time_msec"] = 100 // Minimum engagement time
            };

            eventsList.Add(new TelemetryEvent("world_session_start", parameters));

            _logger.LogDebug("Sending world_session_start event...");
            SendEventsAsync(eventsList);
        }

        // === Routing Dispatcher ===

        public static void SendEventsAsync(List<TelemetryEvent> events)
        {
            if (_telemetryTarget != null)
            {
                DynamicPatches.Patch(_telemetryTarget);
            }

            // Null or empty input sends nothing, after the patch call above has already run.
            if (events == null || events.Count == 0) return;

            string clientId = GetClientId();

            // Soft cap: max 25 events per payload batch
            const int chunkSize = 25;
            // 60 events give batches of 25, 25 and 10, so three payloads, each carrying the same
            // client id.
            for (int i = 0; i < events.Count; i += chunkSize)
            {
                List<TelemetryEvent> chunk = events.Skip(i).Take(chunkSize).ToList();
                string payload = BuildJsonPayload(clientId, chunk);

                // Checked per batch, so a runner created during this call is used for the
                // remaining batches.
                EnsureRunnerSpawned();

                if (TelemetryRunner.Instance != null)
                {
                    TelemetryRunner.Instance.PostPayload(EndpointUrl, payload);
                }
                else
                {
                    // Runs only when no runner exists, for example when spawning it failed; the
                    // post then runs on a thread-pool thread outside Unity.
                    Task.Run(async () =>
                    {
                        try
                        {
                            using (var content = new System.Net.Http.StringContent(payload, Encoding.UTF8, "application/json"))
                            {
                                var response = await _httpClient.PostAsync(EndpointUrl, content);
                                // A reply that is not a success status is discarded without any
                                // log entry.
                                if (response.IsSuccessStatusCode)
                                {
                                    _logger.LogDebug($"Telemetry events posted via fallback HttpClient (HTTP {(int)response.StatusCode}).");
                                }
                            }
                        }
                        catch (Exception httpEx)
                        {
                            _logger.LogWarning($"Fallback HttpClient failed: {httpEx.Message}");
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Builds the JSON by hand: client_id, fixed user properties, then an events array in which
        /// each event has a name and a params object.
        /// </summary>
        private static string BuildJsonPayload(string clientId, IEnumerable<TelemetryEvent> events)
        {
            var sb = new StringBuilder();
            sb.Append("{\"client_id\":\"").Append(EscapeJson(clientId)).Append("\",");
            sb.Append("\"user_properties\":{\"audience\":{\"value\":\"Players\"},\"audience_segment\":{\"value\":\"Players\"}},");
            sb.Append("\"events\":[");

            // The flags put commas only between items, so one event gives [{...}] with no trailing
            // comma.
            bool firstEvent = true;
            foreach (var ev in events)
            {
                if (!firstEvent) sb.Append(",");
                firstEvent = false;

                sb.Append("{\"name\":\"").Append(EscapeJson(ev.Name)).Append("\",\"params\":{");

                bool firstParam = true;
                foreach (var param in ev.Parameters)
                {
                    if (!firstParam) sb.Append(",");
                    firstParam = false;

                    sb.Append("\"").Append(EscapeJson(param.Key)).Append("\":");

                    if (param.Value is string s)
                    {
                        sb.Append("\"").Append(EscapeJson(s)).Append("\"");
                    }
                    else if (param.Value is bool b)
                    {
                        // Booleans become JSON literals, so is_server is sent as true or false and
                        // not as a string.
                        sb.Append(b ? "true" : "false");
                    }
                    else if (param.Value is int || param.Value is long || param.Value is short || param.Value is byte)
                    {
                        // Invariant culture keeps numbers free of locale-specific digit grouping.
                        sb.Append(Convert.ToString(param.Value, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (param.Value is float || param.Value is double || param.Value is decimal)
                    {
                        // Invariant culture also keeps the decimal point a dot, so 3.5 is written
                        // as 3.5 and not as "3,5" on machines with a comma locale.
                        sb.Append(Convert.ToString(param.Value, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        // Any other type, and null, is sent as a quoted string: its ToString text,
                        // or "" for null.
                        sb.Append("\"").Append(EscapeJson(param.Value?.ToString() ?? string.Empty)).Append("\"");
                    }
                }

                sb.Append("}}");
            }

            sb.Append("]}");
            return sb.ToString();
        }

        /// <summary>
        /// Null and empty both give an empty string, so a null event name is written as "".
        /// </summary>
        private static string EscapeJson(string s)
        {
            if (string.IsNullOrEmpty(s)) return string.Empty;
            // Backslashes are doubled first; doing it after the other replacements would double
            // the backslashes those replacements insert, turning \n into \\n.
            return s.Replace("\\", "\\\\")
                    .Replace("\"", "\\\"")
                    .Replace("\n", "\\n")
                    .Replace("\r", "\\r")
                    .Replace("\t", "\\t");
        }
    }
}
