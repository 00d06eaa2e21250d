/*
 * The mod's part: a BepInEx plug-in that compiles the library in and starts it from Awake, as each of the
 * author's mods does. Fail stands for a fault in the mod: it throws and logs the exception.
 */
using System;
using BepInEx;
using BepInEx.Configuration;
using Jotunn.Entities;
using UnityEngine;
using Belriro.Common.Abstractions;
using Belriro.Common.Managers;
using Belriro.Common.Managers.Configuration;
using Belriro.Common.Managers.Splash;
using Belriro.Common.Tools;

namespace ExampleMod
{
    /// <summary>
    /// BepInEx names the config file from this attribute's GUID (the GUID plus ".cfg"), and
    /// PluginId passes the same GUID to the shared managers.
    /// </summary>
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    internal class ExamplePlugin : BaseUnityPlugin, IPluginInfo
    {
        public const string PluginGuid = "belriro.examplemod";
        public const string PluginName = "Example Mod";
        public const string PluginVersion = "1.0.0";

        public string DisplayName => PluginName;
        public string Version => PluginVersion;
        public string PluginId => PluginGuid;

        public readonly CustomLocalization Localization = new CustomLocalization();
        private ConfigEntry<bool> _showSplashOnStartup = null!;

        private void Awake()
        {
            // This comes first because LogManager.Log stays null until Init, and shared tools such
            // as Localizer report errors through Log?, so any error reported earlier would be
            // dropped.
            LogManager.Init(Logger);
            // This must come before the splash registration, whose getters read ConfigSyncBase's
            // static entries, which stay null until a first Bind. It also adds this file's entries
            // to the ones the Sync setters write.
            ConfigSyncBase.Bind(Config);
            Initializer.LoadManagers(Localization);
            _showSplashOnStartup = Config.Bind("Local Config", "Show Splash On Startup", true, "Show the mods' splash when the game starts.");

            // The startup box reaches only this mod's own entry. The error and telemetry setters
            // write every config bound so far, and their getters read the first one bound.
            ModSplashManager.Register(new ModSplashDossier
            {
                ModName = PluginName,
                Version = PluginVersion,
                Tagline = "Shows what the shared library does.",
                PluginInfo = this,
                GetStartup = () => _showSplashOnStartup.Value,
                SetStartup = value => _showSplashOnStartup.Value = value,
                GetErrors = () => ConfigSyncBase.SendErrorReports.Value,
                SetErrors = ConfigSyncBase.SyncErrorReportsAcrossConfigs,
                GetTelemetry = () => ConfigSyncBase.EnableAnonymousTelemetry.Value,
                SetTelemetry = ConfigSyncBase.SyncTelemetryAcrossConfigs
            });
        }

        /// <summary>
        /// Throwing before catching gives the logged exception a real stack trace, and nothing
        /// escapes, so the command loop goes on.
        /// </summary>
        public void Fail(string text)
        {
            try
            {
                throw new InvalidOperationException(text);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
    }
}
