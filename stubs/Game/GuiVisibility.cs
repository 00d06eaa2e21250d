// Stand-ins for the game's menus, map, console, text input, chat, store, inventory and text
// viewer: only whether each one is open or focused, backed by a flag the host sets.
public class Menu
{
    public static bool Visible;

    public static bool IsVisible() => Visible;
}

public class Minimap
{
    public static bool Open;

    public static bool IsOpen() => Open;
}

// The game's console (not System.Console).
public class Console
{
    public static bool Visible;

    public static bool IsVisible() => Visible;
}

public class TextInput
{
    public static bool Visible;

    public static bool IsVisible() => Visible;
}

public class Chat
{
    public static Chat instance;

    public bool Focused;

    public bool HasFocus() => Focused;
}

public class StoreGui
{
    public static bool Visible;

    public static bool IsVisible() => Visible;
}

public class InventoryGui
{
    public static bool Visible;

    public static bool IsVisible() => Visible;
}

public class TextViewer
{
    public static TextViewer instance;

    public bool Visible;

    public bool IsVisible() => Visible;
}
