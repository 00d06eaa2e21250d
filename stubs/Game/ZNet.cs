// Stand-in for the game's network session and network scene: the instances and the state the
// host sets.
public class ZNet
{
    public static ZNet instance;

    // Set by the host.
    public bool Server;
    public bool PasswordDialogOpen;

    public bool IsServer() => Server;

    public bool InPasswordDialog() => PasswordDialogOpen;
}

public class ZNetScene
{
    public static ZNetScene instance;
}
