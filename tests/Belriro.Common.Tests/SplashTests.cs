/*
 * Drives the splash modal from start to finish through TestHost. Most tests register fake mod
 * dossiers with ModSplashManager, start the game, advance simulated time with TestHost.Run, and
 * then look for the visible SplashModalComponent among the live objects. Input reaches the modal
 * as ExecuteEvents pointer or submit events, Input key presses, or ZInput gamepad buttons and
 * stick values. Each input is followed by a short Run so the engine loop can react. Results are
 * read back from the modal's text children, the EventSystem selection, the callbacks recorded by
 * the fake mods, TelemetryManager and the host's captured output. The markdown test is the only
 * one without a TestHost, because it calls the static parser directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Belriro.Common.Managers.Splash;
using Belriro.Common.Managers.Telemetry;

namespace Belriro.Common.Tests
{
    public class SplashTests
    {
        /// <summary>
        /// A fake mod whose dossier callbacks append "name=value" strings to Calls in call order.
        /// Startup starts on, and SetStartup also writes it, so GetStartup reads back whatever the
        /// splash last applied.
        /// </summary>
        private sealed class Mod
        {
            public bool Startup = true;
            public readonly List<string> Calls = new List<string>();

            public ModSplashDossier Dossier(string name, string tagline = "") => new ModSplashDossier
            {
                ModName = name,
                Version = "1.2.3",
                Tagline = tagline,
                GetStartup = () => Startup,
                SetStartup = v => { Startup = v; Calls.Add($"startup={v}"); },
                SetErrors = v => Calls.Add($"errors={v}"),
                SetTelemetry = v => Calls.Add($"telemetry={v}"),
                OnClose = () => Calls.Add("closed")
            };
        }

        /// <summary>
        /// Searches every live object, so a modal that still exists but reports IsVisible false
        /// counts as no modal, just like a destroyed one.
        /// </summary>
        private static SplashModalComponent? OpenModal() =>
            Resources.FindObjectsOfTypeAll<SplashModalComponent>().FirstOrDefault(m => m.IsVisible);

        /// <summary>
        /// If the named child or its TMP_Text is missing, this throws and fails the test.
        /// GetParsedText strips rich-text tags, so assertions match only the visible words.
        /// </summary>
        private static string Text(Component root, string name) =>
            TestHost.Find(root.transform, name)!.GetComponent<TMP_Text>().GetParsedText();

        /// <summary>
        /// Uses the left button because Button and Toggle ignore other buttons. Only
        /// IPointerClickHandler components on the target's GameObject receive the click, and they
        /// still check IsInteractable.
        /// </summary>
        private static void Click(Component target) =>
            ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left }, ExecuteEvents.pointerClickHandler);

        /// <summary>
        /// Registration must come before StartGame. The 1.5 seconds of engine time give the modal
        /// room to appear, and despite the null-forgiving operator the result is null when no modal
        /// is visible.
        /// </summary>
        private static SplashModalComponent ShowSplash(params ModSplashDossier[] dossiers)
        {
            foreach (var dossier in dossiers) ModSplashManager.Register(dossier);
            TestHost.StartGame();
            TestHost.Run(1.5f);
            return OpenModal()!;
        }

        [Fact]
        public void SplashListsEveryRegisteredModInTheGameLanguageOnceTheMainMenuIsUp()
        {
            using var host = new TestHost();
            // The language is set before the splash is built, and expected strings are fetched
            // with the same key and language instead of being written out.
            Localization.instance.SelectedLanguage = "German";
            var modal = ShowSplash(new Mod().Dossier("Shield Me Bruh", "Blocks better."), new Mod().Dossier("Quick Stack"));
            Assert.NotNull(modal);

            // With two registered dossiers, the section title shows the count as [ 02 ].
            Assert.Contains("[ 02 ]", Text(modal, "SectionTitle"));
            var rows = Enumerable.Range(0, 2).Select(i => TestHost.Find(modal.transform, $"ModRow_{i}")!).ToArray();
            // Title is compared with its tags stripped, and the version comes from the dossier.
            Assert.Equal("[ > ] Shield Me Bruh   v1.2.3", TestHost.Find(rows[0], "Title")!.GetComponent<TMP_Text>().GetParsedText());
            Assert.Equal("Blocks better.", TestHost.Find(rows[0], "Tagline")!.GetComponent<TMP_Text>().text);
            // The second mod passed an empty tagline, so the localized default tagline is expected
            // in its place.
            Assert.Equal(SplashLocalization.GetText("DEFAULT_TAGLINE", "German"), TestHost.Find(rows[1], "Tagline")!.GetComponent<TMP_Text>().text);
            Assert.Contains(SplashLocalization.GetText("BTN_OK_PROCEED", "German"), Text(modal.BtnOk, "Label"));
            Assert.Equal(2, modal.ModRowButtons.Count);
        }

        [Fact]
        public void SplashStaysAwayWhenEveryModOptedOut()
        {
            using var host = new TestHost();
            // A mod whose GetStartup returns false does not count, and with no other mod
            // ShowSplash gives null.
            Assert.Null(ShowSplash(new Mod { Startup = false }.Dossier("Quiet Mod")));
        }

        [Fact]
        public void SplashShowsOncePerProcess()
        {
            using var host = new TestHost();
            Assert.NotNull(ShowSplash(new Mod().Dossier("Shield Me Bruh")));
            ModSplashManager.CloseModal();
            TestHost.Run(1f);

            // A second check in the same process must not reopen the modal, even though the
            // registered mod still asks for it at startup.
            ModSplashManager.CheckAndQueueStartupSplashes();
            TestHost.Run(1f);
            Assert.Null(OpenModal());
        }

        [Fact]
        public void ClosingAppliesOnlyTheChangedCheckBoxesToEveryRegisteredMod()
        {
            using var host = new TestHost();
            var first = new Mod();
            var second = new Mod();
            var modal = ShowSplash(first.Dossier("First Mod"), second.Dossier("Second Mod"));
            Assert.False(modal.IsTelemetryChecked);

            // Startup is clicked twice, so it ends where it began. The expected calls are still
            // SetStartup(true) and SetTelemetry(true), then OnClose, with no SetErrors call, since
            // the errors box was never touched.
            Click(modal.EnableTelemetryToggle);
            Click(modal.ShowStartupToggle);
            Click(modal.ShowStartupToggle);
            Click(modal.BtnOk);
            TestHost.Run(1f);

            Assert.Null(OpenModal());
            // Closing does more than hide the modal: after the run no SplashModalComponent remains
            // among the live objects.
            Assert.Empty(Resources.FindObjectsOfTypeAll<SplashModalComponent>());
            Assert.Equal(new[] { "startup=True", "telemetry=True", "closed" }, first.Calls);
            // Both registered mods must receive the same calls in the same order.
            Assert.Equal(first.Calls, second.Calls);
            // Checking telemetry on the modal also turns on the global TelemetryManager.
            Assert.True(TelemetryManager.IsEnabled);
        }

        [Fact]
        public void ModalButtonsOpenTheirUrlsOnceAndTheCheckBoxesShowTheirToolTips()
        {
            using var host = new TestHost();
            var modal = ShowSplash(new Mod().Dossier("Shield Me Bruh"));

            Click(modal.ModRowButtons[0].ReadmeBtn);
            Click(modal.ModRowButtons[0].ChangelogBtn);
            Click(modal.BtnDiscord);
            // The donate button gets a submit event instead of a click, which is the path a
            // keyboard or gamepad confirm takes.
            ExecuteEvents.Execute(modal.BtnDonate.gameObject, new BaseEventData(EventSystem.current), ExecuteEvents.submitHandler);

            // Each link must appear in exactly one "Launching URL:" line of the captured output,
            // so a button that opens its link twice fails Assert.Single.
            string output = host.Output;
            string readme = "https://thunderstore.io/c/valheim/p/Belriro/ShieldMeBruh/";
            Assert.Single(output.Split('\n'), l => l.EndsWith("Launching URL: " + readme));
            Assert.Single(output.Split('\n'), l => l.EndsWith("Launching URL: " + readme + "changelog/"));
            Assert.Single(output.Split('\n'), l => l.EndsWith("Launching URL: https://discord.gg/INVITE_CODE"));
            Assert.Single(output.Split('\n'), l => l.EndsWith("Launching URL: https://modsite.example/support/"));

            // Hovering is simulated with a pointer-enter event, and the tooltip is then found as a
            // child of the toggle itself.
            ExecuteEvents.Execute(modal.SendErrorsToggle.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
            var tooltip = TestHost.Find(modal.SendErrorsToggle.transform, "CyberTooltip");
            Assert.Contains(SplashLocalization.GetText("TOOLTIP_ERROR_REPORTS", "English"), Text(tooltip!, "Text"));
        }

        [Fact]
        public void PrivacyOverlayShowsTheEmbeddedPolicyAndEscapeGoesBackThenCloses()
        {
            using var host = new TestHost();
            // Clearing STUB_WEB_BASE makes any stub web request fail at once, so the overlay can
            // only show the policy embedded in the code.
            Environment.SetEnvironmentVariable("STUB_WEB_BASE", null);
            var modal = ShowSplash(new Mod().Dossier("Shield Me Bruh"));

            Click(modal.BtnPrivacyPolicy);
            TestHost.Run(0.5f);
            Assert.True(modal.IsPrivacyOverlayVisible);
            // While the overlay is showing, the mod list container is inactive.
            Assert.False(TestHost.Find(modal.transform, "ModListContainer")!.gameObject.activeSelf);
            string policy = TestHost.Find(modal.transform, "PrivacyText")!.GetComponent<TMP_Text>().text;
            Assert.StartsWith("<size=14><color=#64f0fc><b>Privacy Policy</b></color></size>", policy);

            // The first Escape only closes the overlay, and the modal stays open until the second
            // Escape.
            Input.PressKey(KeyCode.Escape);
            TestHost.Run(0.1f);
            Assert.False(modal.IsPrivacyOverlayVisible);
            Assert.NotNull(OpenModal());

            Input.PressKey(KeyCode.Escape);
            TestHost.Run(1f);
            Assert.Null(OpenModal());
        }

        [Fact]
        public void MarkdownBecomesTmpRichText()
        {
            // Per the expected output, the front matter between the --- lines is dropped. Level
            // one and level two headings get different sizes and colours, and a level-two heading
            // gets a blank line before it. A list item starts with a coloured bullet, inline code
            // becomes coloured text, a link keeps its address in grey brackets, and *** becomes a
            // rule of box-drawing characters.
            string tmp = SplashModalComponent.ParseMarkdownToTMP("---\ntitle: x\n---\n# Top\n## Part\n* **bold** and *it* with `code`\nSee [site](https://a.example)\n***");
            // Line endings are normalized before comparing, so the test holds whichever newline
            // the parser emits.
            Assert.Equal(
                "<size=14><color=#64f0fc><b>Top</b></color></size>\n" +
                "\n<size=12.5><color=#a5f3fc><b>Part</b></color></size>\n" +
                "  <color=#64f0fc>▪</color> <b>bold</b> and <i>it</i> with <color=#64f0fc>code</color>\n" +
                "See <color=#64f0fc><u>site</u></color> <color=#7b9ab9>(https://a.example)</color>\n" +
                "<color=#1e3247>────────────────────────────────────────────────────────────</color>",
                tmp.Replace("\r\n", "\n"));
        }

        [Fact]
        public void GamepadMovesTheFocusSubmitsAndClosesWithB()
        {
            using var host = new TestHost();
            // Gamepad mode is switched on before the splash is shown, so the modal opens with the
            // focus reticle and the button legend visible.
            ZInput.GamepadActive = true;
            var modal = ShowSplash(new Mod().Dossier("Shield Me Bruh"));
            var reticle = (RectTransform)TestHost.Find(modal.transform, "FocusReticle")!;
            var legend = TestHost.Find(modal.transform, "GamepadLegend")!;

            // With a gamepad, the OK button has the focus first.
            Assert.Same(modal.BtnOk.gameObject, EventSystem.current.currentSelectedGameObject);
            Assert.True(reticle.gameObject.activeSelf);
            Assert.True(legend.gameObject.activeSelf);
            Assert.Contains("<sprite=\"xbox\" name=\"button_a\">", legend.GetComponent<TMP_Text>().text);
            // The reticle's position on OK is kept to prove that moving the focus also moves the
            // reticle.
            Vector2 onOk = reticle.anchoredPosition;

            // D-pad up from OK lands on the telemetry toggle.
            ZInput.PressButton("JoyDPadUp");
            TestHost.Run(0.1f);
            Assert.Same(modal.EnableTelemetryToggle.gameObject, EventSystem.current.currentSelectedGameObject);
            Assert.NotEqual(onOk, reticle.anchoredPosition);

            // A flips the focused telemetry box, and B then closes the modal with that change
            // applied.
            ZInput.PressButton("JoyButtonA");
            TestHost.Run(0.1f);
            Assert.True(modal.IsTelemetryChecked);

            ZInput.PressButton("JoyButtonB");
            TestHost.Run(1f);
            Assert.Null(OpenModal());
            Assert.True(TelemetryManager.IsEnabled);
        }

        [Fact]
        public void ArrowKeysMoveTheFocusAndTheRightStickScrollsThePolicy()
        {
            using var host = new TestHost();
            var modal = ShowSplash(new Mod().Dossier("Shield Me Bruh"));

            // The arrow keys follow the same focus order as the D-pad: up from OK reaches
            // telemetry, then left reaches the error-reports toggle.
            Input.PressKey(KeyCode.UpArrow);
            TestHost.Run(0.1f);
            Assert.Same(modal.EnableTelemetryToggle.gameObject, EventSystem.current.currentSelectedGameObject);
            Input.PressKey(KeyCode.LeftArrow);
            TestHost.Run(0.1f);
            Assert.Same(modal.SendErrorsToggle.gameObject, EventSystem.current.currentSelectedGameObject);
            // Return submits the focused toggle. The errors box starts checked, so one submit
            // leaves it unchecked.
            Input.PressKey(KeyCode.Return);
            TestHost.Run(0.1f);
            Assert.False(modal.IsErrorsChecked);

            // The overlay is opened directly and the right stick is held down for 0.2 seconds. A
            // normalized position below 1 means the view has moved away from the top.
            modal.ShowPrivacyOverlay();
            TestHost.Run(0.2f);
            ZInput.JoyRightStick = new Vector2(0f, -1f);
            TestHost.Run(0.2f);
            ZInput.JoyRightStick = Vector2.zero;
            Assert.True(modal.PrivacyScrollRect.verticalNormalizedPosition < 1f);
        }
    }
}
