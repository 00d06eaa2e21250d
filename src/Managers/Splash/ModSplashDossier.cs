using System;
using Belriro.Common.Abstractions;

namespace Belriro.Common.Managers.Splash
{
    /// <summary>
    /// One mod's entry on the splash: what its row shows and the callbacks its check boxes reach.
    /// ModSplashManager.Register turns it into the shared dictionary that every mod's copy reads.
    /// </summary>
    internal class ModSplashDossier
    {
        public string ModName { get; set; } = string.Empty;
        public string Version { get; set; } = string.Empty;
        public string Tagline { get; set; } = string.Empty;
        public string ReadmeUrl { get; set; } = string.Empty;
        public string ChangelogUrl { get; set; } = string.Empty;
        public IPluginInfo? PluginInfo { get; set; }

        public Func<bool>? GetStartup { get; set; }
        public Action<bool>? SetStartup { get; set; }
        public Func<bool>? GetErrors { get; set; }
        public Action<bool>? SetErrors { get; set; }
        public Func<bool>? GetTelemetry { get; set; }
        public Action<bool>? SetTelemetry { get; set; }
        public Action? OnClose { get; set; }
    }
}
