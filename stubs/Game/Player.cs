// Stand-in for the game's player character: the local player and its spawn notification.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player m_localPlayer;

    // True once OnSpawned has run.
    public bool m_spawned;

    // Not inlined, so that Harmony patches on it take effect.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSpawned(bool spawnValkyrie)
    {
        m_spawned = true;
    }
}
