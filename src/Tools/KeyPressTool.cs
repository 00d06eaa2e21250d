/*
 * Decides when the mod should ignore key input, and reads Unity key state without letting input
 * exceptions escape. IgnoreKeyPresses returns true on a headless instance, before the scene and
 * local player exist, or while the map, console, text input, menu, password dialog or chat is in
 * use.
 */
#pragma warning disable CS1574,CS1584,CS1581,CS1580

using Jotunn.Managers;
using UnityEngine;

namespace Belriro.Common.Tools
{
    internal class KeyPressTool
    {
        public static bool IgnoreKeyPresses(bool extra = false)
        {
            if (GUIManager.IsHeadless()) return true;
            if (ZNetScene.instance == null || Player.m_localPlayer == null) return true;
            if (Minimap.IsOpen() || Console.IsVisible() || TextInput.IsVisible() || Menu.IsVisible())
                return true;
            if (ZNet.instance != null && ZNet.instance.InPasswordDialog()) return true;
            if (Chat.instance != null && Chat.instance.HasFocus()) return true;

            // Without extra, an open store, inventory or text viewer does not block keys.
            if (!extra) return false;
            if (StoreGui.IsVisible() || InventoryGui.IsVisible()) return true;
            if (TextViewer.instance != null && TextViewer.instance.IsVisible())
                return true;
            return false;
        }

        public static bool CheckKeyDown(KeyCode value)
        {
            try
            {
                return Input.GetKeyDown(value);
            }
            catch
            {
                // A failing key read counts as not pressed.
                return false;
            }
        }

        public static bool CheckKeyHeld(KeyCode value, bool req = true)
        {
            try
            {
                return Input.GetKey(value);
            }
            catch
            {
                // On failure the result is the opposite of req. With the default req of true it
                // reports not held, and with false it reports held.
                return !req;
            }
        }
    }
}
