namespace Belriro.Common.Abstractions
{
    /// <summary>
    /// What the shared managers need to know of a mod's plug-in.
    /// </summary>
    internal interface IPluginInfo
    {
        string DisplayName { get; }
        string Version { get; }
        string PluginId { get; }
    }
}
