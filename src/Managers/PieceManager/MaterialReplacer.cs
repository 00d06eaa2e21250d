/*
 * Started by Initializer.LoadManagers when its flag is on. The shared library gives it nothing to register yet,
 * so starting it only says that it runs.
 */
using UnityEngine;

namespace Belriro.Common.Managers.PieceManager
{
    internal static class MaterialReplacer
    {
        public static void Init()
        {
            Debug.Log("[Belriro.Common] MaterialReplacer started");
        }
    }
}
