// Stand-in for the game's version info: the version string, which the host may set.
public class Version
{
    public static string VersionString = "0.221.4";

    public static string GetVersionString(bool includeMercurialHash = false) => VersionString;
}
