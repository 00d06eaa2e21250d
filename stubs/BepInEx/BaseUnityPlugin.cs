// Stand-in for BepInEx's plugin base: the BepInPlugin attribute, the plugin MonoBehaviour that
// gets its config file and log source from that attribute, and the config folder path.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            BepInPlugin plugin = GetType().GetCustomAttribute<BepInPlugin>(false)
                ?? throw new InvalidOperationException($"{GetType().FullName} has no [BepInPlugin] attribute.");
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, plugin.GUID + ".cfg"), true);
            Logger = BepInEx.Logging.Logger.CreateLogSource(plugin.Name);
        }

        public ConfigFile Config { get; }

        protected ManualLogSource Logger { get; }
    }

    public static class Paths
    {
        // The folder config files go in: the current directory at the time it is read.
        public static string ConfigPath => Environment.CurrentDirectory;
    }
}
