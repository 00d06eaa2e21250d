/*
 * The host's part: BepInEx loads the plug-in, then the game starts (an EventSystem, a TMP font, FejdStartup with
 * its main menu) and runs frames. Commands come from standard input, one a line; a tenth of a second of frames
 * runs after each, and the run ends at the end of the input. Config and PlayerPrefs files go to the current folder.
 */
using System;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Belriro.Common.Managers.Splash;

namespace ExampleMod
{
    internal static class Program
    {
        /// <summary>
        /// One frame stands for a thirtieth of a second, so "wait 0.5" runs ceil(0.5 / 0.0333…) =
        /// 15 frames, and each frame also sleeps about that long.
        /// </summary>
        private const float FrameTime = 1f / 30f;

        private static void Main()
        {
            var bepInEx = new GameObject("BepInEx_Manager");
            // The plug-in is kept because the fail command calls it.
            var plugin = bepInEx.AddComponent<ExamplePlugin>();

            new GameObject("EventSystem", typeof(EventSystem));
            new TMP_FontAsset { name = "Valheim-AveriaSerifLibre", material = new Material() };
            // The button, gamepad and lang commands act on these same ZInput and Localization
            // instances.
            ZInput.instance = new ZInput();
            Localization.instance = new Localization();
            var startup = new GameObject("FejdStartup");
            var mainMenu = new GameObject("MainMenu");
            // Passing false keeps the menu's local position rather than its world position when it
            // is reparented.
            mainMenu.transform.SetParent(startup.transform, false);
            startup.AddComponent<FejdStartup>().m_mainMenu = mainMenu;
            RunFrames(1);

            string? line;
            while ((line = System.Console.ReadLine()) != null)
            {
                // Splitting into at most two parts keeps everything after the first space as the
                // argument: "fail bad thing" gives "fail" and "bad thing". A blank line gives an
                // empty command, which is skipped below.
                string[] parts = line.Trim().Split(' ', 2);
                string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                System.Console.WriteLine($"> {line.Trim()}");
                switch (parts[0])
                {
                    // The continue skips the three frames that other commands get, so a wait runs
                    // exactly the frames it asks for.
                    case "wait": RunFrames((int)Math.Ceiling(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / FrameTime)); continue;
                    case "key": Input.PressKey(Enum.Parse<KeyCode>(arg, true)); break;
                    case "button": ZInput.PressButton(arg); break;
                    // Any argument other than exactly "on" turns the gamepad off.
                    case "gamepad": ZInput.GamepadActive = arg == "on"; break;
                    case "lang": Localization.instance.SelectedLanguage = arg; break;
                    case "click": Click(arg); break;
                    case "spawn": Spawn(); break;
                    case "fail": plugin.Fail(arg); break;
                    case "screen": Screen(); continue;
                    // Only a "#" standing as its own first word counts as a comment: "# note" is
                    // skipped, but "#note" is reported as an unknown command.
                    case "": case "#": continue;
                    default: System.Console.WriteLine($"unknown command: {parts[0]}"); continue;
                }
                // Three frames, a tenth of a second, let the command's effects show before the
                // next line is read.
                RunFrames(3);
            }
            // Lets the last requests finish.
            RunFrames(30);
        }

        // Frames run at about the pace they stand for, so that web requests can finish meanwhile.
        private static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame(FrameTime);
                // The cast truncates 33.33 ms to 33 ms of sleep per frame.
                Thread.Sleep((int)(FrameTime * 1000));
            }
        }

        /// <summary>
        /// Matches the end of each object's full path, so "A/B" finds "Root/A/B". The added slashes
        /// stop "B" from matching "XB", and outer slashes in the argument are dropped. The first
        /// active match gets only a left pointer-click, with no press or release.
        /// </summary>
        private static void Click(string path)
        {
            GameObject? target = Resources.FindObjectsOfTypeAll<GameObject>()
                .FirstOrDefault(go => go.activeInHierarchy && ("/" + PathOf(go.transform)).EndsWith("/" + path.Trim('/')));
            if (target == null)
            {
                System.Console.WriteLine($"nothing active at {path}");
                return;
            }
            ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left }, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>
        /// Each spawn replaces the ZNet and ZNetScene instances and makes a new Player the local
        /// player before OnSpawned is called.
        /// </summary>
        private static void Spawn()
        {
            ZNet.instance = new ZNet();
            ZNetScene.instance = new ZNetScene();
            var player = new GameObject("Player").AddComponent<Player>();
            Player.m_localPlayer = player;
            player.OnSpawned(false);
        }

        private static void Screen()
        {
            // Only the first visible splash modal is printed.
            var modal = Resources.FindObjectsOfTypeAll<SplashModalComponent>().FirstOrDefault(m => m.IsVisible);
            if (modal == null)
            {
                System.Console.WriteLine("(no splash on screen)");
                return;
            }
            Print(modal.transform, 0);
            GameObject selected = EventSystem.current.currentSelectedGameObject;
            System.Console.WriteLine($"selected: {(selected != null ? PathOf(selected.transform) : "none")}");
            var rt = FindNamed(modal.transform, "FocusReticle") as RectTransform;
            // A reticle that is missing, or inactive in the hierarchy, is reported as hidden.
            if (rt != null && !rt.gameObject.activeInHierarchy) rt = null;
            System.Console.WriteLine(rt != null ? $"focus reticle: at {rt.anchoredPosition}, size {rt.sizeDelta}" : "focus reticle: hidden");
        }

        private static void Print(Transform transform, int depth)
        {
            // An inactive object is skipped along with all of its children.
            if (!transform.gameObject.activeInHierarchy) return;
            string line = new string(' ', depth * 2) + transform.name;
            var text = transform.GetComponent<TMP_Text>();
            // GetParsedText gives the text with its rich-text tags removed.
            if (text != null && !string.IsNullOrEmpty(text.text)) line += $" \"{Shorten(text.GetParsedText())}\"";
            var toggle = transform.GetComponent<Toggle>();
            if (toggle != null) line += toggle.isOn ? " [x]" : " [ ]";
            System.Console.WriteLine(line);
            foreach (Transform child in transform) Print(child, depth + 1);
        }

        /// <summary>
        /// A depth-first search that checks the start transform itself, then returns the first
        /// match in pre-order.
        /// </summary>
        private static Transform? FindNamed(Transform transform, string name)
        {
            if (transform.name == name) return transform;
            foreach (Transform child in transform)
            {
                Transform? found = FindNamed(child, name);
                if (found != null) return found;
            }
            return null;
        }

        private static string Shorten(string text)
        {
            text = text.Replace("\n", " | ");
            // Newlines become " | " before the cut, so a 100-character result prints its first 90
            // characters followed by "...".
            return text.Length > 90 ? text.Substring(0, 90) + "..." : text;
        }

        /// <summary>
        /// Builds the name from the root down, for example "FejdStartup/MainMenu" for the menu
        /// built in Main.
        /// </summary>
        private static string PathOf(Transform transform) => transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
    }
}
