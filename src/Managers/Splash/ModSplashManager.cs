/*
 * Collects splash entries from every mod into one AppDomain-wide list and, once per process,
 * builds a screen-overlay modal that shows them. Register turns a dossier into a string-keyed
 * dictionary, upserts it by mod name under a lock on the shared list, passes the dossier on to
 * telemetry, and makes sure a single persistent runner object exists. CheckAndQueueStartupSplashes
 * builds the canvas and hands the shared entries to SplashModalComponent, whose reference is kept
 * until CloseModal writes back changed check boxes and fades the modal out. CyberButton and
 * CyberTooltipTrigger are the pointer- and keyboard-driven button and the hover tooltip used on
 * that UI.
 */
using BepInEx;
using Jotunn.Entities;
using Jotunn.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Belriro.Common.Managers.Telemetry;

namespace Belriro.Common.Managers.Splash
{
    /// <summary>
    /// Keeps every mod's splash entry in one list shared through AppDomain data, and shows the splash modal once
    /// a process when the main menu is up. Every mod compiles its own copy of this class in.
    /// </summary>
    internal static class ModSplashManager
    {
        /// <summary>
        /// Keys into AppDomain data, the one store every mod's copy of this class can reach; each
        /// copy's own static fields are separate from the others.
        /// </summary>
        private const string AppDomainEntriesKey = "Belriro_Shared_Splash_Entries";
        private const string AppDomainShownKey = "Belriro_Shared_Splash_Shown";
        /// <summary>
        /// Name that Register searches for to tell whether any copy has already made the runner
        /// object.
        /// </summary>
        private const string RunnerRootName = "_BelriroSplashRoot";

        public static readonly BepInEx.Logging.ManualLogSource Logger = BepInEx.Logging.Logger.CreateLogSource("ModSplashManager");

        /// <summary>
        /// Palette used across the modal and tooltip, built by Hex from 0xRRGGBB integers.
        /// </summary>
        public static readonly Color ColorIceBlue = Hex(0x64f0fc);
        public static readonly Color ColorIceBlueBright = Hex(0xa5f3fc);
        public static readonly Color ColorVoidBlack = Hex(0x010a14);
        public static readonly Color ColorBorderCard = Hex(0x1e3247);
        public static readonly Color ColorCardSurface = Hex(0x04162a);
        public static readonly Color ColorTextMain = Hex(0xc8dbee);
        public static readonly Color ColorTextMuted = Hex(0x7b9ab9);
        public static readonly Color ColorSeparator = Hex(0x48607a);
        public static readonly Color ColorWarningAmber = Hex(0xfbbf24);
        public static readonly Color ColorWarningAmberText = Hex(0xfde68a);
        public static readonly Color ColorGlacialMint = Hex(0x00f59b);
        public static readonly Color ColorDiscord = Hex(0x5865f2);

        /// <summary>
        /// Reflected handles of CheckAndQueueStartupSplashes and the ModSplashDossier overload of
        /// Register, resolved once when the class initializes; they are nullable because the lookup
        /// yields null when no matching method is found.
        /// </summary>
        public static readonly MethodBase? SplashTarget = AccessTools.DeclaredMethod(typeof(ModSplashManager), nameof(CheckAndQueueStartupSplashes));
        public static readonly MethodBase? RegisterTarget = AccessTools.DeclaredMethod(typeof(ModSplashManager), nameof(Register), new Type[] { typeof(ModSplashDossier) });

        /// <summary>
        /// Lazily filled caches; _activeModal holds the open modal and is null whenever none is
        /// showing from this copy.
        /// </summary>
        private static TMP_FontAsset? _tmpFont;
        private static Sprite? _lightningIcon;
        private static Sprite? _discordIcon;
        private static SplashModalComponent? _activeModal;

        /// <summary>
        /// Splits a 0xRRGGBB integer into byte channels scaled to 0..1 with full alpha; for
        /// 0xff8000, red is 255/255 = 1, green 128/255 ≈ 0.502 and blue 0. The masks ignore any
        /// bits above the low 24.
        /// </summary>
        private static Color Hex(int rgb) => new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f, 1f);

        /// <summary>
        /// True on a headless instance, where CheckAndQueueStartupSplashes shows nothing.
        /// </summary>
        public static bool IsDedicated() => GUIManager.IsHeadless();

        /// <summary>
        /// The game's loaded TMP font, looked up once; null while none is loaded.
        /// </summary>
        public static TMP_FontAsset? GetTMPFont()
        {
            // FirstOrDefault returns null while no font asset is loaded, so the search repeats on
            // later calls until one is found; Unity's null check also treats a destroyed cached
            // asset as missing.
            if (_tmpFont == null) _tmpFont = Resources.FindObjectsOfTypeAll<TMP_FontAsset>().FirstOrDefault();
            return _tmpFont;
        }

        // The icon art is missing: both icons are blank placeholders.
        public static Sprite GetLightningIconSprite() => _lightningIcon ??= CreatePlaceholderSprite();
        public static Sprite GetDiscordIconSprite() => _discordIcon ??= CreatePlaceholderSprite();

        /// <summary>
        /// A one-pixel texture with a centred pivot, made once per icon and then reused through the
        /// ??= fields above.
        /// </summary>
        private static Sprite CreatePlaceholderSprite() => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

        public static string GetDefaultThunderstoreUrl(string modName, string? team)
        {
            // A null team falls back to Belriro, and spaces are stripped from the mod name, so
            // "Ice Tools" becomes IceTools in the path.
            return $"https://thunderstore.io/c/valheim/p/{team ?? "Belriro"}/{modName.Replace(" ", "")}/";
        }

        public static List<Dictionary<string, object>> GetSharedEntries()
        {
            // The stored object is reused only when it is exactly this generic list type; because
            // the list and dictionary are framework types, the check holds across the separately
            // compiled copies of this class. Anything else under the key is replaced by a new
            // empty list.
            if (!(AppDomain.CurrentDomain.GetData(AppDomainEntriesKey) is List<Dictionary<string, object>> list))
            {
                list = new List<Dictionary<string, object>>();
                AppDomain.CurrentDomain.SetData(AppDomainEntriesKey, list);
            }
            return list;
        }

        public static void Register(ModSplashDossier dossier)
        {
            if (dossier == null || string.IsNullOrEmpty(dossier.ModName)) return;

            // Fields are copied into a plain string-keyed dictionary so other mods' copies can
            // read them without knowing this assembly's ModSplashDossier type.
            var entry = new Dictionary<string, object>
            {
                ["ModName"] = dossier.ModName,
                ["Version"] = dossier.Version,
                ["Tagline"] = dossier.Tagline,
                ["ReadmeUrl"] = dossier.ReadmeUrl,
                ["ChangelogUrl"] = dossier.ChangelogUrl,
                ["GetStartup"] = dossier.GetStartup,
                ["SetStartup"] = dossier.SetStartup,
                ["GetErrors"] = dossier.GetErrors,
                ["SetErrors"] = dossier.SetErrors,
                ["GetTelemetry"] = dossier.GetTelemetry,
                ["SetTelemetry"] = dossier.SetTelemetry,
                ["OnClose"] = dossier.OnClose
            };

            var list = GetSharedEntries();
            // The shared list itself is the lock object, so every copy that locks it excludes the
            // others.
            lock (list)
            {
                // Entries are unique by ModName: registering the same name again replaces the old
                // entry in place instead of adding a duplicate.
                int index = list.FindIndex(e => e.TryGetValue("ModName", out object name) && (name as string) == dossier.ModName);
                if (index >= 0) list[index] = entry;
                else list.Add(entry);
            }

            TelemetryManager.Register(dossier);

            // One runner for the process: each mod's copy finds the root that the first one made.
            if (GameObject.Find(RunnerRootName) == null)
            {
                // DontDestroyOnLoad keeps the runner alive across scene loads.
                var root = new GameObject(RunnerRootName);
                UnityEngine.Object.DontDestroyOnLoad(root);
                root.AddComponent<SplashStartupRunner>();
            }
        }

        /// <summary>
        /// Shows the splash, once a process and never on a dedicated server, when some mod wants it at startup.
        /// </summary>
        public static void CheckAndQueueStartupSplashes()
        {
            // The shown flag lives in AppDomain data, so once any copy has shown the modal, every
            // copy skips it for the rest of the process.
            if (AppDomain.CurrentDomain.GetData(AppDomainShownKey) != null || IsDedicated()) return;

            var entries = GetSharedEntries();
            lock (entries)
            {
                // The modal is wanted if any entry either lacks a Func<bool> under GetStartup or
                // has one that returns true. With no entries nothing shows and the flag stays
                // unset, so a later call can try again. The getters run while the lock is held.
                if (!entries.Any(e => !(e.TryGetValue("GetStartup", out object get) && get is Func<bool> getStartup) || getStartup()))
                    return;
            }
            // The flag is set before any UI is built, so a failure during building still counts as
            // shown.
            AppDomain.CurrentDomain.SetData(AppDomainShownKey, true);

            var root = new GameObject("BelriroSplashCanvas", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster), typeof(CanvasGroup));
            UnityEngine.Object.DontDestroyOnLoad(root);
            var canvas = root.GetComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            // A screen-space overlay with a high sorting order draws above overlay canvases with a
            // lower order.
            canvas.sortingOrder = 32000;

            var envelope = new GameObject("Envelope", typeof(RectTransform));
            envelope.transform.SetParent(root.transform, false);
            var envelopeRT = envelope.GetComponent<RectTransform>();
            envelopeRT.anchorMin = new Vector2(0.5f, 0.5f);
            envelopeRT.anchorMax = new Vector2(0.5f, 0.5f);
            envelopeRT.pivot = new Vector2(0.5f, 0.5f);
            // A fixed 740 by 440 panel, centred on screen by its centred anchors and pivot.
            envelopeRT.sizeDelta = new Vector2(740f, 440f);

            // The envelope is built before PopulateUnified fills it, and the shared list object
            // itself is handed over.
            _activeModal = root.AddComponent<SplashModalComponent>();
            _activeModal.BuildEnvelope(envelope.transform);
            _activeModal.PopulateUnified(entries);
            _activeModal.FadeIn();
        }

        /// <summary>
        /// Applies each changed check box to every registered mod, tells them the modal closed, then fades it out.
        /// </summary>
        public static void CloseModal()
        {
            // Clearing _activeModal first makes a second call, such as a repeated click, return at
            // once instead of applying settings twice. Only the copy that opened the modal holds
            // it; CloseModal in any other copy returns early.
            var modal = _activeModal;
            if (modal == null) return;
            _activeModal = null;

            // Only settings the user changed are written; each unchanged box is left alone.
            if (modal.HasStartupChanged) modal.ApplyStartupConfig(modal.IsStartupChecked);
            if (modal.HasErrorsChanged) modal.ApplyErrorsConfig(modal.IsErrorsChecked);
            if (modal.HasTelemetryChanged) modal.ApplyTelemetryConfig(modal.IsTelemetryChecked);
            modal.TriggerOnClose();

            // The root is captured before fading because the callback destroys the whole canvas,
            // envelope included, once the fade completes.
            GameObject root = modal.gameObject;
            modal.FadeOut(onComplete: () => UnityEngine.Object.Destroy(root));
        }
    }

    /// <summary>
    /// Two-image button whose colours follow pointer hover, press and keyboard or controller
    /// selection, and which fires OnClick on a left click or a submit.
    /// </summary>
    internal class CyberButton : MonoBehaviour,
        IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler,
        IPointerDownHandler, IPointerUpHandler,
        ISelectHandler, IDeselectHandler, ISubmitHandler
    {
        /// <summary>
        /// Both images must be set or UpdateVisuals does nothing.
        /// </summary>
        public Image BorderImage;
        public Image FillImage;
        public Color NormalBorder;
        public Color NormalFill;
        public Color HoverBorder;
        public Color HoverFill;
        public Color PressedBorder;
        public Color PressedFill;
        public Action OnClick;
        private bool _isHovered = false;
        private bool _isPressed = false;
        private bool _isSelected = false;

        public void OnSelect(BaseEventData eventData) { _isSelected = true; UpdateVisuals(); }
        public void OnDeselect(BaseEventData eventData) { _isSelected = false; UpdateVisuals(); }
        private int _lastSubmitFrame = -1;
        public void OnSubmit(BaseEventData eventData)
        {
            // At most one submit per frame is honoured, so a submit delivered twice in one frame
            // runs OnClick once.
            if (Time.frameCount == _lastSubmitFrame) return;
            _lastSubmitFrame = Time.frameCount;
            // Exceptions from the callback are logged by message and swallowed, so event handling
            // carries on.
            try { OnClick?.Invoke(); } catch (Exception ex) { ModSplashManager.Logger.LogWarning($"[CyberButton] Error executing submit: {ex.Message}"); }
        }
        public void OnPointerEnter(PointerEventData eventData) { _isHovered = true; UpdateVisuals(); }
        /// <summary>
        /// Leaving also clears the pressed state, so dragging off a held button restores the
        /// non-hover colours.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData) { _isHovered = false; _isPressed = false; UpdateVisuals(); }
        public void OnPointerDown(PointerEventData eventData) { _isPressed = true; UpdateVisuals(); }
        public void OnPointerUp(PointerEventData eventData) { _isPressed = false; UpdateVisuals(); }
        public void OnPointerClick(PointerEventData eventData)
        {
            // Right and middle clicks are ignored.
            if (eventData.button != PointerEventData.InputButton.Left) return;
            try { OnClick?.Invoke(); } catch (Exception ex) { ModSplashManager.Logger.LogWarning($"[CyberButton] Error executing click: {ex.Message}"); }
        }
        private void UpdateVisuals()
        {
            if (BorderImage == null || FillImage == null) return;
            // Priority is pressed, then hover or selection, then normal; a selected button under a
            // held pointer shows the pressed colours.
            if (_isPressed) { BorderImage.color = PressedBorder; FillImage.color = PressedFill; return; }
            if (_isHovered || _isSelected) { BorderImage.color = HoverBorder; FillImage.color = HoverFill; return; }
            BorderImage.color = NormalBorder;
            FillImage.color = NormalFill;
        }
    }

    /// <summary>
    /// Shows a bordered disclosure tooltip as a child of this object while the pointer is over it.
    /// </summary>
    internal class CyberTooltipTrigger :
         MonoBehaviour,
         IPointerEnterHandler, IPointerExitHandler
    {
        public string TooltipText = string.Empty;
        /// <summary>
        /// Non-null only while a tooltip exists; guards against building a second one.
        /// </summary>
        private GameObject? _tooltipInstance = null;

        public void OnPointerEnter(PointerEventData eventData)
        {
            try { ShowTooltip(); }
            catch (Exception ex) { ModSplashManager.Logger.LogDebug($"[CyberTooltipTrigger] PointerEnter exception: {ex.Message}"); }
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            try { HideTooltip(); }
            catch (Exception ex) { ModSplashManager.Logger.LogDebug($"[CyberTooltipTrigger] PointerExit exception: {ex.Message}"); }
        }
        /// <summary>
        /// Disabling or destroying the trigger removes any open tooltip so it cannot outlive the
        /// hover.
        /// </summary>
        private void OnDisable()
        {
            try { HideTooltip(); }
            catch { }
        }
        private void OnDestroy()
        {
            try { HideTooltip(); }
            catch { }
        }

        internal void ShowTooltip()
        {
            // Empty text means no tooltip at all.
            if (_tooltipInstance != null || string.IsNullOrEmpty(TooltipText)) return;
            // Unity's overloaded null checks catch a trigger whose object has already been
            // destroyed.
            if (this == null || !gameObject || transform == null) return;
            try
            {
                _tooltipInstance = new GameObject("CyberTooltip", typeof(RectTransform), typeof(Image), typeof(CanvasGroup));
                _tooltipInstance.transform.SetParent(transform, false);
                CanvasGroup? tooltipGroup = _tooltipInstance.GetComponent<CanvasGroup>();
                if (tooltipGroup != null)
                {
                    // The tooltip neither takes pointer hits nor becomes interactable, so it never
                    // catches pointer events itself.
                    tooltipGroup.blocksRaycasts = false;
                    tooltipGroup.interactable = false;
                }
                RectTransform? tooltipRect = _tooltipInstance.GetComponent<RectTransform>();
                if (tooltipRect != null)
                {
                    // Anchored at the trigger's top-left corner with a bottom-left pivot and
                    // raised 6 units, the tooltip grows upward from just above the trigger.
                    tooltipRect.anchorMin = new Vector2(0, 1);
                    tooltipRect.anchorMax = new Vector2(0, 1);
                    tooltipRect.pivot = new Vector2(0f, 0f);
                    tooltipRect.anchoredPosition = new Vector2(0f, 6f);
                }
                Image? tooltipBg = _tooltipInstance.GetComponent<Image>();
                if (tooltipBg != null)
                {
                    tooltipBg.color = ModSplashManager.ColorIceBlue;
                    tooltipBg.raycastTarget = false;
                }
                GameObject fillObj = new GameObject("Fill", typeof(RectTransform), typeof(Image));
                fillObj.transform.SetParent(_tooltipInstance.transform, false);
                RectTransform? fillRect = fillObj.GetComponent<RectTransform>();
                if (fillRect != null)
                {
                    fillRect.anchorMin = Vector2.zero;
                    fillRect.anchorMax = Vector2.one;
                    // Insetting the dark fill by one unit on each side leaves a one-unit ice-blue
                    // border from the background image.
                    fillRect.offsetMin = new Vector2(1f, 1f);
                    fillRect.offsetMax = new Vector2(-1f, -1f);
                }
                Image? fillImg = fillObj.GetComponent<Image>();
                if (fillImg != null)
                {
                    fillImg.color = ModSplashManager.ColorVoidBlack;
                    fillImg.raycastTarget = false;
                }
                GameObject textObj = new GameObject("Text", typeof(RectTransform));
                // The text object stays inactive while it is configured and is switched on once
                // its settings are in place.
                textObj.SetActive(false);
                textObj.transform.SetParent(fillObj.transform, false);
                RectTransform? textRect = textObj.GetComponent<RectTransform>();
                if (textRect != null)
                {
                    textRect.anchorMin = Vector2.zero;
                    textRect.anchorMax = Vector2.one;
                    textRect.offsetMin = new Vector2(10f, 8f);
                    textRect.offsetMax = new Vector2(-10f, -8f);
                }
                TextMeshProUGUI? tooltipTxt = textObj.AddComponent<TextMeshProUGUI>();

                // Set exact TMP font directly
                try
                {
                    var tmpFont = ModSplashManager.GetTMPFont();
                    // Both checks are needed: the second is Unity's test for a destroyed asset.
                    // Any failure here is ignored and the component keeps its default font.
                    if (tmpFont != null && tmpFont)
                    {
                        tooltipTxt.font = tmpFont;
                        if (tmpFont.material != null && tmpFont.material)
                            tooltipTxt.fontSharedMaterial = tmpFont.material;
                    }
                }
                catch { }

                // A fixed heading above the caller's text, each wrapped in its own colour tag; the
                // color property set below applies only where no tag overrides it.
                tooltipTxt.text = $"<color=#64f0fc><b>[ ! ] DATA DISCLOSURE:</b></color>\n<color=#c8dbee>{TooltipText}</color>";
                tooltipTxt.fontSize = 10f;
                tooltipTxt.lineSpacing = 2f;
                tooltipTxt.color = ModSplashManager.ColorIceBlueBright;
                tooltipTxt.alignment = TextAlignmentOptions.TopLeft;
                tooltipTxt.textWrappingMode = TextWrappingModes.Normal;
                tooltipTxt.overflowMode = TextOverflowModes.Overflow;
                tooltipTxt.raycastTarget = false;
                textObj.SetActive(true);
                // Forcing a mesh update first lets GetPreferredValues measure the text as
                // configured.
                try { tooltipTxt.ForceMeshUpdate(); } catch { }
                // Fallback size used if measuring throws.
                float preferredWidth = 280f;
                float preferredHeight = 48f;
                try
                {
                    // Measured against a 300-wide, 1000-tall box; padding adds 24 across and 18
                    // down, width is capped at 320 and floored at 240, height floored at 28. A
                    // preferred size of 150 by 30 gives 174, raised to 240, by 48; a width of 310
                    // caps at 320.
                    Vector2 pref = tooltipTxt.GetPreferredValues(300, 1000);
                    preferredWidth = Mathf.Min(320f, pref.x + 24f);
                    preferredHeight = pref.y + 18f;
                }
                catch { }
                if (tooltipRect != null) tooltipRect.sizeDelta = new Vector2(Mathf.Max(preferredWidth, 240f), Mathf.Max(preferredHeight, 28f));
            }
            catch (Exception ex)
            {
                ModSplashManager.Logger.LogWarning($"[CyberTooltipTrigger] Error showing tooltip: {ex.Message}");
                // A failure mid-build destroys the partial tooltip and resets the field, so a
                // later hover can try again.
                HideTooltip();
            }
        }

        internal void HideTooltip()
        {
            try
            {
                if (_tooltipInstance != null)
                {
                    // Destroy takes effect at the end of the frame, but nulling the field at once
                    // lets the next ShowTooltip build a fresh instance.
                    UnityEngine.Object.Destroy(_tooltipInstance);
                    _tooltipInstance = null;
                }
            }
            catch { }
        }
    }
}
