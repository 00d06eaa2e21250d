/*
 * Shows startup splashes once the game's main menu is up, except on a dedicated server. On Start a
 * coroutine polls for the FejdStartup main menu to become active, then waits briefly, applies
 * DynamicPatches to whichever of ModSplashManager's splash and register targets are set, and
 * finally asks ModSplashManager to queue the startup splashes.
 */
using System.Collections;
using UnityEngine;
using Belriro.Common.Tools;

namespace Belriro.Common.Managers.Splash
{
    internal class SplashStartupRunner : MonoBehaviour
    {
        private void Start()
        {
            StartCoroutine(WaitForStartupAndShow());
        }

        private IEnumerator WaitForStartupAndShow()
        {
            if (ModSplashManager.IsDedicated())
                yield break;

            ModSplashManager.Logger.LogDebug("SplashStartupRunner: Waiting for FejdStartup mainMenu to activate...");
            float menuWaitTime = 0f;
            // Polls every 0.2s, capped at 180s, which is about 900 checks.
            while ((FejdStartup.m_instance == null || FejdStartup.m_instance.m_mainMenu == null || !FejdStartup.m_instance.m_mainMenu.activeInHierarchy) && menuWaitTime < 180f)
            {
                // Stops early if the process turns out dedicated or this component or its
                // GameObject is destroyed mid-wait.
                if (ModSplashManager.IsDedicated() || this == null || !gameObject)
                    yield break;
                yield return new WaitForSeconds(0.2f);
                menuWaitTime += 0.2f;
            }

            // The loop also exits on timeout, so the menu state is rechecked before anything is
            // patched or queued.
            if (FejdStartup.m_instance == null || FejdStartup.m_instance.m_mainMenu == null || !FejdStartup.m_instance.m_mainMenu.activeInHierarchy || ModSplashManager.IsDedicated())
            {
                ModSplashManager.Logger.LogWarning($"SplashStartupRunner: MainMenu wait timed out or is dedicated (wait: {menuWaitTime:F1}s).");
                yield break;
            }

            ModSplashManager.Logger.LogDebug($"SplashStartupRunner: MainMenu active (waited {menuWaitTime:F1}s)! Queuing startup splash in 0.35s...");
            yield return new WaitForSeconds(0.35f);
            // Unset targets are skipped; patching comes before queuing.
            if (ModSplashManager.SplashTarget != null)
                DynamicPatches.Patch(ModSplashManager.SplashTarget);

            if (ModSplashManager.RegisterTarget != null)
                DynamicPatches.Patch(ModSplashManager.RegisterTarget);

            ModSplashManager.CheckAndQueueStartupSplashes();
        }
    }
}
