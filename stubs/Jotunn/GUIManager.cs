// Stand-in for Jotunn's GUI manager: whether the game runs headless, and whether a mod has
// asked to block the game's input.
namespace Jotunn.Managers
{
    public class GUIManager
    {
        // Set by the host to run as a headless (dedicated) instance.
        public static bool Headless;

        public static bool IsHeadless() => Headless;

        // The last value passed to BlockInput.
        public static bool InputBlocked { get; private set; }

        public static void BlockInput(bool block) => InputBlocked = block;
    }
}
