// The host: registers the scenes, runs the frame loop and carries out the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

namespace Player
{
    public static class Host
    {
        /// <summary>
        /// Delegates to EngineHost.Quit; the read loop in Program checks it before each line, so
        /// once it turns true no further command is read.
        /// </summary>
        public static bool Quit { get { return EngineHost.Quit; } }

        /// <summary>Resets the engine, registers every scene and loads the first one.</summary>
        public static void Start(string scene)
        {
            // EngineHost is reset before Scenes.Register, so registration starts from a cleared
            // engine; GameScene.Prefabs notices the cleared resources and rebuilds its prefabs on
            // the next read.
            EngineHost.Reset();
            Scenes.Register();
            // An unknown name prints one line and falls back to "game" instead of stopping, so a
            // mistyped argument still starts a playable scene.
            if (!Scenes.Names.Contains(scene))
            {
                Console.WriteLine("no scene " + scene);
                scene = "game";
            }
            EngineHost.LoadFirstScene(scene);
            // One frame runs right after loading, before Program reads the first typed command.
            EngineHost.Frame();
        }

        /// <summary>Carries out one typed command; says in one line what it cannot do.</summary>
        public static void Execute(string line)
        {
            // Splitting on both spaces and tabs with empty entries removed lets any run of blanks
            // separate words; a blank or whitespace-only line yields no parts and is ignored here.
            var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return;
            // An exception from any command is caught below and printed with the command's name,
            // so one failing line does not end the read loop in Program.
            try
            {
                switch (parts[0])
                {
                    case "scene":
                        // A missing argument and a name that Scenes.Register did not add both
                        // print "no scene" followed by the argument, or by nothing when it is
                        // absent.
                        if (parts.Length < 2 || !Scenes.Names.Contains(parts[1])) { Console.WriteLine("no scene " + Arg(parts, 1)); return; }
                        EngineHost.LoadFirstScene(parts[1]);
                        EngineHost.Frame();
                        break;
                    case "wait":
                        // NaN is the fallback so that a missing or unparsable value can be told
                        // apart from a real 0; "wait 0" still reaches EngineHost.Run with 0.
                        float seconds = Number(parts, 1, float.NaN);
                        if (float.IsNaN(seconds)) { Console.WriteLine("no seconds " + Arg(parts, 1)); return; }
                        EngineHost.Run(seconds);
                        break;
                    case "key":
                        KeyCode key;
                        // Key names are parsed case-insensitively against KeyCode, so "key space
                        // 0.5" and "key Space 0.5" both hold Space; the optional hold time
                        // defaults to 0.
                        if (parts.Length < 2 || !Enum.TryParse(parts[1], true, out key)) { Console.WriteLine("no key " + Arg(parts, 1)); return; }
                        Key(key, Number(parts, 2, 0f));
                        break;
                    case "click":
                        // The optional third word picks the n-th match and defaults to 1; the
                        // float is truncated, so "click Start 2.9" clicks the second active object
                        // named Start.
                        if (!Click(Arg(parts, 1), (int)Number(parts, 2, 1f))) Console.WriteLine("no object " + Arg(parts, 1));
                        break;
                    case "swipe":
                        if (!Swipe(Arg(parts, 1))) Console.WriteLine("no direction " + Arg(parts, 1));
                        break;
                    case "select":
                        // The option index defaults to 0 and is truncated the same way as click's
                        // count.
                        if (!Select(Arg(parts, 1), (int)Number(parts, 2, 0f))) Console.WriteLine("no dropdown " + Arg(parts, 1));
                        break;
                    case "answer":
                        // Every word after "answer" is joined back with single spaces, so runs of
                        // blanks or tabs in the typed answer collapse to one space.
                        NPBinding.UI.Answer(string.Join(" ", parts.Skip(1))); // says itself what it cannot do
                        EngineHost.Frame();
                        break;
                    case "show":
                        // Prints one "name: text" line per visible text, in the order Texts
                        // returns them.
                        foreach (var text in Texts()) Console.WriteLine(text.Key + ": " + text.Value);
                        break;
                    default:
                        Console.WriteLine("unknown command " + parts[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                // Only the exception's message is printed; the stack trace is dropped.
                Console.WriteLine(parts[0] + " failed: " + e.Message);
            }
        }

        /// <summary>
        /// A missing argument becomes an empty string, so error lines such as "no key " end with
        /// nothing instead of throwing.
        /// </summary>
        static string Arg(string[] parts, int i) { return parts.Length > i ? parts[i] : ""; }

        static float Number(string[] parts, int i, float fallback)
        {
            float value;
            // Invariant culture makes "0.5" parse the same under every system locale; a missing
            // word or text that is not a number gives the fallback.
            return parts.Length > i && float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        public static void Key(KeyCode key, float seconds)
        {
            // Key down and key up are sent in separate frames, so the game sees the key held for
            // at least one frame; with seconds above 0 it stays held through EngineHost.Run before
            // release.
            Input.SetKey(key, true);
            EngineHost.Frame();
            if (seconds > 0) EngineHost.Run(seconds);
            Input.SetKey(key, false);
            EngineHost.Frame();
        }

        /// <summary>The active objects with that name, in creation order.</summary>
        public static List<GameObject> Find(string name)
        {
            // Every Transform is listed and filtered by exact, case-sensitive name and by being
            // active in the hierarchy, so inactive objects with the same name are not counted.
            return UnityEngine.Object.FindObjectsOfType<Transform>()
                .Select(t => t.gameObject).Where(g => g.name == name && g.activeInHierarchy).ToList();
        }

        public static bool Click(string name, int n)
        {
            var found = Find(name);
            // n is 1-based; 0, negative values and values above the number of matches return false
            // before any input is sent.
            if (n < 1 || found.Count < n) return false;
            var target = found[n - 1];
            // A Button gets its onClick invoked directly; any other object gets pointer events
            // instead, plus mouse messages when it has a Collider.
            var button = target.GetComponent<Button>();
            if (button != null)
                button.onClick.Invoke();
            else
            {
                // The pointer position is the target's world position projected through the main
                // camera, or the screen origin when there is no main camera.
                var data = new PointerEventData(null) { position = Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(target.transform.position) : Vector2.zero };
                // A collider also gets the engine's mouse messages, the mouse at its screen point
                bool mouse = target.GetComponent<Collider>() != null;
                if (mouse) { Input.SetMousePosition(data.position); target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver); }
                // Pointer-down handlers run, then one frame, then pointer-up and click handlers,
                // so anything reacting to a held pointer sees it held across a frame.
                foreach (var h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                EngineHost.Frame();
                foreach (var h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
                foreach (var h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
                if (mouse) foreach (var m in new[] { "OnMouseUp", "OnMouseUpAsButton" }) target.SendMessage(m, SendMessageOptions.DontRequireReceiver);
            }
            // This final frame runs for both branches, so the click's effects are processed before
            // the command returns.
            EngineHost.Frame();
            return true;
        }

        public static bool Swipe(string direction)
        {
            // The swipe passes through the screen centre and is two thirds of the screen width
            // long in every direction; on a 900-pixel-wide screen a left swipe starts at centre x
            // + 300 and ends at centre x - 300.
            var center = new Vector2(Screen.width / 2f, Screen.height / 2f);
            var delta = direction == "left" ? Vector2.left : direction == "right" ? Vector2.right
                : direction == "up" ? Vector2.up : direction == "down" ? Vector2.down : Vector2.zero;
            // Any word other than the four directions, including an empty one, maps to zero and
            // returns false before the mouse moves.
            if (delta == Vector2.zero) return false;
            var from = center - delta * Screen.width / 3f;
            Input.SetMousePosition(from);
            Input.SetMouseButton(0, true);
            EngineHost.Frame();
            // Five steps of one fifth each, with a frame after every step, so the game sees the
            // pointer move while the button is held rather than one jump.
            for (int i = 1; i <= 5; i++)
            {
                Input.SetMousePosition(from + delta * Screen.width / 3f * 2f * i / 5f);
                EngineHost.Frame();
            }
            Input.SetMouseButton(0, false);
            EngineHost.Frame();
            return true;
        }

        public static bool Select(string name, int index)
        {
            // Only the first object with that name that carries a Dropdown is used; other objects
            // with the same name are skipped.
            var dropdown = Find(name).Select(g => g.GetComponent<Dropdown>()).FirstOrDefault(d => d != null);
            if (dropdown == null) return false;
            // The typed index is assigned to Dropdown.value and one frame follows so listeners of
            // the change run before the command returns.
            dropdown.value = index;
            EngineHost.Frame();
            return true;
        }

        /// <summary>Each active text: object name and text, what the screen shows.</summary>
        public static List<KeyValuePair<string, string>> Texts()
        {
            var texts = new List<KeyValuePair<string, string>>();
            // Three passes, legacy Text then TextMeshProUGUI then TextMeshPro, so the list is
            // grouped by kind; a disabled component or an inactive object is left out even when
            // its text is set.
            foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>())
                if (t.gameObject.activeInHierarchy && t.enabled) texts.Add(new KeyValuePair<string, string>(t.name, t.text));
            foreach (var t in UnityEngine.Object.FindObjectsOfType<TMPro.TextMeshProUGUI>())
                if (t.gameObject.activeInHierarchy && t.enabled) texts.Add(new KeyValuePair<string, string>(t.name, t.text));
            foreach (var t in UnityEngine.Object.FindObjectsOfType<TMPro.TextMeshPro>())
                if (t.gameObject.activeInHierarchy && t.enabled) texts.Add(new KeyValuePair<string, string>(t.name, t.text));
            return texts;
        }

        /// <summary>The text shown on the active object with that name, or null.</summary>
        public static string Text(string name)
        {
            // With several texts of the same name the first in Texts' order wins; no match gives
            // null through FirstOrDefault.
            return Texts().Where(t => t.Key == name).Select(t => t.Value).FirstOrDefault();
        }
    }
}
