// Stand-in for Unity's Input System package: Keyboard.current and Gamepad.current are null unless the host plugs
// one in; their controls are pressed or held by the host (a press lasts for the next frame that it runs).
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl
    {
        private int m_downFrame = -1;
        private bool m_held;

        public bool isPressed => m_held || wasPressedThisFrame;
        public bool wasPressedThisFrame => m_downFrame == Time.frameCount;

        public void Press() => m_downFrame = Time.frameCount + 1;
        public void Hold(bool held) => m_held = held;
    }

    public class KeyControl : ButtonControl { }

    public class DpadControl
    {
        public ButtonControl up { get; } = new ButtonControl();
        public ButtonControl down { get; } = new ButtonControl();
        public ButtonControl left { get; } = new ButtonControl();
        public ButtonControl right { get; } = new ButtonControl();
    }

    public class StickControl
    {
        public Vector2 value { get; set; }
        public Vector2 ReadValue() => value;
    }
}

namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        public static Keyboard current { get; set; }
        public KeyControl escapeKey { get; } = new KeyControl();
    }

    public class Gamepad
    {
        public static Gamepad current { get; set; }
        public ButtonControl buttonSouth { get; } = new ButtonControl();
        public ButtonControl buttonEast { get; } = new ButtonControl();
        public ButtonControl buttonWest { get; } = new ButtonControl();
        public ButtonControl buttonNorth { get; } = new ButtonControl();
        public DpadControl dpad { get; } = new DpadControl();
        public StickControl leftStick { get; } = new StickControl();
        public StickControl rightStick { get; } = new StickControl();
    }
}
