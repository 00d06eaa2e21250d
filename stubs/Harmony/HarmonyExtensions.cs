// Stand-in for two static members of HarmonyX's Harmony class that Lib.Harmony lacks, written over Lib.Harmony:
// UnpatchID(string) removes every patch made under one owner id, on every patched method, and
// CreateAndPatchAll(Type, string) applies one annotated patch class under a new Harmony instance.
using System;
using System.Linq;

namespace HarmonyLib
{
    public static class HarmonyIdExtensions
    {
        extension(Harmony)
        {
            public static void UnpatchID(string harmonyID)
            {
                // By owner: Lib.Harmony's UnpatchAll(id) would also remove other owners' patches that use the same method.
                var harmony = new Harmony(harmonyID);
                foreach (var original in Harmony.GetAllPatchedMethods().ToList())
                    harmony.Unpatch(original, HarmonyPatchType.All, harmonyID);
            }

            public static Harmony CreateAndPatchAll(Type type, string harmonyInstanceId = null)
            {
                var harmony = new Harmony(harmonyInstanceId ?? $"harmony-auto-{Guid.NewGuid()}");
                harmony.CreateClassProcessor(type).Patch();
                return harmony;
            }
        }
    }
}
