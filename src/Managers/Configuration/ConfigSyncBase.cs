/*
 * The two "Local Config" entries that every mod binds in its own config file: anonymous telemetry (off by
 * default) and error reports (on by default). The static entries are the first ones bound; the Sync methods set
 * the value in every config bound so far, so all of the mod's files agree.
 */
using System.Collections.Generic;
using BepInEx.Configuration;

namespace Belriro.Common.Managers.Configuration
{
    internal class ConfigSyncBase
    {
        private const string Section = "Local Config";

        private static readonly List<ConfigEntry<bool>> _telemetryEntries = new List<ConfigEntry<bool>>();
        private static readonly List<ConfigEntry<bool>> _errorReportEntries = new List<ConfigEntry<bool>>();

        public static ConfigEntry<bool>? EnableAnonymousTelemetry { get; private set; }
        public static ConfigEntry<bool>? SendErrorReports { get; private set; }

        public static void Bind(ConfigFile config)
        {
            var telemetry = config.Bind(Section, "Enable Anonymous Telemetry", false, "Send anonymous usage data (mod name and version, game version, session length).");
            var errorReports = config.Bind(Section, "Send Error Reports", true, "Send anonymous, sanitised error reports for this mod.");
            lock (_telemetryEntries)
            {
                _telemetryEntries.Add(telemetry);
                _errorReportEntries.Add(errorReports);
                EnableAnonymousTelemetry ??= telemetry;
                SendErrorReports ??= errorReports;
            }
        }

        public static void SyncTelemetryAcrossConfigs(bool value)
        {
            lock (_telemetryEntries)
            {
                foreach (var entry in _telemetryEntries) entry.Value = value;
            }
        }

        public static void SyncErrorReportsAcrossConfigs(bool value)
        {
            lock (_telemetryEntries)
            {
                foreach (var entry in _errorReportEntries) entry.Value = value;
            }
        }
    }
}
