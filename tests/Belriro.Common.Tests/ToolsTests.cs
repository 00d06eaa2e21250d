/*
 * Tests the shared tools. DynamicPatches finds this library's Harmony prefixes on a method by
 * owner-id hash or by assembly name, then either moves them behind other owners' prefixes or
 * removes them. KeyPressTool's ignore rules and its down and held reads are checked. So are
 * RepeatingTimer's start, stop and stop-on-throw, Initializer.LoadManagers loading translations
 * and starting only flagged managers, and Conversion linking itself to its item. Tests that touch
 * engine or log state open a TestHost first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using HarmonyLib;
using ItemManager;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;
using Xunit;
using Belriro.Common.Managers;
using Belriro.Common.Shared;
using Belriro.Common.Tools;

namespace Belriro.Common.Tests
{
    public class PatchedTarget
    {
        /// <summary>
        /// NoInlining keeps every call going through the method body, so a Harmony patch on it
        /// takes effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Value() => 1;

        [HarmonyPatch(typeof(PatchedTarget), nameof(Value))]
        private static class PatchContainer
        {
            /// <summary>
            /// Sets the result to 2 and returns false, which makes Harmony skip the original. Value
            /// returning 2 therefore shows this prefix ran.
            /// </summary>
            private static bool Prefix(ref int __result)
            {
                __result = 2;
                return false;
            }
        }
    }

    /// <summary>
    /// A second target, so the two DynamicPatches tests do not share patch state on one method.
    /// </summary>
    public class UnownedTarget
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Value() => 1;
    }

    public class ToolsTests
    {
        /// <summary>
        /// Both prefixes return true and do nothing. They exist only to add an owner to the prefix
        /// list.
        /// </summary>
        private static bool ForeignPrefix() => true;
        private static bool OwnPrefix() => true;

        /// <summary>
        /// Owner ids, in the order Harmony lists the prefixes.
        /// </summary>
        private static string[] PrefixOwners(MethodBase target) => Harmony.GetPatchInfo(target).Prefixes.Select(p => p.owner).ToArray();

        [Fact]
        public void DynamicPatchesReappliesOwnPatchesAfterForeignOnes()
        {
            var target = AccessTools.Method(typeof(PatchedTarget), nameof(PatchedTarget.Value));
            // The own prefix is applied first, so it is listed before the foreign one.
            Harmony.CreateAndPatchAll(typeof(PatchedTarget).GetNestedType("PatchContainer", BindingFlags.NonPublic), "test.own");
            new Harmony("test.foreign").Patch(target, prefix: new HarmonyMethod(typeof(ToolsTests), nameof(ForeignPrefix)));
            Assert.Equal(new[] { "test.own", "test.foreign" }, PrefixOwners(target));

            // Registered by the hash of its owner id with an empty header. CheckAll then moves the
            // own prefix behind the foreign one.
            DynamicPatches.Register(target, StringExtensions.GetHeaderHash("test.own"), string.Empty);
            DynamicPatches.CheckAll();

            Assert.Equal(new[] { "test.foreign", "test.own" }, PrefixOwners(target));
            // The foreign prefix now runs first and returns true. The own prefix still runs after
            // it and skips the original.
            Assert.Equal(2, PatchedTarget.Value());
        }

        [Fact]
        public void DynamicPatchesFindsOwnersByHashOrAssemblyNameAndLeavesOthers()
        {
            var target = AccessTools.Method(typeof(UnownedTarget), nameof(UnownedTarget.Value));
            new Harmony("test.hashed").Patch(target, prefix: new HarmonyMethod(typeof(ToolsTests), nameof(OwnPrefix)));
            new Harmony("test.byassembly").Patch(target, prefix: new HarmonyMethod(typeof(ToolsTests), nameof(OwnPrefix)));

            // Only the hash's filtered 31 bits are compared; the header string is matched against the patch's assembly.
            DynamicPatches.Register(target, StringExtensions.GetHeaderHash("test.hashed") ^ 0x80000000u, "nothing-like-this");
            Assert.Equal(new[] { "test.hashed", "test.byassembly" }, PrefixOwners(target));
            // Patch removes the prefix whose owner matched the hash and leaves the other in place.
            DynamicPatches.Patch(target);
            Assert.Equal(new[] { "test.byassembly" }, PrefixOwners(target));

            // "Common.Tests" is part of the name of the assembly declaring OwnPrefix, so the
            // remaining prefix is matched by assembly and removed. GetPatchInfo may then return
            // null, hence the null-conditional.
            DynamicPatches.Register(target, 12345u, "Common.Tests");
            DynamicPatches.Patch(target);
            Assert.Null(Harmony.GetPatchInfo(target)?.Prefixes.FirstOrDefault());
        }

        [Fact]
        public void KeyPressToolIgnoresKeysWhileTheGameIsBusy()
        {
            using var host = new TestHost();
            // Each condition below is switched on alone and reset afterwards, so each assert tests
            // one rule.
            GUIManager.Headless = false;
            // Without a ZNetScene keys are ignored. With a scene and a local player they are read.
            ZNetScene.instance = null!;
            Assert.True(KeyPressTool.IgnoreKeyPresses());

            ZNetScene.instance = new ZNetScene();
            Player.m_localPlayer = new GameObject("Player").AddComponent<Player>();
            Assert.False(KeyPressTool.IgnoreKeyPresses());

            // An open inventory causes keys to be ignored only when the caller passes extra: true.
            InventoryGui.Visible = true;
            Assert.False(KeyPressTool.IgnoreKeyPresses());
            Assert.True(KeyPressTool.IgnoreKeyPresses(extra: true));
            InventoryGui.Visible = false;

            Menu.Visible = true;
            Assert.True(KeyPressTool.IgnoreKeyPresses());
            Menu.Visible = false;

            Chat.instance = new Chat { Focused = true };
            Assert.True(KeyPressTool.IgnoreKeyPresses());
            Chat.instance = null!;

            // A headless run always ignores keys.
            GUIManager.Headless = true;
            Assert.True(KeyPressTool.IgnoreKeyPresses());
            GUIManager.Headless = false;
        }

        [Fact]
        public void KeyPressToolReadsKeysDownAndHeld()
        {
            // A press counts as down only for the frame it is taken in; the next frame reads it as
            // not down.
            Input.PressKey(KeyCode.F5);
            EngineLoop.RunFrame(0f);
            Assert.True(KeyPressTool.CheckKeyDown(KeyCode.F5));
            EngineLoop.RunFrame(0f);
            Assert.False(KeyPressTool.CheckKeyDown(KeyCode.F5));

            Assert.False(KeyPressTool.CheckKeyHeld(KeyCode.F6));
            // A held key stays held across calls until released. It is released at the end so
            // later tests don't see F6 held.
            Input.HoldKey(KeyCode.F6, true);
            Assert.True(KeyPressTool.CheckKeyHeld(KeyCode.F6));
            Input.HoldKey(KeyCode.F6, false);
        }

        [Fact]
        public void RepeatingTimerTicksUntilStopped()
        {
            int ticks = 0;
            // Ticks every 10 ms on another thread, so ticks is changed with Interlocked and read
            // with Volatile.
            using var timer = new RepeatingTimer(TimeSpan.FromMilliseconds(10), () => Interlocked.Increment(ref ticks));
            timer.Start();
            SpinWait.SpinUntil(() => Volatile.Read(ref ticks) >= 3, 2000);
            timer.Stop();
            int stoppedAt = Volatile.Read(ref ticks);
            Thread.Sleep(100);
            Assert.True(stoppedAt >= 3);
            // One tick already under way at Stop may still land. So over ten further periods the
            // count may grow by one, but no more.
            Assert.InRange(Volatile.Read(ref ticks), stoppedAt, stoppedAt + 1);
        }

        [Fact]
        public void RepeatingTimerStopsAndLogsWhenTheActionThrows()
        {
            using var host = new TestHost();
            // The timer's error goes through LogManager. With this source it appears in the
            // captured console as "[Error:TimerTest] ...".
            LogManager.Init(BepInEx.Logging.Logger.CreateLogSource("TimerTest"));
            int ticks = 0;
            using var timer = new RepeatingTimer(TimeSpan.FromMilliseconds(10), () =>
            {
                Interlocked.Increment(ref ticks);
                throw new InvalidOperationException("tick failed");
            });
            timer.Start();
            SpinWait.SpinUntil(() => Volatile.Read(ref ticks) > 0, 2000);
            // Waiting ten periods after the first tick shows the timer stopped after throwing: the
            // count stays at one.
            Thread.Sleep(100);
            Assert.Equal(1, Volatile.Read(ref ticks));
            Assert.Contains("[Error:TimerTest] RepeatingTimer callback threw: tick failed", host.Output);
        }

        [Fact]
        public void LoadManagersAddsTheModTranslationsAndStartsOnlyFlaggedManagers()
        {
            using var host = new TestHost();
            // A Translations folder beside the library's assembly, where LoadManagers reads files.
            // The file name gives the language, "German".
            string folder = Path.Combine(Path.GetDirectoryName(typeof(Initializer).Assembly.Location)!, "Translations");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "German.json"), "{\"$item_sword\": \"Schwert\"}");
            try
            {
                var localization = new CustomLocalization();
                // Only the skill manager is flagged, so its log line appears and none mentions
                // PrefabManager.
                Initializer.LoadManagers(localization, enableSkillManager: true);

                Assert.True(localization.TryTranslate("German", "$item_sword", out string text));
                Assert.Equal("Schwert", text);
                Assert.Contains(host.Logs, l => l.Condition.Contains("Skill"));
                Assert.DoesNotContain(host.Logs, l => l.Condition.Contains("PrefabManager"));
            }
            finally
            {
                // Removed even when an assert fails, so the next run starts without the file.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ConversionJoinsItsItemAndCustomSwitchesThePiece()
        {
            var item = new Item();
            // The constructor adds the conversion to the item's list.
            var conversion = new Conversion(item) { Input = "Wood" };
            Assert.Same(conversion, Assert.Single(item.Conversions));
            Assert.NotEqual(ConversionPiece.Custom, conversion.Piece);

            // Setting Custom switches Piece to ConversionPiece.Custom and keeps the name.
            conversion.Custom = "piece_grill";
            Assert.Equal(ConversionPiece.Custom, conversion.Piece);
            Assert.Equal("piece_grill", conversion.Custom);
        }
    }
}
