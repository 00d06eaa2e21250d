/*
 * Keeps a table, per target method, of this mod's Harmony header hashes and header strings. It
 * uses that table to find which Harmony owners on a method belong to this mod, remove all their
 * patches and patch them again from a nested PatchContainer type. Register fills the table under a
 * lock. Patch reads it, and CheckAll runs Patch over a snapshot of every registered method. Patch
 * does nothing for a method until Register has run for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using Belriro.Common.Managers;
using Belriro.Common.Shared;

namespace Belriro.Common.Tools;

/// <summary>
/// Static utility that keeps track of harmony headers registered for target methods
/// and re-applies this mod's patches on them.
/// </summary>
internal static class DynamicPatches
{
    /// <summary>
    /// Maps each target method to its headers, keyed by hash.
    /// </summary>
    private static readonly Dictionary<MethodBase, Dictionary<uint, string>> _registeredPatches = new();
    /// <summary>
    /// Guards _registeredPatches. Patch and CheckAll hold it only while reading, so Harmony calls
    /// run outside the lock.
    /// </summary>
    private static readonly object _lock = new();

    /// <summary>
    /// Registers expected harmony headers for a target method.
    /// </summary>
    /// <param name="target">The method being patched.</param>
    /// <param name="checksum">The header hash for this mod.</param>
    /// <param name="headerToken">The original header string.</param>
    internal static void Register(MethodBase target, uint checksum, string headerToken)
    {
        if (target == null) return;
        lock (_lock)
        {
            if (!_registeredPatches.TryGetValue(target, out var headers))
            {
                headers = new Dictionary<uint, string>();
                _registeredPatches[target] = headers;
            }
            // Registering the same hash again for a method overwrites its stored header string
            // rather than adding an entry.
            headers[checksum] = headerToken;
        }
    }

    /// <summary>
    /// Finds the Harmony prefixes on <paramref name="target"/> that belong to this mod,
    /// unpatches their owners and re-applies the patches.
    /// </summary>
    internal static void Patch(MethodBase target)
    {
        if (target == null) return;

        Dictionary<uint, string> registeredHeaders;
        lock (_lock)
        {
            // Returns early when the method was never registered or has no headers.
            if (!_registeredPatches.TryGetValue(target, out registeredHeaders!) || registeredHeaders.Count == 0)
                return;
        }

        // Any exception from Harmony or reflection is logged and ends Patch for this method without
        // rethrowing. Owners already re-applied stay as they are.
        try
        {
            var harmonyInfo = Harmony.GetPatchInfo(target);
            // Only prefixes are examined. A method with no Harmony info or no prefixes is left
            // untouched.
            if (harmonyInfo?.Prefixes == null || harmonyInfo.Prefixes.Count == 0)
                return;

            // Collect the owners of prefixes that belong to this mod.
            var ownOwners = new List<string>();

            foreach (var patch in harmonyInfo.Prefixes)
            {
                var isOwn = false;
                var patchOwnerHash = StringExtensions.GetHeaderHash(patch.owner);

                foreach (var kvp in registeredHeaders)
                {
                    // Direct hash match
                    if (StringExtensions.FilterHeaderHash(patchOwnerHash) == StringExtensions.FilterHeaderHash(kvp.Key))
                    {
                        isOwn = true;
                        break;
                    }

                    // Fallback: check if the patch assembly name contains our mod name
                    if (!string.IsNullOrEmpty(kvp.Value) && patch.PatchMethod?.DeclaringType is not null)
                    {
                        var assemblyName = patch.PatchMethod.DeclaringType.Assembly.GetName().Name;
                        var modName = kvp.Value.ReadHeaderString();
                        if (assemblyName != null && assemblyName.IndexOf(modName, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            isOwn = true;
                            break;
                        }
                    }
                }

                // Each owner is listed once even if it has several prefixes on the method, so it
                // is unpatched and re-applied only once.
                if (isOwn && !ownOwners.Contains(patch.owner))
                    ownOwners.Add(patch.owner);
            }

            // Unpatch and re-apply our patches.
            foreach (var owner in ownOwners)
            {
                // UnpatchID removes every patch with this owner id on all methods, not only on
                // target.
                Harmony.UnpatchID(owner);
                if (target.DeclaringType != null)
                {
                    // Looks up the nested PatchContainer type holding the patches.
                    var container = target.DeclaringType.GetNestedType(
                        "PatchContainer", BindingFlags.Static | BindingFlags.NonPublic);
                    // Patches come back only if the declaring type has a non-public nested type
                    // named PatchContainer carrying HarmonyPatch. Otherwise the owner stays
                    // unpatched.
                    if (container != null && container.GetCustomAttribute<HarmonyPatch>() != null)
                        Harmony.CreateAndPatchAll(container, owner);
                }
            }
        }
        catch (Exception ex)
        {
            LogManager.Log?.Error($"DynamicPatches failed to re-apply patches on {target.DeclaringType?.Name}.{target.Name}: {ex.Message}");
        }
    }

    /// <summary>
    /// Re-applies patches on all registered methods.
    /// </summary>
    internal static void CheckAll()
    {
        List<MethodBase> methods;
        lock (_lock)
        {
            // Copies the keys so each Patch runs outside the lock and Register can add methods
            // during the loop.
            methods = new List<MethodBase>(_registeredPatches.Keys);
        }
        foreach (var method in methods)
            Patch(method);
    }
}
