/*
 * Builds and runs one splash dialog in Unity UI with TextMeshPro. The dialog lists every
 * registered mod with its readme and changelog buttons, shows creator and community links, and
 * holds three shared checkboxes for startup display, error reports and telemetry. It can also swap
 * the list for a scrollable privacy policy. BuildEnvelope creates the whole widget tree once and
 * must run before the other methods can take effect. PopulateUnified turns the shared registry's
 * dictionaries into ModEntryView rows, resizes the envelope to the row count, and resyncs the
 * checkboxes without marking them changed. FadeIn and FadeOut gate interaction through a
 * CanvasGroup, and ApplyStartupConfig, ApplyErrorsConfig and ApplyTelemetryConfig push a checkbox
 * value back to every registered mod callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;
using Jotunn.Managers;
using Belriro.Common.Managers.Telemetry;

namespace Belriro.Common.Managers.Splash
{
    /// <summary>
    /// MonoBehaviour that owns every widget of the modal. It uses a CanvasGroup on its own
    /// GameObject, which BuildEnvelope adds if absent. It also uses an envelope RectTransform
    /// handed in from outside, whose height it rewrites on each population.
    /// </summary>
    internal class SplashModalComponent : MonoBehaviour
    {
        /// <summary>
        /// Represents a single mod row entry in the unified splash screen layout.
        /// </summary>
        public class ModEntryView
        {
            // Basic metadata
            public string ModName { get; set; } = string.Empty;
            /// <summary>
            /// The strings default to empty rather than null, so row text and URL checks can use
            /// them without null guards. An empty Version still renders as a bare "v" in the row
            /// title.
            /// </summary>
            public string Version { get; set; } = string.Empty;
            public string Tagline { get; set; } = string.Empty;
            public string ReadmeUrl { get; set; } = string.Empty;
            public string ChangelogUrl { get; set; } = string.Empty;

            // Callbacks
            public Func<bool> GetStartup { get; set; }
            /// <summary>
            /// Callbacks are optional and may stay null. The startup aggregation in PopulateUnified
            /// treats a null GetStartup as "on". The three Apply methods read SetStartup, SetErrors
            /// and SetTelemetry straight from the registry dictionaries, not from these properties.
            /// </summary>
            public Action<bool> SetStartup { get; set; }
            public Func<bool> GetErrors { get; set; }
            public Action<bool> SetErrors { get; set; }
            public Func<bool> GetTelemetry { get; set; }
            public Action<bool> SetTelemetry { get; set; }
            /// <summary>
            /// Invoked once per entry by TriggerOnClose, in the order the entries were populated.
            /// </summary>
            public Action OnClose { get; set; }
        }

        /// <summary>
        /// Copies a loosely typed registry dictionary into a view. Each key must match exactly and
        /// hold exactly the expected type. A missing key, or a value of another type such as a
        /// Func&lt;object&gt; under GetStartup, is skipped silently and the property keeps its
        /// default. A null dictionary yields an all-default view, so this never returns null.
        /// </summary>
        private static ModEntryView FromDict(Dictionary<string, object> dict)
        {
            var view = new ModEntryView();
            if (dict == null) return view;

            if (dict.TryGetValue("ModName", out var v1) && v1 is string s1) view.ModName = s1;
            if (dict.TryGetValue("Version", out var v2) && v2 is string s2) view.Version = s2;
            if (dict.TryGetValue("Tagline", out var v3) && v3 is string s3) view.Tagline = s3;
            if (dict.TryGetValue("ReadmeUrl", out var v4) && v4 is string s4) view.ReadmeUrl = s4;
            if (dict.TryGetValue("ChangelogUrl", out var v5) && v5 is string s5) view.ChangelogUrl = s5;

            if (dict.TryGetValue("GetStartup", out var v6) && v6 is Func<bool> f6) view.GetStartup = f6;
            if (dict.TryGetValue("SetStartup", out var v7) && v7 is Action<bool> a7) view.SetStartup = a7;
            if (dict.TryGetValue("GetErrors", out var v8) && v8 is Func<bool> f8) view.GetErrors = f8;
            if (dict.TryGetValue("SetErrors", out var v9) && v9 is Action<bool> a9) view.SetErrors = a9;
            if (dict.TryGetValue("GetTelemetry", out var v10) && v10 is Func<bool> f10) view.GetTelemetry = f10;
            if (dict.TryGetValue("SetTelemetry", out var v11) && v11 is Action<bool> a11) view.SetTelemetry = a11;
            if (dict.TryGetValue("OnClose", out var v12) && v12 is Action a12) view.OnClose = a12;

            // Fallbacks if missing
            if (string.IsNullOrEmpty(view.ReadmeUrl) && !string.IsNullOrEmpty(view.ModName))
            {
                // Fall back to the default Thunderstore page
                view.ReadmeUrl = ModSplashManager.GetDefaultThunderstoreUrl(view.ModName, null);
            }

            // Runs after the readme fallback, so a changelog can be derived from the default page
            // as well as from an explicit ReadmeUrl. Trailing slashes are trimmed before
            // appending, so a readme ending in "/pkg/" or in "/pkg" both give
            // ".../pkg/changelog/". An explicit ChangelogUrl is never overwritten.
            if (string.IsNullOrEmpty(view.ChangelogUrl) && !string.IsNullOrEmpty(view.ReadmeUrl))
            {
                view.ChangelogUrl = view.ReadmeUrl.TrimEnd('/') + "/changelog/";
            }

            return view;
        }

        // Visual Elements
        private TextMeshProUGUI _sectionTitleText;
        private TextMeshProUGUI _statusBadgeText;
        /// <summary>
        /// Holds the views from the latest PopulateUnified call, in registry order, and starts
        /// empty rather than null. TriggerOnClose and the header's fallback count read it.
        /// </summary>
        private List<ModEntryView> _entries = new List<ModEntryView>();

        // Row holders
        private RectTransform _envelopeRT;
        /// <summary>
        /// The container is hidden while the privacy overlay is shown. Its RectTransform height is
        /// rewritten on each population to fit up to four rows.
        /// </summary>
        private GameObject _modListContainer;
        private RectTransform _modListContainerRT;
        private Transform _modListContent;
        private ScrollRect _modListScrollRect;
        private GameObject _scrollbarGo;
        private RectTransform _scrollbarRT;
        private Scrollbar _scrollbar;

        // Privacy Overlay elements
        private GameObject _privacyOverlayContainer;
        private RectTransform _privacyOverlayContainerRT;
        private ScrollRect _privacyScrollRect;
        private RectTransform _privacyContentRT;
        private TextMeshProUGUI _privacyText;
        private GameObject _privacyScrollbarGo;
        private RectTransform _privacyScrollbarRT;
        private Scrollbar _privacyScrollbar;
        /// <summary>
        /// Decides which header text and privacy-button label PopulateUnified writes, and whether
        /// PopulateUnified also resizes the overlay.
        /// </summary>
        private bool _isPrivacyOverlayVisible = false;
        /// <summary>
        /// Holds the parsed policy after the first fetch, whether downloaded or taken from the
        /// embedded fallback, so later opens skip the network.
        /// </summary>
        private string _cachedPrivacyPolicyText;
        /// <summary>
        /// Together with _privacyRequest, lets a new open or OnDestroy stop the previous download
        /// and dispose its request.
        /// </summary>
        private Coroutine _privacyFetchCoroutine;
        private UnityWebRequest _privacyRequest;

        // Creator Callout elements
        private GameObject _calloutBox;
        private RectTransform _calloutBoxRT;
        private GameObject _midRule;
        private RectTransform _midRuleRT;
        private GameObject _actionRow;
        private RectTransform _actionRowRT;
        private TextMeshProUGUI _calloutHeader;
        private TextMeshProUGUI _thanksTitleText;
        private TextMeshProUGUI _thanksBodyText;

        // Interactive button cache references
        private Button _btnDossier;
        private Button _btnDiscord;
        private Button _btnDonate;

        /// <summary>
        /// Holds one tuple per successfully built row, in build order. A row whose construction
        /// throws is absent, so an index here need not match the same index in _entries.
        /// </summary>
        private readonly List<(Button ReadmeBtn, Button ChangelogBtn)> _modRowButtons = new List<(Button ReadmeBtn, Button ChangelogBtn)>();

        // Shared Toggles
        private Toggle _showStartupToggle;
        private TextMeshProUGUI _startupLabel;
        private Toggle _sendErrorsToggle;
        private TextMeshProUGUI _sendErrorsLabel;
        private CyberTooltipTrigger _sendErrorsTooltip;
        private Toggle _enableTelemetryToggle;
        private TextMeshProUGUI _telemetryLabel;
        private CyberTooltipTrigger _telemetryTooltip;
        private Button _btnPrivacyPolicy;
        private Button _btnOk;

        // Active checkmark text styles
        private TextMeshProUGUI _startupCheckmark;
        /// <summary>
        /// The checkmark objects are switched active by the change handlers and by PopulateUnified,
        /// keeping them in step with each toggle's isOn.
        /// </summary>
        private TextMeshProUGUI _sendErrorsCheckmark;
        private TextMeshProUGUI _telemetryCheckmark;

        // CanvasGroup for fading
        private CanvasGroup _canvasGroup;
        /// <summary>
        /// Envelope height from the last population: top band, list, gap and bottom band.
        /// ShowPrivacyOverlay sizes its panel from this value. The 440 default applies if the
        /// overlay opens before any population.
        /// </summary>
        private float _lastTotalEnvHeight = 440f;

        // Gamepad Navigator
        private SplashGamepadController _gamepadController;
        /// <summary>
        /// Raw dictionaries from the last PopulateUnified call, kept so RefreshLocalization can
        /// rebuild everything in a new language.
        /// </summary>
        private List<Dictionary<string, object>> _lastRawEntries;

        // Embedded fallback privacy policy Markdown
        private const string EmbeddedPrivacyPolicyMarkdown =
            "# Privacy Policy\n\n" +
            "**Last Updated:** September 16, 2026\n\n" +
            "This Privacy Policy describes how **Belriro Gaming** (\"we\", \"us\", or \"our\") handles information when you visit our website at [modsite.example](https://modsite.example) or use game modifications created by Belriro.\n\n" +
            "---\n\n" +
            "## 1. Information Collection\n\n" +
            "### Website Visitors\n" +
            "Our website is hosted on **GitHub Pages**. We do not directly collect, store, or sell personal data from visitors to this website. However, GitHub may automatically collect server logs, IP addresses, and basic request details for security and performance purposes in accordance with the [GitHub Privacy Statement](https://docs.github.com/en/site-policy/privacy-policies/github-privacy-statement).\n\n" +
            "### Game Modifications & Anonymous Telemetry\n" +
            "To understand active player counts, monitor mod stability across game updates, and prioritize maintenance for popular features, our modifications may transmit minimal, aggregate **anonymous telemetry data**.\n\n" +
            "#### What We Collect:\n" +
            "* **Mod Metadata**: Mod name, mod release version, and build numbers.\n" +
            "* **Environment Metadata**: Game version and core framework runtime versions.\n" +
            "* **Anonymous Session Pings**: A temporary, randomly generated session identifier (GUID) and periodic heartbeat pings used strictly to count active concurrent mod users.\n\n" +
            "#### What We NEVER Collect:\n" +
            "* ❌ **NO Steam Account Data**: We do not collect Steam IDs, account names, friend lists, or gamer tags.\n" +
            "* ❌ **NO Personal Information**: No real names, email addresses, or contact information.\n" +
            "* ❌ **NO System / Hardware Profiling**: No hardware serial numbers, MAC addresses, or file system scanning.\n" +
            "* ❌ **NO Gameplay Content**: No character data, inventory data, world seeds, chat messages, or save game files.\n" +
            "* ❌ **NO Tracking Across Games**: Telemetry is isolated purely to the specific mod session.\n\n" +
            "#### How to Opt-Out:\n" +
            "You have complete control over telemetry and error reporting. Both options are fully configurable:\n" +
            "* **In-Game Splash Screen**: Toggle checkboxes in this modal window.\n" +
            "* **Configuration Files**: Set `Enable Anonymous Telemetry = false` and `Send Error Reports = false` under `[Local Config]` in mod configuration files or via BepInEx Configuration Manager.\n\n" +
            "---\n\n" +
            "## 2. Error & Crash Reporting\n" +
            "When error reporting is enabled, our mods may send sanitized crash reports to help identify and fix game-breaking bugs.\n" +
            "* **Sanitized Logs**: Stack traces are automatically stripped of local file paths, user directory names, and sensitive system paths before transmission.\n" +
            "* **Deduplication**: Identical errors within a session are suppressed to avoid unnecessary network traffic.\n\n" +
            "---\n\n" +
            "## 3. Third-Party Services\n" +
            "* **GitHub Pages**: Hosts our documentation and web presence.\n" +
            "* **Thunderstore / Nexus Mods**: Distribution platforms for our mods subject to their respective terms.\n" +
            "* **Discord**: Community support server.\n\n" +
            "---\n\n" +
            "## 4. Contact & Inquiries\n" +
            "If you have questions or concerns regarding this privacy policy or our mod development practices, contact us via:\n" +
            "* **Website**: [https://modsite.example](https://modsite.example)\n" +
            "* **Discord**: [https://discord.gg/INVITE_CODE](https://discord.gg/INVITE_CODE)\n" +
            "* **GitHub**: [https://github.com/example-dev](https://github.com/example-dev)";

        /// <summary>
        /// Reads false when the toggle has not been built. The two telemetry properties below
        /// behave differently and fall back to the TelemetryManager value instead.
        /// </summary>
        public bool IsStartupChecked => _showStartupToggle != null && _showStartupToggle.isOn;
        /// <summary>
        /// This flag and its two siblings are set by the change handlers on any user edit and
        /// cleared when PopulateUnified resyncs the toggles. Changing a box and changing it back
        /// still leaves the flag set.
        /// </summary>
        private bool _hasStartupChanged;
        public bool HasStartupChanged => _hasStartupChanged;

        public bool IsErrorsChecked => _sendErrorsToggle != null ? _sendErrorsToggle.isOn : TelemetryManager.IsErrorReportingEnabled;
        private bool _hasErrorsChanged;
        public bool HasErrorsChanged => _hasErrorsChanged;

        public bool IsTelemetryChecked => _enableTelemetryToggle != null ? _enableTelemetryToggle.isOn : TelemetryManager.IsEnabled;
        private bool _hasTelemetryChanged;
        public bool HasTelemetryChanged => _hasTelemetryChanged;

        /// <summary>
        /// Read-only access to the built controls, each null until BuildEnvelope runs.
        /// ModRowButtons is the live list that PopulateUnified clears and refills.
        /// </summary>
        public List<(Button ReadmeBtn, Button ChangelogBtn)> ModRowButtons => _modRowButtons;
        public Button BtnDossier => _btnDossier;
        public Button BtnDiscord => _btnDiscord;
        public Button BtnDonate => _btnDonate;
        public Toggle ShowStartupToggle => _showStartupToggle;
        public Toggle SendErrorsToggle => _sendErrorsToggle;
        public Toggle EnableTelemetryToggle => _enableTelemetryToggle;
        public CyberTooltipTrigger SendErrorsTooltip => _sendErrorsTooltip;
        public CyberTooltipTrigger TelemetryTooltip => _telemetryTooltip;
        public Button BtnPrivacyPolicy => _btnPrivacyPolicy;
        public Button BtnOk => _btnOk;
        public ScrollRect ModListScrollRect => _modListScrollRect;
        public ScrollRect PrivacyScrollRect => _privacyScrollRect;
        public bool IsPrivacyOverlayVisible => _isPrivacyOverlayVisible;

        /// <summary>
        /// Any nonzero alpha counts as visible. So this is already true during a fade-in, and it
        /// stays true until a fade-out reaches zero and deactivates the object.
        /// </summary>
        public bool IsVisible => gameObject != null && gameObject.activeInHierarchy && _canvasGroup != null && _canvasGroup.alpha > 0f;

        /// <summary>
        /// Creates the whole modal tree under envelopeTransform in one pass and starts it invisible
        /// and non-interactive. The top stack is anchored to the top edge: a 32 px header, a rule,
        /// and the list at -38. The bottom stack is anchored to the bottom edge: footer row at 10,
        /// rule at 84, action row at 92, mid rule at 132, and callout from 140 to 274. Because both
        /// stacks follow their edges, PopulateUnified only has to change the envelope height.
        /// </summary>
        public void BuildEnvelope(Transform envelopeTransform)
        {
            _envelopeRT = envelopeTransform.GetComponent<RectTransform>();
            // Reuses a CanvasGroup already on this object, otherwise adds one. FadeIn, FadeOut,
            // IsVisible and Update all read this one group.
            _canvasGroup = GetComponent<CanvasGroup>();
            if (_canvasGroup == null)
            {
                _canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
            // The modal stays hidden and click-through until FadeIn completes, and Update ignores
            // input while interactable is false.
            _canvasGroup.alpha = 0f;
            _canvasGroup.interactable = false;
            _canvasGroup.blocksRaycasts = false;

            // 1. Outer Border Box
            GameObject borderCardGo = new GameObject("CardBox", typeof(RectTransform), typeof(Image));
            // The outer card fills the envelope and is a raycast target, so clicks anywhere on the
            // card stop here instead of reaching UI behind it. Its colour shows only as a 1 px
            // edge, because the fill card below is inset by one pixel on every side. Rows,
            // buttons, the callout and the checkboxes reuse this border-by-inset pattern.
            borderCardGo.transform.SetParent(envelopeTransform, false);
            RectTransform borderCardRT = borderCardGo.GetComponent<RectTransform>();
            borderCardRT.anchorMin = Vector2.zero;
            borderCardRT.anchorMax = Vector2.one;
            borderCardRT.offsetMin = Vector2.zero;
            borderCardRT.offsetMax = Vector2.zero;
            Image borderCardImg = borderCardGo.GetComponent<Image>();
            borderCardImg.color = ModSplashManager.ColorBorderCard; // #1e3247
            borderCardImg.raycastTarget = true;

            // 2. Inner Fill Card
            GameObject fillCardGo = new GameObject("CardFill", typeof(RectTransform), typeof(Image));
            fillCardGo.transform.SetParent(borderCardGo.transform, false);
            RectTransform fillCardRT = fillCardGo.GetComponent<RectTransform>();
            fillCardRT.anchorMin = Vector2.zero;
            fillCardRT.anchorMax = Vector2.one;
            fillCardRT.offsetMin = new Vector2(1f, 1f); // 1px border thickness
            fillCardRT.offsetMax = new Vector2(-1f, -1f);
            Image fillCardImg = fillCardGo.GetComponent<Image>();
            fillCardImg.color = ModSplashManager.ColorCardSurface; // #04162a
            fillCardImg.raycastTarget = false;

            // 3. Cyber Header backing
            GameObject headerGo = new GameObject("HeaderBacking", typeof(RectTransform), typeof(Image));
            // Header strip pinned to the top edge with a fixed 32 px height; the top rule below
            // sits at -32 to close it off.
            headerGo.transform.SetParent(borderCardGo.transform, false);
            RectTransform headerRT = headerGo.GetComponent<RectTransform>();
            headerRT.anchorMin = new Vector2(0f, 1f);
            headerRT.anchorMax = new Vector2(1f, 1f);
            headerRT.pivot = new Vector2(0.5f, 1f);
            headerRT.anchoredPosition = new Vector2(0f, 0f);
            headerRT.sizeDelta = new Vector2(0f, 32f);
            Image headerImg = headerGo.GetComponent<Image>();
            headerImg.color = ModSplashManager.ColorVoidBlack;

            // 4. Header Text Contents
            GameObject headerTextContainer = new GameObject("HeaderContent", typeof(RectTransform));
            headerTextContainer.transform.SetParent(headerGo.transform, false);
            RectTransform headerTextRT = headerTextContainer.GetComponent<RectTransform>();
            headerTextRT.anchorMin = Vector2.zero;
            headerTextRT.anchorMax = Vector2.one;
            headerTextRT.offsetMin = new Vector2(10f, 0f);
            headerTextRT.offsetMax = new Vector2(-10f, 0f);
            // Placeholder header text with a count of 01. PopulateUnified replaces it with
            // localized words and the real count.
            _sectionTitleText = CreateText("SectionTitle", headerTextContainer.transform, "<color=#00f59b>//</color> <color=#ffffff><b>SYS_NODE:</b></color> <color=#64f0fc>[ modsite.example ]</color>  <color=#48607a>|</color>  <color=#ffffff><b>MODS LOADED:</b></color> <color=#64f0fc>[ 01 ]</color>", 13f, Color.white, TextAlignmentOptions.MidlineLeft, false);
            RectTransform titleTrt = _sectionTitleText.rectTransform;
            titleTrt.anchorMin = new Vector2(0f, 0f);
            // Title and badge share the header at a 72% split of its width, the title left-aligned
            // on the left part and the badge right-aligned on the rest.
            titleTrt.anchorMax = new Vector2(0.72f, 1f);
            titleTrt.offsetMin = Vector2.zero;
            titleTrt.offsetMax = Vector2.zero;

            _statusBadgeText = CreateText("StatusBadge", headerTextContainer.transform, "STATUS: [ <color=#00f59b>ONLINE</color> ]", 12f, ModSplashManager.ColorTextMuted, TextAlignmentOptions.MidlineRight, false);
            RectTransform badgeTrt = _statusBadgeText.rectTransform;
            badgeTrt.anchorMin = new Vector2(0.72f, 0f);
            badgeTrt.anchorMax = new Vector2(1f, 1f);
            badgeTrt.offsetMin = Vector2.zero;
            badgeTrt.offsetMax = Vector2.zero;

            // 5. Top Rule divider under header
            GameObject topRuleGo = new GameObject("TopRule", typeof(RectTransform), typeof(Image));
            topRuleGo.transform.SetParent(borderCardGo.transform, false);
            RectTransform topRuleRT = topRuleGo.GetComponent<RectTransform>();
            topRuleRT.anchorMin = new Vector2(0f, 1f);
            topRuleRT.anchorMax = new Vector2(1f, 1f);
            topRuleRT.pivot = new Vector2(0.5f, 1f);
            topRuleRT.anchoredPosition = new Vector2(0f, -32f);
            topRuleRT.sizeDelta = new Vector2(0f, 1f);
            topRuleGo.GetComponent<Image>().color = ModSplashManager.ColorSeparator;

            // Pinned 38 px below the top so it clears the 32 px header and its rule. The 164 px
            // starting height equals four 38 px rows with three 4 px gaps, and PopulateUnified
            // recomputes it later.
            _modListContainer = new GameObject("ModListContainer", typeof(RectTransform));
            _modListContainer.transform.SetParent(borderCardGo.transform, false);
            _modListContainerRT = _modListContainer.GetComponent<RectTransform>();
            _modListContainerRT.anchorMin = new Vector2(0f, 1f);
            _modListContainerRT.anchorMax = new Vector2(1f, 1f);
            _modListContainerRT.pivot = new Vector2(0.5f, 1f);
            _modListContainerRT.anchoredPosition = new Vector2(0f, -38f);
            _modListContainerRT.sizeDelta = new Vector2(-44f, 164f);

            // RectMask2D clips rows outside the viewport. The transparent Image draws nothing
            // visible but gives the scroll area a raycast surface, so wheel and drag events over
            // gaps between rows still reach the ScrollRect.
            GameObject scrollArea = new GameObject("ScrollArea", typeof(RectTransform), typeof(RectMask2D), typeof(ScrollRect), typeof(Image));
            scrollArea.transform.SetParent(_modListContainer.transform, false);
            RectTransform scrollAreaRT = scrollArea.GetComponent<RectTransform>();
            scrollAreaRT.anchorMin = Vector2.zero;
            scrollAreaRT.anchorMax = Vector2.one;
            scrollAreaRT.offsetMin = Vector2.zero;
            scrollAreaRT.offsetMax = Vector2.zero;
            Image scrollAreaImg = scrollArea.GetComponent<Image>();
            scrollAreaImg.color = Color.clear;
            scrollAreaImg.raycastTarget = true;

            _modListScrollRect = scrollArea.GetComponent<ScrollRect>();
            _modListScrollRect.horizontal = false;
            _modListScrollRect.vertical = true;
            _modListScrollRect.viewport = scrollAreaRT;
            _modListScrollRect.movementType = ScrollRect.MovementType.Clamped;
            _modListScrollRect.inertia = false;
            // Clamped movement with inertia off means the content stops exactly at its ends and
            // does not coast after a drag or a wheel scroll.
            _modListScrollRect.scrollSensitivity = 520f;

            // Content grows downward from the top edge. The VerticalLayoutGroup stacks rows with 4
            // px spacing and controls their width. The ContentSizeFitter sets the content height
            // to the rows' summed preferred heights, which the ScrollRect compares with the
            // viewport to decide how far it can scroll.
            GameObject contentContainer = new GameObject("Content", typeof(RectTransform), typeof(VerticalLayoutGroup), typeof(ContentSizeFitter));
            contentContainer.transform.SetParent(scrollArea.transform, false);
            RectTransform contentRT = contentContainer.GetComponent<RectTransform>();
            contentRT.anchorMin = new Vector2(0f, 1f);
            contentRT.anchorMax = new Vector2(1f, 1f);
            contentRT.pivot = new Vector2(0.5f, 1f);
            contentRT.anchoredPosition = Vector2.zero;
            contentRT.sizeDelta = new Vector2(0f, 0f);

            VerticalLayoutGroup vlg = contentContainer.GetComponent<VerticalLayoutGroup>();
            vlg.childAlignment = TextAnchor.UpperCenter;
            vlg.childForceExpandWidth = true;
            vlg.childForceExpandHeight = false;
            vlg.childControlWidth = true;
            vlg.childControlHeight = true;
            vlg.spacing = 4f;
            vlg.padding = new RectOffset(0, 0, 0, 0);

            ContentSizeFitter csf = contentContainer.GetComponent<ContentSizeFitter>();
            csf.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            _modListScrollRect.content = contentRT;
            _modListContent = contentContainer.transform;

            // 4a. Custom Cyber Scrollbar to the right column of the list container
            _scrollbarGo = new GameObject("Scrollbar", typeof(RectTransform), typeof(Image), typeof(Scrollbar));
            // Sits on the list container's right edge, vertically centred. Its height is
            // overwritten with the active list height whenever scrolling is needed.
            _scrollbarGo.transform.SetParent(_modListContainer.transform, false);
            _scrollbarRT = _scrollbarGo.GetComponent<RectTransform>();
            _scrollbarRT.anchorMin = new Vector2(1f, 0.5f);
            _scrollbarRT.anchorMax = new Vector2(1f, 0.5f);
            _scrollbarRT.pivot = new Vector2(1f, 0.5f);
            _scrollbarRT.anchoredPosition = new Vector2(0f, 0f);
            _scrollbarRT.sizeDelta = new Vector2(8f, 164f); // Vertical long scrollbar
            _scrollbarGo.GetComponent<Image>().color = ModSplashManager.ColorVoidBlack; // No snow-white backgrounds!

            _scrollbar = _scrollbarGo.GetComponent<Scrollbar>();
            // BottomToTop matches the ScrollRect's vertical normalized position, where 1 is the
            // top of the content.
            _scrollbar.direction = Scrollbar.Direction.BottomToTop;

            // Sliding Area
            GameObject slidingArea = new GameObject("SlidingArea", typeof(RectTransform));
            slidingArea.transform.SetParent(_scrollbarGo.transform, false);
            RectTransform slidingRT = slidingArea.GetComponent<RectTransform>();
            slidingRT.anchorMin = Vector2.zero;
            slidingRT.anchorMax = Vector2.one;
            slidingRT.sizeDelta = Vector2.zero;

            // Handle
            GameObject handleGo = new GameObject("Handle", typeof(RectTransform), typeof(Image));
            handleGo.transform.SetParent(slidingArea.transform, false);
            RectTransform handleRT = handleGo.GetComponent<RectTransform>();
            handleRT.anchorMin = Vector2.zero;
            handleRT.anchorMax = Vector2.one;
            handleRT.sizeDelta = Vector2.zero;
            Image handleImg = handleGo.GetComponent<Image>();
            handleImg.color = ModSplashManager.ColorIceBlue;

            // The handle serves both as the thumb rect and as the graphic the Scrollbar tints.
            // Once linked, the ScrollRect drives its size and position from the content height
            // versus the viewport height.
            _scrollbar.handleRect = handleRT;
            _scrollbar.targetGraphic = handleImg;
            _modListScrollRect.verticalScrollbar = _scrollbar;

            // 5. Privacy Policy Overlay Container (covers list row zone)
            _privacyOverlayContainer = new GameObject("PrivacyOverlayContainer", typeof(RectTransform), typeof(Image));
            // Occupies the same top slot as the mod list, 38 px down, and starts at 320 px tall.
            // ShowPrivacyOverlay and PopulateUnified stretch it to fill the space between the
            // header and the footer.
            _privacyOverlayContainer.transform.SetParent(borderCardGo.transform, false);
            _privacyOverlayContainerRT = _privacyOverlayContainer.GetComponent<RectTransform>();
            _privacyOverlayContainerRT.anchorMin = new Vector2(0f, 1f);
            _privacyOverlayContainerRT.anchorMax = new Vector2(1f, 1f);
            _privacyOverlayContainerRT.pivot = new Vector2(0.5f, 1f);
            _privacyOverlayContainerRT.anchoredPosition = new Vector2(0f, -38f); // Just under the top header rule
            _privacyOverlayContainerRT.sizeDelta = new Vector2(-44f, 320f);
            _privacyOverlayContainer.GetComponent<Image>().color = ModSplashManager.ColorBorderCard;

            // Inner clean terminal fill (inset by 1px)
            GameObject privacyFillGo = new GameObject("PrivacyFill", typeof(RectTransform), typeof(Image));
            privacyFillGo.transform.SetParent(_privacyOverlayContainer.transform, false);
            RectTransform privacyFillRT = privacyFillGo.GetComponent<RectTransform>();
            privacyFillRT.anchorMin = Vector2.zero;
            privacyFillRT.anchorMax = Vector2.one;
            privacyFillRT.offsetMin = new Vector2(1f, 1f);
            privacyFillRT.offsetMax = new Vector2(-1f, -1f);
            Image privacyFillImg = privacyFillGo.GetComponent<Image>();
            privacyFillImg.color = ModSplashManager.ColorVoidBlack; // Clean black terminal backing
            privacyFillImg.raycastTarget = false;

            // Privacy ScrollArea child
            GameObject privacyScrollArea = new GameObject("PrivacyScrollArea", typeof(RectTransform), typeof(RectMask2D), typeof(ScrollRect), typeof(Image));
            privacyScrollArea.transform.SetParent(privacyFillGo.transform, false);
            RectTransform privacyScrollAreaRT = privacyScrollArea.GetComponent<RectTransform>();
            privacyScrollAreaRT.anchorMin = Vector2.zero;
            privacyScrollAreaRT.anchorMax = Vector2.one;
            privacyScrollAreaRT.offsetMin = new Vector2(12f, 8f);
            // The 24 px right inset leaves the 8 px privacy scrollbar, which spans -16 to -8 from
            // the right edge, outside the masked text area.
            privacyScrollAreaRT.offsetMax = new Vector2(-24f, -8f); // Extra space on right for Ice-Blue scrollbar
            Image privacyScrollAreaImg = privacyScrollArea.GetComponent<Image>();
            privacyScrollAreaImg.color = Color.clear;
            privacyScrollAreaImg.raycastTarget = true;

            _privacyScrollRect = privacyScrollArea.GetComponent<ScrollRect>();
            _privacyScrollRect.horizontal = false;
            _privacyScrollRect.vertical = true;
            _privacyScrollRect.viewport = privacyScrollAreaRT;
            _privacyScrollRect.movementType = ScrollRect.MovementType.Clamped;
            _privacyScrollRect.inertia = false;
            _privacyScrollRect.scrollSensitivity = 520f;

            // Privacy content holder
            GameObject privacyContentGo = new GameObject("PrivacyContent", typeof(RectTransform), typeof(VerticalLayoutGroup), typeof(ContentSizeFitter));
            privacyContentGo.transform.SetParent(privacyScrollArea.transform, false);
            // The content holder is stretched in width and fitted in height. The wrapped policy
            // text therefore drives its height and, through the ScrollRect, the size of the
            // scrollbar handle.
            _privacyContentRT = privacyContentGo.GetComponent<RectTransform>();
            _privacyContentRT.anchorMin = new Vector2(0f, 1f);
            _privacyContentRT.anchorMax = new Vector2(1f, 1f);
            _privacyContentRT.pivot = new Vector2(0.5f, 1f);
            _privacyContentRT.anchoredPosition = Vector2.zero;
            _privacyContentRT.sizeDelta = new Vector2(0f, 0f);

            VerticalLayoutGroup privVlg = privacyContentGo.GetComponent<VerticalLayoutGroup>();
            privVlg.childAlignment = TextAnchor.UpperLeft;
            privVlg.childControlWidth = true;
            privVlg.childControlHeight = true;
            privVlg.childForceExpandWidth = true;
            privVlg.childForceExpandHeight = false;
            privVlg.spacing = 0f;
            privVlg.padding = new RectOffset(4, 4, 4, 4);

            ContentSizeFitter privCsf = privacyContentGo.GetComponent<ContentSizeFitter>();
            privCsf.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            privCsf.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

            // Wrapping is on here, unlike most labels, so each policy line breaks at the viewport
            // width and the content height grows to match.
            _privacyText = CreateText("PrivacyText", privacyContentGo.transform, "", 11f, ModSplashManager.ColorTextMain, TextAlignmentOptions.TopLeft, true);
            _privacyText.lineSpacing = 2.5f;
            _privacyText.paragraphSpacing = 6f;
            _privacyScrollRect.content = _privacyContentRT;

            // Privacy Custom Scrollbar to the right column of the privacy container
            _privacyScrollbarGo = new GameObject("PrivacyScrollbar", typeof(RectTransform), typeof(Image), typeof(Scrollbar));
            _privacyScrollbarGo.transform.SetParent(privacyFillGo.transform, false);
            _privacyScrollbarRT = _privacyScrollbarGo.GetComponent<RectTransform>();
            _privacyScrollbarRT.anchorMin = new Vector2(1f, 0f);
            _privacyScrollbarRT.anchorMax = new Vector2(1f, 1f);
            _privacyScrollbarRT.pivot = new Vector2(1f, 0.5f);
            _privacyScrollbarRT.offsetMin = new Vector2(-16f, 8f);
            _privacyScrollbarRT.offsetMax = new Vector2(-8f, -8f);
            Image privacyScrollbarBg = _privacyScrollbarGo.GetComponent<Image>();
            privacyScrollbarBg.color = ModSplashManager.ColorVoidBlack; // Clean black background backing
            privacyScrollbarBg.raycastTarget = true;

            _privacyScrollbar = _privacyScrollbarGo.GetComponent<Scrollbar>();
            _privacyScrollbar.direction = Scrollbar.Direction.BottomToTop;

            GameObject privSlidingArea = new GameObject("SlidingArea", typeof(RectTransform));
            privSlidingArea.transform.SetParent(_privacyScrollbarGo.transform, false);
            RectTransform privSlidingRT = privSlidingArea.GetComponent<RectTransform>();
            privSlidingRT.anchorMin = Vector2.zero;
            privSlidingRT.anchorMax = Vector2.one;
            privSlidingRT.sizeDelta = Vector2.zero;

            GameObject privHandleGo = new GameObject("Handle", typeof(RectTransform), typeof(Image));
            privHandleGo.transform.SetParent(privSlidingArea.transform, false);
            RectTransform privHandleRT = privHandleGo.GetComponent<RectTransform>();
            privHandleRT.anchorMin = Vector2.zero;
            privHandleRT.anchorMax = Vector2.one;
            privHandleRT.sizeDelta = Vector2.zero;
            Image privHandleImg = privHandleGo.GetComponent<Image>();
            privHandleImg.color = ModSplashManager.ColorIceBlue; // #64f0fc
            privHandleImg.raycastTarget = true;

            _privacyScrollbar.handleRect = privHandleRT;
            _privacyScrollbar.targetGraphic = privHandleImg;
            _privacyScrollRect.verticalScrollbar = _privacyScrollbar;

            // The overlay stays inactive until ShowPrivacyOverlay, and its text is empty until the
            // first fetch writes into it.
            _privacyOverlayContainer.SetActive(false); // Hidden by default

            // ------------------------------------------------------------------
            // SYSTEM DIRECTIVE & THANK-YOU CALLOUT BOX (Anchored at y=140 from bottom boundary)
            // ------------------------------------------------------------------
            _calloutBox = new GameObject("CreatorCalloutBox", typeof(RectTransform), typeof(Image));
            _calloutBox.transform.SetParent(borderCardGo.transform, false);
            _calloutBoxRT = _calloutBox.GetComponent<RectTransform>();
            _calloutBoxRT.anchorMin = new Vector2(0f, 0f);
            _calloutBoxRT.anchorMax = new Vector2(1f, 0f);
            _calloutBoxRT.pivot = new Vector2(0.5f, 0f);
            // Anchored 140 px above the bottom edge and 134 px tall. Its top at 274 px is what the
            // 280 px bottom-band constant in PopulateUnified accounts for, along with the rules
            // and rows below it.
            _calloutBoxRT.anchoredPosition = new Vector2(0f, 140f);
            _calloutBoxRT.sizeDelta = new Vector2(-44f, 134f);
            _calloutBox.GetComponent<Image>().color = ModSplashManager.ColorWarningAmber; // Outer border

            GameObject calloutFill = new GameObject("CalloutFill", typeof(RectTransform), typeof(Image));
            calloutFill.transform.SetParent(_calloutBox.transform, false);
            RectTransform calloutFillRT = calloutFill.GetComponent<RectTransform>();
            calloutFillRT.anchorMin = Vector2.zero;
            calloutFillRT.anchorMax = Vector2.one;
            calloutFillRT.offsetMin = new Vector2(1f, 1f);
            calloutFillRT.offsetMax = new Vector2(-1f, -1f);
            Image calloutFillImg = calloutFill.GetComponent<Image>();
            calloutFillImg.color = ModSplashManager.ColorVoidBlack;
            calloutFillImg.raycastTarget = false;

            // Header line
            _calloutHeader = CreateText("CalloutHeader", _calloutBox.transform, "// DIRECTIVE // CREATOR_APPRECIATION", 11f, ModSplashManager.ColorWarningAmber, TextAlignmentOptions.TopLeft, false);
            // The two callout headings sit at fixed offsets of 8 px and 24 px below the callout's
            // top edge. Their English text is replaced by localized strings during population.
            RectTransform calloutHeaderRT = _calloutHeader.rectTransform;
            calloutHeaderRT.anchorMin = new Vector2(0f, 1f);
            calloutHeaderRT.anchorMax = new Vector2(1f, 1f);
            calloutHeaderRT.pivot = new Vector2(0.5f, 1f);
            calloutHeaderRT.anchoredPosition = new Vector2(0f, -8f);
            calloutHeaderRT.sizeDelta = new Vector2(-32f, 14f);

            // Gratitude Subheader
            _thanksTitleText = CreateText("ThanksTitle", _calloutBox.transform, "Thank you for using Belriro Gaming Mods!", 13f, Color.white, TextAlignmentOptions.TopLeft, false);
            RectTransform titleRT = _thanksTitleText.rectTransform;
            titleRT.anchorMin = new Vector2(0f, 1f);
            titleRT.anchorMax = new Vector2(1f, 1f);
            titleRT.pivot = new Vector2(0.5f, 1f);
            titleRT.anchoredPosition = new Vector2(0f, -24f);
            titleRT.sizeDelta = new Vector2(-32f, 16f);

            // Gratitude Body copy (Wrapping)
            _thanksBodyText = CreateText("ThanksBody", _calloutBox.transform, "All mods are 100% free and open-source. If my modifications have saved you hours or elevated your gameplay, consider fueling development to support ongoing updates and new features!", 12f, ModSplashManager.ColorWarningAmberText, TextAlignmentOptions.TopLeft, true);
            // The body stretches inside the callout, keeping 44 px at the bottom for the donate
            // button (8 px up, 30 px tall) and 42 px at the top for the two heading lines.
            RectTransform bodyRT = _thanksBodyText.rectTransform;
            bodyRT.anchorMin = new Vector2(0f, 0f);
            bodyRT.anchorMax = new Vector2(1f, 1f);
            bodyRT.offsetMin = new Vector2(16f, 44f); // leaves room for cyber button at bottom padding bounds
            bodyRT.offsetMax = new Vector2(-16f, -42f);

            // Amber Cyber Button: FUEL THE DEV ($$$) - Centered at the bottom
            _btnDonate = CreateCyberOutlinedButton("BtnDonate", _calloutBox.transform, "FUEL THE DEV: $$$", 12f, ModSplashManager.ColorWarningAmber, ModSplashManager.ColorWarningAmber, ModSplashManager.ColorVoidBlack, () => OpenUrl("https://modsite.example/support/"), iconSprite: ModSplashManager.GetLightningIconSprite(), iconSize: new Vector2(12f, 14f));
            // Anchored at bottom centre. No layout group controls it, so its width comes from the
            // sizeDelta that UpdateButtonSize writes.
            RectTransform btnDonateRT = _btnDonate.GetComponent<RectTransform>();
            btnDonateRT.anchorMin = new Vector2(0.5f, 0f);
            btnDonateRT.anchorMax = new Vector2(0.5f, 0f);
            btnDonateRT.pivot = new Vector2(0.5f, 0f);
            btnDonateRT.anchoredPosition = new Vector2(0f, 8f);

            // ------------------------------------------------------------------
            // MID SUB-DIVIDER RULE (y=132) - Slicing Callout from Action row
            // ------------------------------------------------------------------
            _midRule = new GameObject("MidRule", typeof(RectTransform), typeof(Image));
            _midRule.transform.SetParent(borderCardGo.transform, false);
            _midRuleRT = _midRule.GetComponent<RectTransform>();
            _midRuleRT.anchorMin = new Vector2(0f, 0f);
            _midRuleRT.anchorMax = new Vector2(1f, 0f);
            _midRuleRT.pivot = new Vector2(0.5f, 0f);
            _midRuleRT.anchoredPosition = new Vector2(0f, 132f);
            _midRuleRT.sizeDelta = new Vector2(-44f, 1f);
            _midRule.GetComponent<Image>().color = ModSplashManager.ColorSeparator;

            // ------------------------------------------------------------------
            // ACTION ROW: WEBSITE | DISCORD (y=92 from bottom boundary)
            // ------------------------------------------------------------------
            _actionRow = new GameObject("ActionRow", typeof(RectTransform), typeof(HorizontalLayoutGroup));
            _actionRow.transform.SetParent(borderCardGo.transform, false);
            _actionRowRT = _actionRow.GetComponent<RectTransform>();
            _actionRowRT.anchorMin = new Vector2(0f, 0f);
            _actionRowRT.anchorMax = new Vector2(1f, 0f);
            _actionRowRT.pivot = new Vector2(0.5f, 0f);
            _actionRowRT.anchoredPosition = new Vector2(0f, 92f);
            _actionRowRT.sizeDelta = new Vector2(-44f, 34f); // Aligned buttons

            // The group centres its buttons 16 px apart. It takes each button's width from the
            // button's LayoutElement instead of stretching the buttons across the row.
            var actHlg = _actionRow.GetComponent<HorizontalLayoutGroup>();
            actHlg.spacing = 16f;
            actHlg.childForceExpandWidth = false;
            actHlg.childForceExpandHeight = false;
            actHlg.childControlWidth = true;
            actHlg.childControlHeight = true;
            actHlg.childAlignment = TextAnchor.MiddleCenter;

            // Each button captures a fixed target string in its click closure, and OpenUrl does
            // the launching.
            _btnDossier = CreateCyberOutlinedButton("BtnDossier", _actionRow.transform, "WEBSITE", 12f, ModSplashManager.ColorGlacialMint, ModSplashManager.ColorGlacialMint, ModSplashManager.ColorVoidBlack, () => OpenUrl("https://modsite.example"), prefix: "[ > ", suffix: " ]");
            _btnDiscord = CreateCyberOutlinedButton("BtnDiscord", _actionRow.transform, "DISCORD", 12f, ModSplashManager.ColorDiscord, ModSplashManager.ColorDiscord, ModSplashManager.ColorVoidBlack, () => OpenUrl("https://discord.gg/INVITE_CODE"), iconSprite: ModSplashManager.GetDiscordIconSprite());

            // ------------------------------------------------------------------
            // FOOTER RULE AND FOOTER ROW PANELS (y=84)
            // ------------------------------------------------------------------
            GameObject footerRuleGo = new GameObject("BotRule", typeof(RectTransform), typeof(Image));
            footerRuleGo.transform.SetParent(borderCardGo.transform, false);
            RectTransform footerRuleRT = footerRuleGo.GetComponent<RectTransform>();
            footerRuleRT.anchorMin = new Vector2(0f, 0f);
            footerRuleRT.anchorMax = new Vector2(1f, 0f);
            footerRuleRT.pivot = new Vector2(0.5f, 0f);
            // The footer stack, from the bottom up: action buttons at 4 px (28 px tall) and
            // checkboxes at 36 px (26 px tall), both inside a 66 px footer row that starts 10 px
            // up. This rule sits at 84 px, just above that row.
            footerRuleRT.anchoredPosition = new Vector2(0f, 84f);
            footerRuleRT.sizeDelta = new Vector2(-44f, 1f);
            footerRuleGo.GetComponent<Image>().color = ModSplashManager.ColorSeparator;

            GameObject footerRow = new GameObject("FooterRow", typeof(RectTransform));
            footerRow.transform.SetParent(borderCardGo.transform, false);
            RectTransform footerRowRT = footerRow.GetComponent<RectTransform>();
            footerRowRT.anchorMin = new Vector2(0f, 0f);
            footerRowRT.anchorMax = new Vector2(1f, 0f);
            footerRowRT.pivot = new Vector2(0.5f, 0f);
            footerRowRT.anchoredPosition = new Vector2(0f, 10f);
            footerRowRT.sizeDelta = new Vector2(-44f, 66f);

            // Footer Top Row containing the checkboxes
            GameObject footerToggles = new GameObject("FooterToggles", typeof(RectTransform), typeof(HorizontalLayoutGroup), typeof(ContentSizeFitter));
            // The toggles row sizes itself to its content, so the three checkboxes sit
            // left-aligned with 14 px gaps and their widths come from each toggle's LayoutElement.
            footerToggles.transform.SetParent(footerRow.transform, false);
            RectTransform togglesFooterRT = footerToggles.GetComponent<RectTransform>();
            togglesFooterRT.anchorMin = new Vector2(0f, 0f);
            togglesFooterRT.anchorMax = new Vector2(1f, 0f);
            togglesFooterRT.pivot = new Vector2(0.5f, 0f);
            togglesFooterRT.anchoredPosition = new Vector2(0f, 36f);
            togglesFooterRT.sizeDelta = new Vector2(0f, 26f);

            var togglesFooterHlg = footerToggles.GetComponent<HorizontalLayoutGroup>();
            togglesFooterHlg.spacing = 14f;
            togglesFooterHlg.childForceExpandWidth = false;
            togglesFooterHlg.childForceExpandHeight = false;
            togglesFooterHlg.childControlWidth = true;
            togglesFooterHlg.childControlHeight = true;
            togglesFooterHlg.childAlignment = TextAnchor.MiddleLeft;

            var togFooterCsf = footerToggles.GetComponent<ContentSizeFitter>();
            togFooterCsf.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            togFooterCsf.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

            // 1. Startup Toggle
            var (startupToggle, startupLabel, _, _, startupCheckmark) = CreateCheckboxToggle("StartupToggle", togglesFooterRT.transform, "Show on Game Startup", 11.5f, defaultOn: true);
            // Startup defaults on and telemetry off at creation. PopulateUnified later overwrites
            // all three states from the registry callbacks and TelemetryManager.
            _showStartupToggle = startupToggle;
            _startupLabel = startupLabel;
            _startupCheckmark = startupCheckmark;
            // Listeners are attached only after each toggle exists with its default value, so
            // building the toggles does not mark anything as changed.
            _showStartupToggle.onValueChanged.AddListener(OnStartupToggleChanged);

            // 2. Send Error Reports Toggle
            var (sendErrorsToggle, sendErrorsLabel, sendErrorsChkbox, _, sendErrorsCheckmark) = CreateCheckboxToggle("ErrorReportsToggle", togglesFooterRT.transform, "Send Error Reports", 11.5f, defaultOn: true);
            _sendErrorsToggle = sendErrorsToggle;
            _sendErrorsLabel = sendErrorsLabel;
            _sendErrorsCheckmark = sendErrorsCheckmark;
            // The tooltips are added to the toggle root objects, and PopulateUnified later
            // replaces their text with localized strings.
            _sendErrorsTooltip = sendErrorsChkbox.AddComponent<CyberTooltipTrigger>();
            _sendErrorsTooltip.TooltipText = "Anonymous mod error & crash reports only";
            _sendErrorsToggle.onValueChanged.AddListener(OnErrorsToggleChanged);

            // 3. Telemetry Toggle
            var (telemetryToggle, telemetryLabel, telemetryChkbox, _, telemetryCheckmark) = CreateCheckboxToggle("TelemetryToggle", togglesFooterRT.transform, "Enable Telemetry", 11.5f, defaultOn: false);
            _enableTelemetryToggle = telemetryToggle;
            _telemetryLabel = telemetryLabel;
            _telemetryCheckmark = telemetryCheckmark;
            _telemetryTooltip = telemetryChkbox.AddComponent<CyberTooltipTrigger>();
            _telemetryTooltip.TooltipText = "Anonymous usage data only";
            _enableTelemetryToggle.onValueChanged.AddListener(OnTelemetryToggleChanged);

            // Footer Bottom Row containing PRIVACY POLICY and OK PROCEED buttons
            GameObject footerActions = new GameObject("FooterActions", typeof(RectTransform));
            footerActions.transform.SetParent(footerRow.transform, false);
            RectTransform actionsFooterRT = footerActions.GetComponent<RectTransform>();
            actionsFooterRT.anchorMin = new Vector2(0f, 0f);
            actionsFooterRT.anchorMax = new Vector2(1f, 0f);
            actionsFooterRT.pivot = new Vector2(0.5f, 0f);
            actionsFooterRT.anchoredPosition = new Vector2(0f, 4f);
            actionsFooterRT.sizeDelta = new Vector2(0f, 28f);

            // PRIVACY link
            _btnPrivacyPolicy = CreateCyberOutlinedButton("BtnPrivacyPolicy", actionsFooterRT.transform, "PRIVACY POLICY", 10f, ModSplashManager.ColorIceBlueBright, ModSplashManager.ColorIceBlue, ModSplashManager.ColorVoidBlack, TogglePrivacyPolicyOverlay, horizontalPadding: 14f, height: 22f, prefix: "[ ", suffix: " ]");
            // The privacy and OK buttons are anchored to the left-middle and right-middle of the
            // footer actions row, with no layout group between them.
            RectTransform privTrt = _btnPrivacyPolicy.GetComponent<RectTransform>();
            privTrt.anchorMin = new Vector2(0f, 0.5f);
            privTrt.anchorMax = new Vector2(0f, 0.5f);
            privTrt.pivot = new Vector2(0f, 0.5f);
            privTrt.anchoredPosition = new Vector2(0f, 0f);

            // OK Button - Right-middle aligned
            _btnOk = CreateCyberOutlinedButton("BtnOk", actionsFooterRT.transform, "OK / PROCEED", 13f, ModSplashManager.ColorIceBlueBright, ModSplashManager.ColorIceBlue, ModSplashManager.ColorVoidBlack, () => ModSplashManager.CloseModal(), prefix: "[ ", suffix: " >_ ]");
            // OK goes through ModSplashManager.CloseModal rather than fading directly, the same
            // path Escape takes in Update.
            RectTransform okTrt = _btnOk.GetComponent<RectTransform>();
            okTrt.anchorMin = new Vector2(1f, 0.5f);
            okTrt.anchorMax = new Vector2(1f, 0.5f);
            okTrt.pivot = new Vector2(1f, 0.5f);
            okTrt.anchoredPosition = new Vector2(0f, 0f);

            // Gamepad navigation initializer
            _gamepadController = new SplashGamepadController(this, _envelopeRT);
            _gamepadController.Initialize();
        }

        /// <summary>
        /// The three change handlers share one shape: record that the user changed the value, then
        /// show or hide the checkmark text to match the new state.
        /// </summary>
        private void OnStartupToggleChanged(bool isOn)
        {
            _hasStartupChanged = true;
            if (_startupCheckmark != null)
            {
                _startupCheckmark.gameObject.SetActive(isOn);
            }
        }

        private void OnErrorsToggleChanged(bool isOn)
        {
            _hasErrorsChanged = true;
            if (_sendErrorsCheckmark != null)
            {
                _sendErrorsCheckmark.gameObject.SetActive(isOn);
            }
        }

        private void OnTelemetryToggleChanged(bool isOn)
        {
            _hasTelemetryChanged = true;
            if (_telemetryCheckmark != null)
            {
                _telemetryCheckmark.gameObject.SetActive(isOn);
            }
        }

        /// <summary>
        /// Populates the unified mod dashboard layout rows from the registered shared entries.
        /// </summary>
        public void PopulateUnified(List<Dictionary<string, object>> rawEntries)
        {
            // The whole rebuild runs inside one try, so a failure anywhere is logged instead of
            // reaching the caller. Steps finished before the failure stay applied.
            try
            {
                // Raw entries are stored before the empty check, so RefreshLocalization always
                // replays the latest input. With no entries, or with no list built yet, the method
                // returns before touching any label, row or toggle, and the previous rows stay on
                // screen.
                _lastRawEntries = rawEntries;
                _entries = rawEntries != null ? rawEntries.Select(FromDict).ToList() : new List<ModEntryView>();
                if (_entries.Count == 0 || _modListContent == null)
                {
                    return;
                }

                string lang = SplashLocalization.GetCurrentLanguage();

                // 1. Calculate actual mod count from shared registry (more robust)
                var sharedList = ModSplashManager.GetSharedEntries();
                int actualCount;
                // The count is read under a lock on the shared list itself, the same object the
                // Apply methods lock. The local view count is used only when the registry is
                // empty.
                lock (sharedList) { actualCount = sharedList.Count; }
                if (actualCount == 0) actualCount = _entries.Count; // fallback

                // --- ADAPTIVE LOCALIZATION PASS ---
                string sysNodeText = SplashLocalization.GetText(SplashLocalization.HeaderSysNode, lang);
                string modsLoadedText = SplashLocalization.GetText(SplashLocalization.HeaderModsLoaded, lang);
                string statusText = SplashLocalization.GetText(SplashLocalization.HeaderStatus, lang);
                string onlineText = SplashLocalization.GetText(SplashLocalization.StatusOnline, lang);

                // Header and Badge
                if (_sectionTitleText != null)
                {
                    // D2 pads the count to at least two digits: 7 shows as 07, while 123 stays
                    // 123.
                    _sectionTitleText.text = $"<color=#00f59b>//</color> <color=#ffffff><b>{sysNodeText}</b></color> <color=#64f0fc>[ modsite.example ]</color>  <color=#48607a>|</color>  <color=#ffffff><b>{modsLoadedText}</b></color> <color=#64f0fc>[ {actualCount:D2} ]</color>";
                }
                if (_statusBadgeText != null)
                {
                    _statusBadgeText.text = $"{statusText} [ <color=#00f59b>{onlineText}</color> ]";
                }

                // Dynamic callout header/title texts
                if (_calloutHeader != null) _calloutHeader.text = SplashLocalization.GetText(SplashLocalization.CreatorDirective, lang);
                if (_thanksTitleText != null) _thanksTitleText.text = SplashLocalization.GetText(SplashLocalization.CreatorThanksTitle, lang);
                if (_thanksBodyText != null) _thanksBodyText.text = SplashLocalization.GetText(SplashLocalization.CreatorThanksBody, lang);

                // Static buttons text labels refresh
                SetButtonLabel(_btnDonate, SplashLocalization.GetText(SplashLocalization.BtnFuelDev, lang), null, null, hasIcon: true, height: 30f, horizontalPadding: 24f);
                // Each label is rewritten with the same prefix, suffix and icon form the button
                // was created with. SetButtonLabel replaces the whole text and then recomputes the
                // button's width from it.
                SetButtonLabel(_btnDossier, SplashLocalization.GetText(SplashLocalization.BtnWebsite, lang), "[ > ", " ]", height: 30f, horizontalPadding: 24f);
                SetButtonLabel(_btnDiscord, SplashLocalization.GetText(SplashLocalization.BtnDiscord, lang), null, null, hasIcon: true, height: 30f, horizontalPadding: 24f);

                // Toggles labels and tooltips refresh
                if (_startupLabel != null)
                {
                    _startupLabel.text = SplashLocalization.GetText(SplashLocalization.ToggleStartup, lang);
                    // Forcing the mesh update first makes preferredWidth reflect the new localized
                    // string. The toggle width is then 26 px (18 px box plus 8 px gap), plus the
                    // label width, plus a 6 px buffer, the same formula CreateCheckboxToggle uses.
                    // A 90 px label gives 122 px.
                    _startupLabel.ForceMeshUpdate(false, false);
                    if (_showStartupToggle != null)
                    {
                        LayoutElement lE = _showStartupToggle.GetComponent<LayoutElement>();
                        if (lE != null)
                        {
                            float reqW = 26f + _startupLabel.preferredWidth + 6f;
                            lE.minWidth = reqW;
                            lE.preferredWidth = reqW;
                        }
                    }
                }
                if (_sendErrorsLabel != null)
                {
                    _sendErrorsLabel.text = SplashLocalization.GetText(SplashLocalization.ToggleErrorReports, lang);
                    _sendErrorsLabel.ForceMeshUpdate(false, false);
                    if (_sendErrorsToggle != null)
                    {
                        LayoutElement lE = _sendErrorsToggle.GetComponent<LayoutElement>();
                        if (lE != null)
                        {
                            float reqW = 26f + _sendErrorsLabel.preferredWidth + 6f;
                            lE.minWidth = reqW;
                            lE.preferredWidth = reqW;
                        }
                    }
                }
                if (_sendErrorsTooltip != null)
                {
                    _sendErrorsTooltip.TooltipText = SplashLocalization.GetText(SplashLocalization.TooltipErrorReports, lang);
                }
                if (_telemetryLabel != null)
                {
                    _telemetryLabel.text = SplashLocalization.GetText(SplashLocalization.ToggleTelemetry, lang);
                    _telemetryLabel.ForceMeshUpdate(false, false);
                    if (_enableTelemetryToggle != null)
                    {
                        LayoutElement lE = _enableTelemetryToggle.GetComponent<LayoutElement>();
                        if (lE != null)
                        {
                            float reqW = 26f + _telemetryLabel.preferredWidth + 6f;
                            lE.minWidth = reqW;
                            lE.preferredWidth = reqW;
                        }
                    }
                }
                if (_telemetryTooltip != null)
                {
                    _telemetryTooltip.TooltipText = SplashLocalization.GetText(SplashLocalization.TooltipTelemetry, lang);
                }

                // Footer static links
                string btnPrivLabelKey = _isPrivacyOverlayVisible ? SplashLocalization.BtnBackToMods : SplashLocalization.BtnPrivacyPolicy;
                // The privacy button label follows the overlay state, so a language change while
                // the policy is open keeps the back label.
                string btnPrivPrefix = _isPrivacyOverlayVisible ? "[ < " : "[ ";
                SetButtonLabel(_btnPrivacyPolicy, SplashLocalization.GetText(btnPrivLabelKey, lang), btnPrivPrefix, " ]", height: 22f, horizontalPadding: 12f);
                SetButtonLabel(_btnOk, SplashLocalization.GetText(SplashLocalization.BtnOkProceed, lang), "[ ", " >_ ]", height: 30f, horizontalPadding: 24f);

                // 2. Populate Mod Row Holders & Rows Cards
                _modRowButtons.Clear();
                if (_modListContent != null)
                {
                    // All existing rows are destroyed before the new ones are added. Unity
                    // performs the destruction at the end of the frame, so the old rows remain
                    // children until then.
                    foreach (Transform child in _modListContent) Destroy(child.gameObject);
                }

                // Dynamic list height sizing: Calculate rows heights (38px each, 4px spacing)
                int visibleRows = Mathf.Clamp(_entries.Count, 1, 4);
                float rowH = 38f;
                float rowSp = 4f;
                float activeHeight = visibleRows * rowH + (visibleRows - 1) * rowSp;

                // Set scroll visibility, layout height, and total modal heights
                bool needsScroll = _entries.Count > 4;
                
                // Toggle visibility & resize custom cyber scrollbar
                if (_scrollbarGo != null)
                {
                    // Five or more entries turn on the scrollbar and vertical scrolling. With four
                    // or fewer, both are off and the scrollbar is detached, so the wheel cannot
                    // move a list that already fits.
                    _scrollbarGo.SetActive(needsScroll);
                    if (needsScroll && _scrollbarRT != null)
                    {
                        _scrollbarRT.sizeDelta = new Vector2(8f, activeHeight);
                    }
                }

                // Update ScrollRect binding
                if (_modListScrollRect != null)
                {
                    _modListScrollRect.verticalScrollbar = needsScroll ? _scrollbar : null;
                    _modListScrollRect.vertical = needsScroll;
                }

                // Shift main modal boundaries based on row height
                if (_modListContainerRT != null)
                {
                    _modListContainerRT.sizeDelta = new Vector2(0f, activeHeight); // spans width full because it holds a right column scrollbar
                }

                const float headerHeight = 38f;
                const float separatorHeight = 10f;
                const float calloutHeight = 280f;
                // The height is the fixed top band, the list, a 10 px gap and the fixed 280 px
                // bottom band. For 3 entries that is 38 + 122 + 10 + 280 = 450 px, with the width
                // held at 740.
                float totalEnvHeight = headerHeight + activeHeight + separatorHeight + calloutHeight;

                _lastTotalEnvHeight = totalEnvHeight;
                if (_envelopeRT != null)
                {
                    _envelopeRT.sizeDelta = new Vector2(740f, totalEnvHeight);
                }

                // Also auto-resize privacy container vertical boundaries if overlay is visible
                if (_isPrivacyOverlayVisible && _privacyOverlayContainerRT != null)
                {
                    // Uses the same sizing as ShowPrivacyOverlay: the envelope height minus the 38
                    // px top band and 88 px of footer, never below 200. At 450 px this gives 324
                    // px; with one entry it gives 366 − 126 = 240 px.
                    float fitContainerH = Mathf.Max(totalEnvHeight - headerHeight - 88f, 200f);
                    _privacyOverlayContainerRT.sizeDelta = new Vector2(-44f, fitContainerH);
                }

                // Get the default missing-tagline string in the current language
                string defaultMissingTagline = SplashLocalization.GetText(SplashLocalization.DefaultTagline, lang);

                // Rows are built in entry order. A null entry is skipped, though FromDict never
                // yields null.
                for (int i = 0; i < _entries.Count; i++)
                {
                    var entry = _entries[i];
                    if (entry == null) continue;

                    // Each row has its own try, so a failing row is logged and the loop continues.
                    // Objects already created for that row stay in the list.
                    try
                    {
                        // Row card
                        GameObject rowGo = new GameObject($"ModRow_{i}", typeof(RectTransform), typeof(Image), typeof(LayoutElement));
                        rowGo.transform.SetParent(_modListContent, false);
                        // The row height is fixed at 38 px through the LayoutElement with no
                        // flexible height, matching the rowH used in the height calculation above.
                        LayoutElement rowLayout = rowGo.GetComponent<LayoutElement>();
                        rowLayout.preferredHeight = rowH;
                        rowLayout.minHeight = rowH;
                        rowLayout.flexibleHeight = 0f; // Fixed height, does not stretch to 100%!

                        // Outer border
                        Image rowImg = rowGo.GetComponent<Image>();
                        rowImg.color = ModSplashManager.ColorBorderCard;

                        // Inner surface panel
                        GameObject fillGo = new GameObject("RowFill", typeof(RectTransform), typeof(Image));
                        fillGo.transform.SetParent(rowGo.transform, false);
                        RectTransform fillRT = fillGo.GetComponent<RectTransform>();
                        fillRT.anchorMin = Vector2.zero;
                        fillRT.anchorMax = Vector2.one;
                        fillRT.offsetMin = new Vector2(1f, 1f);
                        fillRT.offsetMax = new Vector2(-1f, -1f);
                        Image fillImg = fillGo.GetComponent<Image>();
                        fillImg.color = ModSplashManager.ColorVoidBlack;
                        fillImg.raycastTarget = false;

                        // Pure Grid Constraint Architecture (Zone 1 width = 10px left pad + 225px buttons left bound = 235px)
                        // Title/Tagline columns holder (Left side: sized accurately)
                        GameObject textCol = new GameObject("TextCol", typeof(RectTransform));
                        textCol.transform.SetParent(fillGo.transform, false);
                        RectTransform textColRT = textCol.GetComponent<RectTransform>();
                        textColRT.anchorMin = Vector2.zero;
                        textColRT.anchorMax = Vector2.one;
                        textColRT.offsetMin = new Vector2(10f, 0f);
                        // The text column spans from 10 px in to 235 px short of the row's right
                        // edge, which is the space kept for the right-anchored README and
                        // CHANGELOG pair.
                        textColRT.offsetMax = new Vector2(-235f, 0f);

                        // 1. Fluid Cyber Title (anchored absolute left)
                        float titleIndent = 25f;
                        // A throwaway transparent text holding the title's bracket prefix is
                        // measured to find where the mod name starts. The tagline is then indented
                        // by that width so it lines up under the name. The 25 px fallback applies
                        // when measuring yields no width.
                        var measure = CreateText("PrefixMeasure", textCol.transform, "[ > ] ", 12f, Color.clear, TextAlignmentOptions.TopLeft, false);
                        if (measure != null)
                        {
                            measure.ForceMeshUpdate();
                            if (measure.preferredWidth > 0f) titleIndent = measure.preferredWidth;
                            Destroy(measure.gameObject);
                        }

                        // Rich-text title made of the coloured prefix, the bold mod name and the
                        // version, all on one unwrapped line.
                        var titleText = CreateText("Title", textCol.transform, $"<color=#64f0fc>[ > ]</color> <color=#ffffff><b>{entry.ModName}</b></color>   <color=#00f59b>v{entry.Version}</color>", 12f, Color.white, TextAlignmentOptions.TopLeft, false);
                        if (titleText != null)
                        {
                            RectTransform titleTrt = titleText.rectTransform;
                            titleTrt.anchorMin = new Vector2(0f, 1f);
                            titleTrt.anchorMax = new Vector2(1f, 1f); // Full width of textCol
                            titleTrt.pivot = new Vector2(0f, 1f);
                            titleTrt.anchoredPosition = new Vector2(0f, -4f);
                            titleTrt.sizeDelta = new Vector2(0f, 16f);
                        }

                        // 2. Dynamic Injected Subtext Body
                        string subtextBody = !string.IsNullOrEmpty(entry.Tagline) ? entry.Tagline : defaultMissingTagline;
                        // An empty or missing tagline shows the localized default string instead.
                        var taglineText = CreateText("Tagline", textCol.transform, subtextBody, 10f, ModSplashManager.ColorTextMuted, TextAlignmentOptions.TopLeft, false);
                        if (taglineText != null)
                        {
                            RectTransform subRT = taglineText.rectTransform;
                            subRT.anchorMin = new Vector2(0f, 1f);
                            subRT.anchorMax = new Vector2(1f, 1f); // Full width of textCol
                            subRT.pivot = new Vector2(0f, 1f);
                            subRT.anchoredPosition = new Vector2(titleIndent, -20f);
                            subRT.sizeDelta = new Vector2(-titleIndent, 14f);
                        }

                        // Row Btn Container (Right side: two cyber outlined buttons spaced by 8px, anchored from the RIGHT edge of the row!)
                        GameObject btnContainer = new GameObject("RowBtnContainer", typeof(RectTransform), typeof(HorizontalLayoutGroup), typeof(ContentSizeFitter));
                        btnContainer.transform.SetParent(fillGo.transform, false);
                        RectTransform rowBtnTrt = btnContainer.GetComponent<RectTransform>();
                        // The button pair is anchored by its right edge 10 px inside the row and
                        // centred vertically. The ContentSizeFitter sizes it from the buttons'
                        // preferred widths plus the 8 px gap.
                        rowBtnTrt.anchorMin = new Vector2(1f, 0.5f);
                        rowBtnTrt.anchorMax = new Vector2(1f, 0.5f);
                        rowBtnTrt.pivot = new Vector2(1f, 0.5f);
                        rowBtnTrt.anchoredPosition = new Vector2(-10f, 0f);

                        ContentSizeFitter rowBtnCsf = btnContainer.GetComponent<ContentSizeFitter>();
                        rowBtnCsf.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                        rowBtnCsf.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

                        var rowBtnHlg = btnContainer.GetComponent<HorizontalLayoutGroup>();
                        rowBtnHlg.spacing = 8f;
                        rowBtnHlg.childForceExpandWidth = false;
                        rowBtnHlg.childForceExpandHeight = false;
                        rowBtnHlg.childControlWidth = true;
                        rowBtnHlg.childControlHeight = true;
                        rowBtnHlg.childAlignment = TextAnchor.MiddleRight;

                        // [ README ] / [ CHANGELOG ] buttons (Cyan edges, void fill, cyan text)
                        string rm = entry.ReadmeUrl;
                        // rm and cl are declared inside the loop body, so each closure captures
                        // its own row's URL rather than the last row's. An empty URL makes OpenUrl
                        // log a warning and do nothing.
                        string readmeLabel = SplashLocalization.GetText(SplashLocalization.BtnReadme, lang);
                        Button readmeBtn = CreateCyberOutlinedButton("BtnReadme", btnContainer.transform, readmeLabel, 10f, ModSplashManager.ColorIceBlueBright, ModSplashManager.ColorIceBlue, ModSplashManager.ColorVoidBlack, () => OpenUrl(rm), prefix: "[ ", suffix: " ]", height: 22f, horizontalPadding: 16f);

                        string cl = entry.ChangelogUrl;
                        string changelogLabel = SplashLocalization.GetText(SplashLocalization.BtnChangelog, lang);
                        Button changelogBtn = CreateCyberOutlinedButton("BtnChangelog", btnContainer.transform, changelogLabel, 10f, ModSplashManager.ColorIceBlueBright, ModSplashManager.ColorIceBlue, ModSplashManager.ColorVoidBlack, () => OpenUrl(cl), prefix: "[ ", suffix: " ]", height: 22f, horizontalPadding: 16f);

                        // Added only after both buttons exist. A row that throws before this line
                        // leaves no entry in the list.
                        _modRowButtons.Add((readmeBtn, changelogBtn));
                        // Forcing the layout now gives the container its fitted size in this frame
                        // rather than after the next layout pass.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(rowBtnTrt);
                    }
                    catch (Exception rowEx)
                    {
                        ModSplashManager.Logger.LogWarning($"[ModSplashManager] Failed to populate row for {entry.ModName ?? "unknown"}: {rowEx.Message}");
                    }
                }

                // 3. Initialize the Startup checkbox states
                if (_showStartupToggle != null)
                {
                    // Listeners are removed before isOn is set by code, so the change handler
                    // cannot flag this as a user change. The flag is then cleared and the handler
                    // re-added. RemoveAllListeners also drops any other listener added to this
                    // toggle at runtime.
                    _showStartupToggle.onValueChanged.RemoveAllListeners();
                    bool modGetStartup = true;
                    try
                    {
                        // The box shows on if any entry wants the splash at startup, and an entry
                        // without a GetStartup callback counts as wanting it. If a callback
                        // throws, the result becomes on. Example: entries returning false, false
                        // and true give on; all false gives off.
                        modGetStartup = _entries.Any(d => d != null && (d.GetStartup == null || d.GetStartup()));
                    }
                    catch
                    {
                        modGetStartup = true;
                    }
                    _showStartupToggle.isOn = modGetStartup;
                    _hasStartupChanged = false;
                    if (_startupCheckmark != null) _startupCheckmark.gameObject.SetActive(modGetStartup);
                    _showStartupToggle.onValueChanged.AddListener(OnStartupToggleChanged);
                }

                // 4. Initialize Error Reports and Telemetry toggles
                if (_sendErrorsToggle != null)
                {
                    _sendErrorsToggle.onValueChanged.RemoveAllListeners();
                    // The error and telemetry boxes reflect the global TelemetryManager values,
                    // not the per-entry GetErrors and GetTelemetry callbacks.
                    _sendErrorsToggle.isOn = TelemetryManager.IsErrorReportingEnabled;
                    _hasErrorsChanged = false;
                    if (_sendErrorsCheckmark != null) _sendErrorsCheckmark.gameObject.SetActive(_sendErrorsToggle.isOn);
                    _sendErrorsToggle.onValueChanged.AddListener(OnErrorsToggleChanged);
                }

                if (_enableTelemetryToggle != null)
                {
                    _enableTelemetryToggle.onValueChanged.RemoveAllListeners();
                    _enableTelemetryToggle.isOn = TelemetryManager.IsEnabled;
                    _hasTelemetryChanged = false;
                    if (_telemetryCheckmark != null) _telemetryCheckmark.gameObject.SetActive(_enableTelemetryToggle.isOn);
                    _enableTelemetryToggle.onValueChanged.AddListener(OnTelemetryToggleChanged);
                }

                // Notified only after the rows, button list and toggle states are final.
                _gamepadController?.OnRowsRebuilt();
            }
            catch (Exception ex)
            {
                ModSplashManager.Logger.LogError($"[ModSplashManager] Unhandled exception in PopulateUnified: {ex.Message}\n{ex.StackTrace}");
            }
        }

        /// <summary>
        /// Refreshes all visible static UI components in the modal to match the current active language.
        /// </summary>
        public void RefreshLocalization()
        {
            // Re-population needs raw entries from an earlier call. Before any non-empty
            // population this does nothing, so only a populated modal picks up a new language.
            if (_lastRawEntries != null && _lastRawEntries.Count > 0)
            {
                // Re-run PopulateUnified with the last known good dictionary data
                PopulateUnified(_lastRawEntries);
            }
        }

        // Convenience overload built from typed dossiers
        public void PopulateUnified(List<ModSplashDossier> dossiers)
        {
            // The typed dossiers are registered in the shared registry first, and the list is then
            // built from the whole registry. Rows for mods registered earlier therefore appear
            // too, not just the dossiers passed in.
            if (dossiers != null) foreach (var d in dossiers) ModSplashManager.Register(d);
            PopulateUnified(ModSplashManager.GetSharedEntries());
        }

        /// <summary>
        /// Applies the "Show on Game Startup" toggle state to all participating mod config wrappers.
        /// </summary>
        public void ApplyStartupConfig(bool isChecked)
        {
            // Reads the registry fresh rather than _entries, so mods registered after the last
            // population also receive the value. The lock is held for the whole loop with every
            // callback running inside it. An exception from one callback is swallowed so the
            // remaining callbacks still run.
            var fresh = ModSplashManager.GetSharedEntries();
            lock (fresh)
            {
                foreach (var dict in fresh)
                {
                    if (dict.TryGetValue("SetStartup", out var setObj) && setObj is Action<bool> setFn)
                    {
                        try
                        {
                            setFn(isChecked);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the "Send Error Reports" toggle state to all participating mod config wrappers.
        /// </summary>
        public void ApplyErrorsConfig(bool isChecked)
        {
            // The global flag is set before the per-mod callbacks, so it changes even when no
            // entry has a SetErrors callback. The loop then mirrors ApplyStartupConfig.
            TelemetryManager.IsErrorReportingEnabled = isChecked;

            var fresh = ModSplashManager.GetSharedEntries();
            lock (fresh)
            {
                foreach (var dict in fresh)
                {
                    if (dict.TryGetValue("SetErrors", out var setObj) && setObj is Action<bool> setFn)
                    {
                        try
                        {
                            setFn(isChecked);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the "Enable Telemetry" toggle state to all participating mod config wrappers.
        /// </summary>
        public void ApplyTelemetryConfig(bool isChecked)
        {
            // As in ApplyErrorsConfig, the global TelemetryManager switch is set first, then each
            // registered SetTelemetry callback receives the value under the list lock.
            TelemetryManager.IsEnabled = isChecked;

            var fresh = ModSplashManager.GetSharedEntries();
            lock (fresh)
            {
                foreach (var dict in fresh)
                {
                    if (dict.TryGetValue("SetTelemetry", out var setObj) && setObj is Action<bool> setFn)
                    {
                        try
                        {
                            setFn(isChecked);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls each populated entry's OnClose in list order, skipping entries without one. It
        /// uses the views from the last population, not the live registry.
        /// </summary>
        public void TriggerOnClose()
        {
            if (_entries == null) return;
            foreach (var entry in _entries)
            {
                entry.OnClose?.Invoke();
            }
        }

        /// <summary>
        /// Fades the modal in from 0 to 1 alpha.
        /// </summary>
        public void FadeIn(float duration = 0.45f)
        {
            // A missing CanvasGroup means BuildEnvelope has not run, so nothing is shown and only
            // a warning is logged.
            if (_canvasGroup == null)
            {
                ModSplashManager.Logger.LogWarning("FadeIn: _canvasGroup is null!");
                return;
            }
            // Game input stays blocked while the modal is open; FadeOut and OnDestroy release it.
            // A failure from GUIManager is ignored so the fade still runs.
            try { GUIManager.BlockInput(true); } catch { }
            ModSplashManager.Logger.LogDebug("SplashModalComponent: Fading In modal.");
            // Activation must come before StartCoroutine, which needs an active GameObject.
            gameObject.SetActive(true);
            _canvasGroup.alpha = 0f;
            // Interaction and raycast blocking are enabled only in the completion callback, so
            // clicks and keys during the fade-in are ignored by both the buttons and Update.
            StartCoroutine(AnimateFade(0f, 1f, duration, () =>
            {
                _canvasGroup.alpha = 1f;
                _canvasGroup.interactable = true;
                _canvasGroup.blocksRaycasts = true;
                // The gamepad controller is told the modal opened only once the modal is
                // interactive.
                _gamepadController?.OnModalOpened();
                ModSplashManager.Logger.LogDebug("FadeIn animation completed.");
            }));
        }

        /// <summary>
        /// Fades the modal out from 1 to 0 alpha.
        /// </summary>
        public void FadeOut(float duration = 0.35f, Action onComplete = null)
        {
            // Input is released first, even without a CanvasGroup. onComplete still runs in that
            // case, so callers always get their continuation.
            try { GUIManager.BlockInput(false); } catch { }
            if (_canvasGroup == null)
            {
                onComplete?.Invoke();
                return;
            }

            // Interaction stops at once so no click lands during the fade-out. The object is
            // deactivated only after alpha reaches zero, and then onComplete runs.
            _canvasGroup.interactable = false;
            _canvasGroup.blocksRaycasts = false;
            StartCoroutine(AnimateFade(1f, 0f, duration, () =>
            {
                gameObject.SetActive(false);
                onComplete?.Invoke();
            }));
        }

        /// <summary>
        /// Eases alpha from startAlpha to endAlpha, then runs onDone. It uses unscaled time, so the
        /// fade still progresses when the game's time scale is zero.
        /// </summary>
        private IEnumerator AnimateFade(float startAlpha, float endAlpha, float duration, Action onDone)
        {
            float elapsed = 0f;
            _canvasGroup.alpha = startAlpha;

            while (elapsed < duration)
            {
                elapsed += Time.unscaledDeltaTime;
                float t = Mathf.Clamp01(elapsed / duration);
                // Smooth-step easing
                float ease = Mathf.SmoothStep(0f, 1f, t);
                // SmoothStep shapes the linear progress so the fade starts and ends slowly: t =
                // 0.25 gives 0.15625 and t = 0.5 gives 0.5.
                _canvasGroup.alpha = Mathf.Lerp(startAlpha, endAlpha, ease);
                yield return null;
            }

            // Set explicitly so a zero or negative duration, which never enters the loop, still
            // reaches the end value before onDone.
            _canvasGroup.alpha = endAlpha;
            onDone?.Invoke();
        }

        /// <summary>
        /// Opens a URL in the system browser, trying three stages in order: a detached shell chain
        /// of desktop openers where /bin/sh exists, then Application.OpenURL, then a shell-execute
        /// process start. Each stage returns on success; a thrown failure is logged and the next
        /// stage is tried. Empty input and dedicated servers return without launching anything.
        /// </summary>
        public static void OpenUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                ModSplashManager.Logger.LogWarning("OpenUrl called with empty URL.");
                return;
            }

            if (ModSplashManager.IsDedicated()) return;

            ModSplashManager.Logger.LogDebug($"Launching URL: {url}");

            // Standard Linux WebBrowser Handlers (xdg-open, gio, kioclient5)
            if (File.Exists("/bin/sh"))
            {
                // The command runs in the background (the trailing &) with all output discarded,
                // so Process.Start returns at once. A started shell counts as success; the exit
                // status of the openers is not checked.
                try
                {
                    // Percent-encode characters that could break out of the quoted shell arguments
                    string shellSafeUrl = url.Replace("\\", "%5C").Replace("\"", "%22").Replace("'", "%27");
                    // Each opener in the || chain runs only if the previous one failed: xdg-open,
                    // then gio, then kioclient5, then open. The two library variables are unset
                    // inside the subshell and also blanked in the process environment, so the
                    // openers do not inherit the game process's library path or preload settings.
                    ProcessStartInfo psi = new ProcessStartInfo()
                    {
                        FileName = "/bin/sh",
                        Arguments = "-c \"(unset LD_LIBRARY_PATH LD_PRELOAD; xdg-open '" + shellSafeUrl + "' || gio open '" + shellSafeUrl + "' || kioclient5 openURL '" + shellSafeUrl + "' || open '" + shellSafeUrl + "') >/dev/null 2>&1 &\"",
                        UseShellExecute = false,
                        CreateNoWindow = true
                    };

                    if (psi.EnvironmentVariables.ContainsKey("LD_LIBRARY_PATH")) psi.EnvironmentVariables["LD_LIBRARY_PATH"] = string.Empty;
                    if (psi.EnvironmentVariables.ContainsKey("LD_PRELOAD")) psi.EnvironmentVariables["LD_PRELOAD"] = string.Empty;

                    using (Process shell = Process.Start(psi))
                    {
                        // A null process means nothing was started, and control falls through to
                        // Application.OpenURL.
                        if (shell != null) return;
                    }
                }
                catch (Exception shellEx)
                {
                    ModSplashManager.Logger.LogWarning($"Linux sh runner failed: {shellEx.Message}");
                }
            }

            try
            {
                // Reached when /bin/sh does not exist or the shell could not be started.
                Application.OpenURL(url);
                return;
            }
            catch (Exception openUrlEx)
            {
                ModSplashManager.Logger.LogWarning($"Application.OpenURL failed: {openUrlEx.Message}");
            }

            try
            {
                // Last resort: the operating system's shell-execute resolves the URL, and the
                // returned process handle is disposed immediately.
                Process.Start(new ProcessStartInfo() { FileName = url, UseShellExecute = true })?.Dispose();
            }
            catch (Exception startEx)
            {
                ModSplashManager.Logger.LogWarning($"Generic process start error for '{url}': {startEx.Message}");
            }
        }

        /// <summary>
        /// Bound to the privacy button, so the same button opens the policy and, once relabelled,
        /// returns to the list.
        /// </summary>
        public void TogglePrivacyPolicyOverlay()
        {
            if (_isPrivacyOverlayVisible)
            {
                HidePrivacyOverlay();
            }
            else
            {
                ShowPrivacyOverlay();
            }
        }

        public void ShowPrivacyOverlay()
        {
            // The flag is set first so a PopulateUnified run while the overlay is open keeps the
            // back label and resizes the overlay. The list, callout, mid rule and action row are
            // hidden; the header and footer stay.
            _isPrivacyOverlayVisible = true;
            if (_modListContainer != null)
            {
                _modListContainer.SetActive(false); // Hide standard mod list
            }

            // Hide Creator Callout box and separator lines in privacy overlay mode
            if (_calloutBox != null) _calloutBox.SetActive(false);
            if (_midRule != null) _midRule.SetActive(false);
            if (_actionRow != null) _actionRow.SetActive(false);

            if (_privacyOverlayContainer != null && _privacyOverlayContainerRT != null)
            {
                // Stretch privacy container to fill all space between the header and the footer
                float fitContainerH = Mathf.Max(_lastTotalEnvHeight - 38f - 88f, 200f);
                // The height is the envelope height minus the 38 px top band and 88 px of footer,
                // with a 200 px floor. Before any population it uses the 440 default: 440 − 126 =
                // 314 px.
                _privacyOverlayContainerRT.sizeDelta = new Vector2(-44f, fitContainerH);
                _privacyOverlayContainer.SetActive(true);
                try { LayoutRebuilder.ForceRebuildLayoutImmediate(_privacyOverlayContainerRT); } catch { }
            }
            // Also force rebuild the privacy content and resize scrollbar immediately
            if (_privacyContentRT != null)
            {
                // The layout is rebuilt and the canvases updated in that order, so the content
                // height and scrollbar handle are current before the scroll position is reset to
                // the top.
                try { LayoutRebuilder.ForceRebuildLayoutImmediate(_privacyContentRT); } catch { }
            }
            try { Canvas.ForceUpdateCanvases(); } catch { }
            if (_privacyScrollRect != null)
            {
                _privacyScrollRect.verticalNormalizedPosition = 1f; // Scroll to top on open
            }

            // Update dynamic texts accordingly
            string lang = SplashLocalization.GetCurrentLanguage();
            SetButtonLabel(_btnPrivacyPolicy, SplashLocalization.GetText(SplashLocalization.BtnBackToMods, lang), "[ < ", " ]", height: 22f, horizontalPadding: 12f);
            string sysNodeText = SplashLocalization.GetText(SplashLocalization.HeaderSysNode, lang);
            if (_sectionTitleText != null)
            {
                // While the overlay is open the header shows a document label; HidePrivacyOverlay
                // rebuilds the normal header.
                _sectionTitleText.text = $"<color=#00f59b>//</color> <color=#ffffff><b>{sysNodeText}</b></color> <color=#64f0fc>[ modsite.example/privacy-policy ]</color>  <color=#48607a>|</color>  <color=#ffffff><b>DOC:</b></color> <color=#64f0fc>[ PRIVACY ]</color>";
            }
            if (_statusBadgeText != null)
            {
                _statusBadgeText.text = "VIEW: [ <color=#00f59b>TERMINAL</color> ]";
            }

            // Any earlier fetch is stopped before a new one starts, so only one coroutine writes
            // the policy text. With a cached policy, the new fetch just redraws it.
            if (_privacyFetchCoroutine != null) StopCoroutine(_privacyFetchCoroutine);
            _privacyRequest?.Dispose(); // A stopped coroutine never leaves its using block
            _privacyFetchCoroutine = StartCoroutine(FetchPrivacyPolicyCoroutine());

            _gamepadController?.OnPrivacyOverlayToggled(true);
        }

        public void HidePrivacyOverlay()
        {
            // Restores the list and the bottom band that ShowPrivacyOverlay hid. A fetch still in
            // progress is not stopped and fills the hidden text when it finishes.
            _isPrivacyOverlayVisible = false;
            if (_privacyOverlayContainer != null)
            {
                _privacyOverlayContainer.SetActive(false);
            }
            if (_modListContainer != null)
            {
                _modListContainer.SetActive(true); // Show standard mod list
            }
            if (_calloutBox != null) _calloutBox.SetActive(true);
            if (_midRule != null) _midRule.SetActive(true);
            if (_actionRow != null) _actionRow.SetActive(true);

            _gamepadController?.OnPrivacyOverlayToggled(false);

            string lang = SplashLocalization.GetCurrentLanguage();
            SetButtonLabel(_btnPrivacyPolicy, SplashLocalization.GetText(SplashLocalization.BtnPrivacyPolicy, lang), "[ ", " ]", height: 22f, horizontalPadding: 12f);
            // This repeats PopulateUnified's count and header format, so a change to that header
            // has to be made in both places.
            var sl = ModSplashManager.GetSharedEntries();
            int actualCount;
            lock (sl) { actualCount = sl.Count; }
            if (actualCount == 0 && _entries != null) actualCount = _entries.Count;
            string sysNodeText = SplashLocalization.GetText(SplashLocalization.HeaderSysNode, lang);
            string modsLoadedText = SplashLocalization.GetText(SplashLocalization.HeaderModsLoaded, lang);
            string statusText = SplashLocalization.GetText(SplashLocalization.HeaderStatus, lang);
            string onlineText = SplashLocalization.GetText(SplashLocalization.StatusOnline, lang);
            if (_sectionTitleText != null)
            {
                _sectionTitleText.text = $"<color=#00f59b>//</color> <color=#ffffff><b>{sysNodeText}</b></color> <color=#64f0fc>[ modsite.example ]</color>  <color=#48607a>|</color>  <color=#ffffff><b>{modsLoadedText}</b></color> <color=#64f0fc>[ {actualCount:D2} ]</color>";
            }
            if (_statusBadgeText != null)
            {
                _statusBadgeText.text = $"{statusText} [ <color=#00f59b>{onlineText}</color> ]";
            }
        }

        /// <summary>
        /// Uses the cached text when present. Otherwise it shows a loading message, downloads the
        /// policy Markdown with a 5 s timeout, parses it and caches the result. A failed request, a
        /// non-success result or an empty body falls back to the embedded Markdown, which is cached
        /// too, so a failed fetch is not retried while this component lives.
        /// </summary>
        private IEnumerator FetchPrivacyPolicyCoroutine()
        {
            if (!string.IsNullOrEmpty(_cachedPrivacyPolicyText))
            {
                SetPrivacyPolicyContent(_cachedPrivacyPolicyText);
                yield break;
            }

            string lang = SplashLocalization.GetCurrentLanguage();
            var loadingText = SplashLocalization.GetText(SplashLocalization.PrivacyLoading, lang);
            // This loading message appears only on the first open; later opens are served from the
            // cache.
            SetPrivacyPolicyContent($"<color=#7b9ab9>// CONNECTING TO modsite.example/privacy-policy...</color>\n<color=#64f0fc><b>{loadingText}</b></color>");

            string url = "https://raw.githubusercontent.com/example-dev/example-dev.github.io/main/privacy-policy.md";
            bool success = false;
            string downloaded = string.Empty;

            // _privacyRequest points at the live request, so ShowPrivacyOverlay and OnDestroy can
            // dispose it if this coroutine is stopped mid-download.
            using (UnityWebRequest req = _privacyRequest = UnityWebRequest.Get(url))
            {
                req.timeout = 5; // Fast 5s timeout
                yield return req.SendWebRequest();

                // Only a Success result with a non-empty body counts. Connection errors, HTTP
                // errors and timeouts all leave success false.
                if (req.result == UnityWebRequest.Result.Success && req.downloadHandler != null && !string.IsNullOrEmpty(req.downloadHandler.text))
                {
                    downloaded = req.downloadHandler.text;
                    success = true;
                }
            }

            if (success && !string.IsNullOrEmpty(downloaded))
            {
                string parsed = ParseMarkdownToTMP(downloaded);
                _cachedPrivacyPolicyText = parsed;
                SetPrivacyPolicyContent(parsed);
            }
            else
            {
                // Fallback to embedded privacy policy Markdown
                string fallbackParsed = ParseMarkdownToTMP(EmbeddedPrivacyPolicyMarkdown);
                _cachedPrivacyPolicyText = fallbackParsed;
                SetPrivacyPolicyContent(fallbackParsed);
            }
        }

        /// <summary>
        /// Shared by the cache path, the loading message and the final result, so every call leaves
        /// the view laid out and scrolled to the top.
        /// </summary>
        private void SetPrivacyPolicyContent(string text)
        {
            if (_privacyText != null)
            {
                _privacyText.text = text;
                try { _privacyText.ForceMeshUpdate(); } catch { }
            }
            // 1. Rebuild content height so scrollbar resizes on first open
            if (_privacyContentRT != null)
            {
                try { LayoutRebuilder.ForceRebuildLayoutImmediate(_privacyContentRT); } catch { }
            }
            // 2. Force canvas update so handle resizes NOW
            try { Canvas.ForceUpdateCanvases(); } catch { }
            // 3. Scroll to top after layout is settled
            if (_privacyScrollRect != null)
            {
                _privacyScrollRect.verticalNormalizedPosition = 1f;
            }
        }

        /// <summary>
        /// Converts a small Markdown subset, line by line, into TextMeshPro rich text: rules, four
        /// heading levels, bullets, blank lines and paragraphs with inline styles. Each line is
        /// trimmed first, so indentation is lost and nested bullets flatten to one level. Other
        /// syntax, such as numbered lists or tables, passes through as paragraph text with only the
        /// inline styles applied.
        /// </summary>
        public static string ParseMarkdownToTMP(string markdown)
        {
            if (string.IsNullOrEmpty(markdown)) return string.Empty;

            string content = markdown;

            // 1) Strip YAML frontmatter
            if (content.StartsWith("---"))
            {
                // Frontmatter is removed only when the text starts with "---", and the search for
                // the closing marker begins at index 3. Example: "---\ntitle: x\n---\n# Head"
                // leaves "# Head". Without a closing marker the text is kept as is.
                int end = content.IndexOf("---", 3);
                if (end != -1)
                {
                    content = content.Substring(end + 3).TrimStart('\r', '\n');
                }
            }

            // Splitting on all three line-ending styles makes the parse the same whatever the
            // source's line endings.
            string[] lines = content.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            StringBuilder sb = new StringBuilder();

            foreach (var rawLine in lines)
            {
                string line = rawLine.Trim();

                // Horizontal Rule: --- or *** or ___
                if (line == "---" || line == "***" || line == "___")
                {
                    // A rule becomes a fixed line of box-drawing characters in the separator
                    // colour.
                    sb.AppendLine("<color=#1e3247>────────────────────────────────────────────────────────────</color>");
                    continue;
                }

                // Headings (####, ###, ##, #)
                if (line.StartsWith("#### "))
                {
                    // Each heading level gets its own size and colour, and levels 2 to 4 start
                    // with an extra newline for space above. Heading text skips the inline
                    // formatter, so ** inside a heading stays literal.
                    string heading = line.Substring(5).Trim();
                    sb.AppendLine($"\n<size=11><color=#fbbf24><b>{heading}</b></color></size>");
                    continue;
                }
                if (line.StartsWith("### "))
                {
                    string heading = line.Substring(4).Trim();
                    sb.AppendLine($"\n<size=11.5><color=#00f59b><b>{heading}</b></color></size>");
                    continue;
                }
                if (line.StartsWith("## "))
                {
                    string heading = line.Substring(3).Trim();
                    sb.AppendLine($"\n<size=12.5><color=#a5f3fc><b>{heading}</b></color></size>");
                    continue;
                }
                if (line.StartsWith("# "))
                {
                    string heading = line.Substring(2).Trim();
                    sb.AppendLine($"<size=14><color=#64f0fc><b>{heading}</b></color></size>");
                    continue;
                }

                // Bullet Points: "* " or "- "
                if (line.StartsWith("* ") || line.StartsWith("- "))
                {
                    // A bullet drops its two-character marker and gains a coloured square and a
                    // two-space indent. Only a marker followed by a space counts, so a line
                    // starting with "**bold**" is a paragraph, not a bullet.
                    string bulletText = line.Substring(2);
                    bulletText = FormatInlineMarkdown(bulletText);
                    sb.AppendLine($"  <color=#64f0fc>▪</color> {bulletText}");
                    continue;
                }

                // Empty lines
                if (string.IsNullOrWhiteSpace(line))
                {
                    // A blank line stays an empty line, which keeps the paragraph breaks.
                    sb.AppendLine();
                    continue;
                }

                // Normal paragraphs: format inline bold, italic, and code
                sb.AppendLine(FormatInlineMarkdown(line));
            }

            // The final Trim removes the newline a leading heading would add at the very start, as
            // well as the trailing line ending.
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Applies the inline rules as sequential regex replacements, and the order matters. For
        /// ***x***, the triple rule must run first. If the double rule ran first it would match
        /// "**", then "*x", then "**", giving &lt;b&gt;*x&lt;/b&gt;* instead of
        /// &lt;b&gt;&lt;i&gt;x&lt;/i&gt;&lt;/b&gt;. The matches are lazy, so "**a** and **b**"
        /// becomes two bold spans, not one.
        /// </summary>
        private static string FormatInlineMarkdown(string input)
        {
            if (string.IsNullOrEmpty(input)) return string.Empty;

            // 1) Triple asterisk: ***text*** -> <b><i>text</i></b>
            input = System.Text.RegularExpressions.Regex.Replace(input, @"\*\*\*(.+?)\*\*\*", "<b><i>$1</i></b>");

            // 2) Double asterisk / underscore: **text** or __text__ -> <b>text</b>
            input = System.Text.RegularExpressions.Regex.Replace(input, @"\*\*(.+?)\*\*", "<b>$1</b>");
            // Double underscores become bold, but single-underscore italics are not handled, so
            // words like snake_case stay untouched.
            input = System.Text.RegularExpressions.Regex.Replace(input, @"__(.+?)__", "<b>$1</b>");

            // 3) Single asterisk: *text* -> <i>text</i>
            input = System.Text.RegularExpressions.Regex.Replace(input, @"(?<!\*)\*(?!\*)(.+?)(?<!\*)\*(?!\*)", "<i>$1</i>");
            
            // 4) Backticks code snippet: `text` -> <color=#64f0fc>text</color>
            input = System.Text.RegularExpressions.Regex.Replace(input, @"`(.+?)`", "<color=#64f0fc>$1</color>");

            // 5) Links: [text](url) -> <color=#64f0fc><u>text</u></color> (url)
            input = System.Text.RegularExpressions.Regex.Replace(input, @"\[(.+?)\]\((.+?)\)", "<color=#64f0fc><u>$1</u></color> <color=#7b9ab9>($2)</color>");

            // The single-asterisk rule's lookarounds reject asterisks next to other asterisks, so
            // a leftover unmatched ** is not turned into italics. Links run last; the output
            // contains no link tag, so the URL is shown as grey text after the underlined label
            // rather than made clickable.
            return input;
        }

        private void Update()
        {
            // Does nothing unless the modal is active and interactive: before the first FadeIn,
            // during a fade-in and during a fade-out.
            if (!gameObject.activeInHierarchy || _canvasGroup == null || !_canvasGroup.interactable) return;

            // Escape backs out one level: it closes the privacy overlay if open, otherwise the
            // whole modal. Returning afterwards stops gamepad navigation from also acting in the
            // same frame.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (_isPrivacyOverlayVisible)
                {
                    HidePrivacyOverlay();
                }
                else
                {
                    ModSplashManager.CloseModal();
                }
                return;
            }

            _gamepadController?.UpdateNavigation();
        }

        private void OnDestroy()
        {
            // Releases input blocking in case the object is destroyed while open, lets the gamepad
            // controller clean up, and disposes any pending privacy request.
            try { GUIManager.BlockInput(false); } catch { }
            _gamepadController?.OnDestroy();
            _privacyRequest?.Dispose();
        }

        // =================================================================
        // UI HELPERS
        // =================================================================

        private TextMeshProUGUI CreateText(string name, Transform parent, string content, float fontSize, Color color, TextAlignmentOptions alignment, bool wrap = true)
        {
            // Creates a TextMeshProUGUI child set up for this modal: the shared font and its
            // material when available, rich text on, no raycasts, the chosen wrapping, and
            // overflow allowed past its rect.
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.SetActive(false); // Suspend Awake until properties are assigned
            go.transform.SetParent(parent, false);
            var text = go.AddComponent<TextMeshProUGUI>();
            // AddComponent returns null when another Graphic already occupies the object. The
            // object is then reactivated and no text is returned.
            if (text == null)
            {
                go.SetActive(true);
                return null;
            }

            try
            {
                TMP_FontAsset font = ModSplashManager.GetTMPFont();
                // The second test uses Unity's object truth check, which also rejects a font asset
                // that has been destroyed. Any exception while applying the font leaves
                // TextMeshPro's default font in place.
                if (font != null && font)
                {
                    text.font = font;
                    if (font.material != null && font.material)
                    {
                        text.fontSharedMaterial = font.material;
                    }
                }
            }
            catch { }

            text.text = content;
            text.fontSize = fontSize;
            text.color = color;
            text.alignment = alignment;
            text.richText = true;
            text.raycastTarget = false;
            // With wrapping off, single-line labels report their full natural width through
            // preferredWidth, which the button and toggle sizing rely on.
            text.textWrappingMode = wrap ? TextWrappingModes.Normal : TextWrappingModes.NoWrap;
            text.overflowMode = TextOverflowModes.Overflow;

            go.SetActive(true);
            return text;
        }

        // =================================================================
        // COMPONENT FACTORIES: CYBER BUTTONS & TOGGLES
        // =================================================================

        private Button CreateCyberOutlinedButton(string name, Transform parent, string label, float fontSize, Color textColor, Color borderColor, Color fillColor, System.Action onClick, Sprite iconSprite = null, Vector2? iconSize = null, string prefix = "", string suffix = "", float height = 30f, float horizontalPadding = 24f)
        {
            // Builds a bordered button. The root Image carries the border colour, a 1 px inset
            // Fill image carries the fill colour, and CyberButton swaps both on hover and press
            // and raises onClick. In icon mode, prefix and suffix are ignored and the content is
            // always "[", the icon, then the label plus " ]". The width is computed afterwards by
            // UpdateButtonSize.
            GameObject btnGo = new GameObject(name, typeof(RectTransform), typeof(Image), typeof(Button), typeof(CyberButton), typeof(LayoutElement));
            btnGo.transform.SetParent(parent, false);

            // Background Border Image
            Image borderImg = btnGo.GetComponent<Image>();
            borderImg.color = borderColor;
            borderImg.raycastTarget = true;

            // Inner Fill Image
            GameObject fillGo = new GameObject("Fill", typeof(RectTransform), typeof(Image));
            fillGo.transform.SetParent(btnGo.transform, false);
            RectTransform fillRT = fillGo.GetComponent<RectTransform>();
            fillRT.anchorMin = Vector2.zero;
            fillRT.anchorMax = Vector2.one;
            fillRT.offsetMin = new Vector2(1f, 1f);
            fillRT.offsetMax = new Vector2(-1f, -1f);
            Image fillImg = fillGo.GetComponent<Image>();
            fillImg.color = fillColor;
            fillImg.raycastTarget = false;

            // Assign Cyber-Button matching parameters
            CyberButton cyberBtn = btnGo.GetComponent<CyberButton>();
            cyberBtn.BorderImage = borderImg;
            cyberBtn.FillImage = fillImg;
            cyberBtn.NormalBorder = borderColor;
            cyberBtn.NormalFill = fillColor;
            // Hover and press reuse the border colour at full opacity with two fixed dark fills,
            // so a semi-transparent border brightens on focus.
            cyberBtn.HoverBorder = new Color(borderColor.r, borderColor.g, borderColor.b, 1f);
            cyberBtn.HoverFill = new Color(0.08f, 0.12f, 0.16f, 1f);
            cyberBtn.PressedBorder = new Color(borderColor.r, borderColor.g, borderColor.b, 1f);
            cyberBtn.PressedFill = new Color(0.14f, 0.20f, 0.26f, 1f);
            cyberBtn.OnClick = onClick;

            // Disable standard Unity color transitions so our manual CyberButton takes complete authority
            Button unityBtn = btnGo.GetComponent<Button>();
            // Unity's own colour transition and navigation are switched off, so only CyberButton
            // changes colours and selection moves only where other code directs it.
            unityBtn.targetGraphic = borderImg;
            unityBtn.transition = Selectable.Transition.None;

            // Disable built-in Unity navigation
            Navigation nav = unityBtn.navigation;
            nav.mode = Navigation.Mode.None;
            unityBtn.navigation = nav;

            // Active Text (Left Bracket + Icon + Label + Right Bracket)
            if (iconSprite != null)
            {
                // Active Content Container
                GameObject contentRow = new GameObject("ContentRow", typeof(RectTransform), typeof(HorizontalLayoutGroup));
                // The child names Fill, ContentRow, BracketLeft, Icon and Label are looked up by
                // path in UpdateButtonSize and SetButtonLabel. Renaming any of them breaks
                // relabelling and sizing.
                contentRow.transform.SetParent(fillGo.transform, false);
                RectTransform rowRt = contentRow.GetComponent<RectTransform>();
                rowRt.anchorMin = Vector2.zero;
                rowRt.anchorMax = Vector2.one;
                rowRt.offsetMin = Vector2.zero;
                rowRt.offsetMax = Vector2.zero;

                HorizontalLayoutGroup hlg = contentRow.GetComponent<HorizontalLayoutGroup>();
                hlg.childAlignment = TextAnchor.MiddleCenter;
                hlg.childForceExpandWidth = false;
                hlg.childForceExpandHeight = false;
                hlg.childControlWidth = true;
                hlg.childControlHeight = true;
                hlg.spacing = 5f;

                // Left bracket text
                var leftBracket = CreateText("BracketLeft", contentRow.transform, "[", fontSize, textColor, TextAlignmentOptions.Center, false);
                LayoutElement leftLayout = leftBracket.gameObject.AddComponent<LayoutElement>();
                // Measure exact bracket width so no left-padding is left behind
                float bracketW = fontSize * 0.6f;
                // The bracket width falls back to 0.6 × font size if measuring throws, and it
                // never goes below 0.4 × font size: at 12 pt the floor is 4.8 px.
                try
                {
                    leftBracket.ForceMeshUpdate();
                    bracketW = Mathf.Max(leftBracket.preferredWidth, fontSize * 0.4f);
                }
                catch { }
                leftLayout.preferredWidth = bracketW;

                // Left icon image
                Vector2 isize = iconSize ?? new Vector2(16f, 12f);
                // The icon defaults to 16 × 12 px. Its LayoutElement, not its rect, decides how
                // much space the row gives it.
                GameObject iconGo = new GameObject("Icon", typeof(RectTransform), typeof(Image), typeof(LayoutElement));
                iconGo.transform.SetParent(contentRow.transform, false);
                Image iconImg = iconGo.GetComponent<Image>();
                iconImg.sprite = iconSprite;
                iconImg.color = textColor;
                iconImg.preserveAspect = true;
                iconImg.raycastTarget = false;

                RectTransform iconRT = iconGo.GetComponent<RectTransform>();
                iconRT.sizeDelta = isize;

                LayoutElement iconLayout = iconGo.GetComponent<LayoutElement>();
                iconLayout.preferredWidth = isize.x;
                iconLayout.preferredHeight = isize.y;

                // Right label text + right bracket
                var labelText = CreateText("Label", contentRow.transform, label + " ]", fontSize, textColor, TextAlignmentOptions.MidlineLeft, false);
                LayoutElement labelLayout = labelText.gameObject.AddComponent<LayoutElement>();
                // Measure exact combined text width so the bracket does NOT get clipped!
                float textW = ((label?.Length ?? 0) + 2) * fontSize * 0.6f;
                // The +2 covers the appended " ]". For a 7-letter label at 12 pt, the fallback is
                // (7 + 2) × 12 × 0.6 = 64.8 px, and the floor after a successful measure is (7 +
                // 2) × 12 × 0.4 = 43.2 px.
                try
                {
                    labelText.ForceMeshUpdate();
                    textW = Mathf.Max(labelText.preferredWidth, ((label?.Length ?? 0) + 2) * fontSize * 0.4f);
                }
                catch { }
                labelLayout.preferredWidth = textW;
            }
            else
            {
                // Standard text-only content with brackets
                string activeText = prefix + label + suffix;
                // Text-only labels stretch over the whole fill rect and stay centred; the button
                // width is set from their measured width afterwards.
                var textComp = CreateText("Label", fillGo.transform, activeText, fontSize, textColor, TextAlignmentOptions.Center, false);
                
                // Disable auto-sizing to prevent text compression
                textComp.enableAutoSizing = false;
                
                // Fill parent rect transform
                RectTransform textRT = textComp.rectTransform;
                textRT.anchorMin = Vector2.zero;
                textRT.anchorMax = Vector2.one;
                textRT.offsetMin = Vector2.zero;
                textRT.offsetMax = Vector2.zero;
            }

            // Compute full calculated button width and set layout
            UpdateButtonSize(unityBtn, horizontalPadding, height);

            return unityBtn;
        }

        /// <summary>
        /// Recomputes a button's width from its current label text. The width goes both to
        /// sizeDelta and to the LayoutElement, so the button keeps the same size under a layout
        /// group and when placed by anchors. Icon buttons are found through the Fill/ContentRow
        /// path; every other button is sized from a single Label. The height is taken as given.
        /// </summary>
        private void UpdateButtonSize(Button btn, float horizontalPadding = 24f, float height = 30f)
        {
            if (btn == null) return;
            RectTransform btnRT = btn.GetComponent<RectTransform>();
            if (btnRT == null) return;

            Transform contentRowTrans = btn.transform.Find("Fill/ContentRow");
            if (contentRowTrans != null)
            {
                Transform leftBracketTrans = contentRowTrans.Find("BracketLeft");
                TextMeshProUGUI leftBracketText = leftBracketTrans != null ? leftBracketTrans.GetComponent<TextMeshProUGUI>() : null;

                Transform iconTrans = contentRowTrans.Find("Icon");
                LayoutElement iconLayout = iconTrans != null ? iconTrans.GetComponent<LayoutElement>() : null;

                Transform labelTrans = contentRowTrans.Find("Label");
                TextMeshProUGUI labelText = labelTrans != null ? labelTrans.GetComponent<TextMeshProUGUI>() : null;

                HorizontalLayoutGroup hlg = contentRowTrans.GetComponent<HorizontalLayoutGroup>();
                // Spacing is read from the row's layout group so the sum below matches what the
                // layout actually places; 5 px is used when the group is missing.
                float spacingVal = hlg != null ? hlg.spacing : 5f;

                try
                {
                    if (leftBracketText != null) leftBracketText.ForceMeshUpdate();
                }
                catch { }
                try
                {
                    if (labelText != null) labelText.ForceMeshUpdate();
                }
                catch { }

                // These defaults apply only when the bracket or label child is missing.
                float leftBracketW = 8f;
                if (leftBracketText != null)
                {
                    try { leftBracketW = Mathf.Max(leftBracketText.preferredWidth, leftBracketText.fontSize * 0.4f); }
                    catch { leftBracketW = leftBracketText.fontSize * 0.6f; }
                    LayoutElement ble = leftBracketText.GetComponent<LayoutElement>();
                    if (ble != null) ble.preferredWidth = leftBracketW;
                }

                float iconW = iconLayout != null ? iconLayout.preferredWidth : 0f;

                float labelW = 40f;
                if (labelText != null)
                {
                    try { labelW = Mathf.Max(labelText.preferredWidth, (labelText.text?.Length ?? 0) * labelText.fontSize * 0.4f); }
                    catch { labelW = (labelText.text?.Length ?? 0) * labelText.fontSize * 0.6f; }
                    LayoutElement le = labelText.GetComponent<LayoutElement>();
                    if (le != null) le.preferredWidth = labelW;
                }

                // The width adds the bracket, icon and label, the two layout gaps between those
                // three children, and the horizontal padding, with a 40 px floor. Example: 7 + 5 +
                // 12 + 5 + 60 + 24 = 113 px.
                float totalW = leftBracketW + spacingVal + iconW + spacingVal + labelW + horizontalPadding;
                totalW = Mathf.Max(totalW, 40f);

                btnRT.sizeDelta = new Vector2(totalW, height);

                LayoutElement btnLayout = btn.GetComponent<LayoutElement>();
                if (btnLayout == null)
                {
                    btnLayout = btn.gameObject.AddComponent<LayoutElement>();
                }
                btnLayout.minWidth = totalW;
                btnLayout.preferredWidth = totalW;
                btnLayout.minHeight = height;
                btnLayout.preferredHeight = height;
                btnLayout.flexibleWidth = 0f;
                btnLayout.flexibleHeight = 0f;
                return;
            }

            // Standard text-only calculation
            Transform fillLabelTrans = btn.transform.Find("Fill/Label");
            if (fillLabelTrans == null)
            {
                fillLabelTrans = btn.transform.Find("Label");
            }

            TextMeshProUGUI txt = fillLabelTrans != null ? fillLabelTrans.GetComponent<TextMeshProUGUI>() : null;
            if (txt != null)
            {
                try
                {
                    txt.ForceMeshUpdate();
                }
                catch { }

                // Text-only width is the measured width or 0.4 × font size per character,
                // whichever is larger, plus padding, with a 40 px floor. "[ OK / PROCEED >_ ]" has
                // 19 characters, so at 13 pt the per-character floor is 98.8 px. With 24 px
                // padding that makes the button at least 122.8 px wide.
                float innerW = 40f;
                try { innerW = Mathf.Max(txt.preferredWidth, (txt.text?.Length ?? 0) * txt.fontSize * 0.4f); }
                catch { innerW = (txt.text?.Length ?? 0) * txt.fontSize * 0.6f; }

                float wTarget = Mathf.Max(innerW + horizontalPadding, 40f);
                btnRT.sizeDelta = new Vector2(wTarget, height);

                LayoutElement btnLayout = btn.GetComponent<LayoutElement>();
                if (btnLayout == null)
                {
                    btnLayout = btn.gameObject.AddComponent<LayoutElement>();
                }
                btnLayout.minWidth = wTarget;
                btnLayout.preferredWidth = wTarget;
                btnLayout.minHeight = height;
                btnLayout.preferredHeight = height;
                btnLayout.flexibleWidth = 0f;
                btnLayout.flexibleHeight = 0f;
            }
        }

        /// <summary>
        /// Rewrites a button's text and resizes the button. The label is searched under four paths
        /// to cover both icon and text-only buttons. hasIcon must match how the button was built:
        /// true writes the label plus " ]" to fit the icon layout, false writes prefix, label and
        /// suffix.
        /// </summary>
        private void SetButtonLabel(Button btn, string label, string prefix = "", string suffix = "", bool hasIcon = false, float height = 30f, float horizontalPadding = 24f)
        {
            if (btn == null) return;
            Transform txtTrans = btn.transform.Find("Fill/ContentRow/Label");
            if (txtTrans == null)
            {
                txtTrans = btn.transform.Find("Fill/Label");
            }
            if (txtTrans == null)
            {
                txtTrans = btn.transform.Find("ContentRow/Label");
            }
            if (txtTrans == null)
            {
                txtTrans = btn.transform.Find("Label");
            }

            TextMeshProUGUI txt = txtTrans != null ? txtTrans.GetComponent<TextMeshProUGUI>() : null;
            if (txt != null)
            {
                txt.text = hasIcon ? (label + " ]") : (prefix + label + suffix);
                try
                {
                    txt.ForceMeshUpdate();
                }
                catch { }

                // Only icon-mode labels carry their own LayoutElement. Text-only labels skip this
                // step and are measured inside UpdateButtonSize.
                LayoutElement le = txt.GetComponent<LayoutElement>();
                if (le != null)
                {
                    float w = 40f;
                    try { w = Mathf.Max(txt.preferredWidth, (txt.text?.Length ?? 0) * txt.fontSize * 0.4f); }
                    catch { w = (txt.text?.Length ?? 0) * txt.fontSize * 0.6f; }
                    le.preferredWidth = w;
                }
            }

            UpdateButtonSize(btn, horizontalPadding, height);
        }

        /// <summary>
        /// Builds a custom checkbox: an 18 px bordered box with a check-mark text as the toggle
        /// graphic, and a label 26 px to the right, all on a transparent clickable root. Returns
        /// the pieces so callers can attach listeners and tooltips and keep the label and checkmark
        /// for later updates.
        /// </summary>
        private (Toggle Toggle, TextMeshProUGUI Label, GameObject CheckboxGo, LayoutElement Layout, TextMeshProUGUI Checkmark) CreateCheckboxToggle(string name, Transform parent, string labelText, float fontSize = 12f, bool defaultOn = true)
        {
            GameObject toggleGo = new GameObject(name, typeof(RectTransform), typeof(SplashToggle), typeof(LayoutElement), typeof(Image));
            toggleGo.transform.SetParent(parent, false);

            SplashToggle toggle = toggleGo.GetComponent<SplashToggle>();
            // isOn is set before any listener exists, so applying the default triggers nothing.
            toggle.isOn = defaultOn;

            Navigation nav = toggle.navigation;
            nav.mode = Navigation.Mode.None; // Disable built-in Unity navigation
            toggle.navigation = nav;

            // Custom Toggle Root Match: transparent background container
            Image bgImg = toggleGo.GetComponent<Image>();
            bgImg.color = Color.clear;
            bgImg.raycastTarget = true;

            // Cyber checkbox holder with void fill (exact 18x18 square box to prevent inactive label layout jumps)
            GameObject checkBg = new GameObject("CheckBg", typeof(RectTransform), typeof(Image));
            checkBg.transform.SetParent(toggleGo.transform, false);
            RectTransform bgRT = checkBg.GetComponent<RectTransform>();
            bgRT.anchorMin = new Vector2(0f, 0.5f);
            bgRT.anchorMax = new Vector2(0f, 0.5f);
            bgRT.pivot = new Vector2(0f, 0.5f);
            bgRT.anchoredPosition = new Vector2(0f, 0f);
            bgRT.sizeDelta = new Vector2(18f, 18f);
            Image checkBgImg = checkBg.GetComponent<Image>();
            checkBgImg.color = ModSplashManager.ColorIceBlue; // Circuit cyan default

            // Inner fill void interior box matching pure cyber CyberButton theme
            GameObject checkFill = new GameObject("CheckFill", typeof(RectTransform), typeof(Image));
            checkFill.transform.SetParent(checkBg.transform, false);
            RectTransform fillRT = checkFill.GetComponent<RectTransform>();
            fillRT.anchorMin = Vector2.zero;
            fillRT.anchorMax = Vector2.one;
            fillRT.offsetMin = new Vector2(1f, 1f);
            fillRT.offsetMax = new Vector2(-1f, -1f);
            Image checkFillImg = checkFill.GetComponent<Image>();
            checkFillImg.color = ModSplashManager.ColorVoidBlack;
            checkFillImg.raycastTarget = false;

            // Check Mark drawn inside the interior void fill
            var checkTxt = CreateText("Checkmark", checkBg.transform, "✓", 13f, ModSplashManager.ColorGlacialMint, TextAlignmentOptions.Center, true);
            RectTransform markRT = checkTxt.rectTransform;
            markRT.anchorMin = Vector2.zero;
            markRT.anchorMax = Vector2.one;
            markRT.sizeDelta = Vector2.zero;
            // The checkmark's active state starts at the default. The change handlers then keep it
            // in step, alongside the Toggle's own fading of its graphic.
            checkTxt.gameObject.SetActive(defaultOn);

            // Map properties
            toggle.targetGraphic = checkBgImg;
            toggle.graphic = checkTxt;

            // Checkbox label text
            var labelTxt = CreateText("Label", toggleGo.transform, labelText, fontSize, ModSplashManager.ColorTextMuted, TextAlignmentOptions.MidlineLeft, false);
            // The label is a child of the toggle object, so letting it take raycasts means a click
            // on the text also hits the toggle.
            labelTxt.raycastTarget = true; // Check mark/checkbox is fully clickable
            RectTransform lblRT = labelTxt.rectTransform;
            lblRT.anchorMin = new Vector2(0f, 0f);
            lblRT.anchorMax = new Vector2(1f, 1f);
            lblRT.offsetMin = new Vector2(26f, 0f);
            lblRT.offsetMax = Vector2.zero;

            // Compute local width (checkbox box 18 + gap 8 + exact label width)
            try
            {
                labelTxt.ForceMeshUpdate();
            }
            catch { }
            float labelW = 40f;
            try { labelW = Mathf.Max(labelTxt.preferredWidth, (labelText?.Length ?? 0) * fontSize * 0.4f); }
            catch { labelW = (labelText?.Length ?? 0) * fontSize * 0.6f; }

            // PopulateUnified reapplies this same width formula on relabel: 26 px box plus gap,
            // the label width, and a 6 px buffer, with the height fixed at 26 px. "Send Error
            // Reports" has 18 characters; at 11.5 pt its floor is 82.8 px, so that toggle is at
            // least 114.8 px wide.
            float totalW = 26f + labelW + 6f; // 6px right buffer padding
            LayoutElement le = toggleGo.GetComponent<LayoutElement>();
            le.minWidth = totalW;
            le.preferredWidth = totalW;
            le.minHeight = 26f;
            le.preferredHeight = 26f;
            le.flexibleWidth = 0f;
            le.flexibleHeight = 0f;

            return (toggle, labelTxt, toggleGo, le, checkTxt);
        }
    }
}
