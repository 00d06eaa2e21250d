// Stand-in for the game's input layer: named buttons, keys, sticks, key bindings and the gamepad
// kind, all backed by state the host sets. PressButton makes a button "down" for exactly the
// next frame the host runs.
using System.Collections.Generic;
using UnityEngine;
using Valheim.SettingsGui;

public class ZInput
{
    public static ZInput instance;

    // Set by the host.
    public static bool GamepadActive;
    public static float JoyLeftStickX;
    public static float JoyLeftStickY;
    public static Vector2 JoyRightStick;

    public static GamepadGlyphs CurrentGlyph { get; set; }
    public static GamepadType ConnectedGamepadType { get; set; }

    // Bound key text by button name; the host may fill it.
    public readonly Dictionary<string, string> BoundKeyStrings = new Dictionary<string, string>();

    // Frame on which each pressed button is down.
    private static readonly Dictionary<string, int> PressFrames = new Dictionary<string, int>();
    private static readonly HashSet<string> HeldButtons = new HashSet<string>();

    public static bool IsGamepadActive() => GamepadActive;

    public static bool GetButtonDown(string name)
    {
        lock (PressFrames)
            return name != null && PressFrames.TryGetValue(name, out int frame) && frame == Time.frameCount;
    }

    public static bool GetButton(string name)
    {
        if (name == null) return false;
        lock (PressFrames)
            if (HeldButtons.Contains(name)) return true;
        return GetButtonDown(name);
    }

    public static bool GetKeyDown(KeyCode key, bool logWarning = true) => Input.GetKeyDown(key);

    public static float GetJoyLeftStickX() => JoyLeftStickX;

    public static float GetJoyLeftStickY() => JoyLeftStickY;

    public static Vector2 GetJoyRightStick() => JoyRightStick;

    // Empty when the button is unbound.
    public string GetBoundKeyString(string name, bool emptyNoneKey = false)
    {
        return name != null && BoundKeyStrings.TryGetValue(name, out string text) ? text ?? string.Empty : string.Empty;
    }

    // Host side: the button is down (and held) for exactly the next frame the host runs.
    public static void PressButton(string name)
    {
        lock (PressFrames)
            PressFrames[name] = Time.frameCount + 1;
    }

    // Host side: hold or release the button, as seen by GetButton.
    public static void HoldButton(string name, bool held)
    {
        lock (PressFrames)
        {
            if (held) HeldButtons.Add(name);
            else HeldButtons.Remove(name);
        }
    }
}
