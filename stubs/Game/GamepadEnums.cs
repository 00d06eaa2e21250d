// Stand-in for the game's gamepad settings enums: the glyph set shown and the kind of pad connected.
namespace Valheim.SettingsGui
{
    public enum GamepadGlyphs
    {
        Unknown,
        Xbox,
        PlayStation,
        Switch,
    }

    public enum GamepadType
    {
        Unknown,
        Xbox,
        PS4,
        PS5,
        SwitchPro,
        SwitchJoyConPair,
        SwitchJoyConLeft,
        SwitchJoyConRight,
    }
}
