using UnityEngine.UI;

namespace Belriro.Common.Managers.Splash
{
    /// <summary>
    /// The Toggle that the splash's check boxes are made of.
    /// </summary>
    internal class SplashToggle : Toggle
    {
    }
}
