// Stand-in for the game's start scene controller (main menu): the instance and its main menu object.
using System.Runtime.CompilerServices;
using UnityEngine;

public class FejdStartup : MonoBehaviour
{
    public static FejdStartup m_instance;

    // The main menu object; the host sets it.
    public GameObject m_mainMenu;

    // Not inlined, so that Harmony patches on it take effect.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        m_instance = this;
    }
}
