using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Pet;
using Pet.Animation;
using Pet.Data;
using Pet.UI;

namespace Example
{
    /// <summary>
    /// The host's side of the game: what Unity does with its scene files, frame loop and input.
    /// The command line (Program) and the tests both drive the game through it.
    /// </summary>
    public static class Game
    {
        static int errorsShown;

        /// <summary>Starts the engine afresh with the given data folder and loads LOGO.</summary>
        public static void Start(string dataPath)
        {
            UnityHost.Reset();
            errorsShown = 0;
            Scenes.Register();
            Prefabs.Register();
            UnityHost.SetPersistentDataPath(dataPath);
            UnityHost.LoadScene("LOGO");
        }

        /// <summary>Runs frames of UnityHost.FrameTime for the given game time; realTime keeps pace with the wall clock.</summary>
        public static void Wait(float seconds, bool realTime = false)
        {
            int frames = (int)Math.Round(seconds / UnityHost.FrameTime);
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= frames; i++)
            {
                UnityHost.Frame();
                if (!realTime) continue;
                int ahead = (int)(i * UnityHost.FrameTime * 1000f - clock.ElapsedMilliseconds);
                if (ahead > 0) Thread.Sleep(ahead);
            }
        }

        /// <summary>Clicks the topmost active, enabled Button of that name.</summary>
        public static bool Click(string name)
        {
            Button button = null;
            foreach (GameObject go in DrawOrder())
            {
                Button b = go.GetComponent<Button>();
                if (b != null && b.enabled && go.name == name && go.activeInHierarchy) button = b;
            }
            if (button == null) return false;
            button.onClick.Invoke();
            UnityHost.Frame();
            return true;
        }

        /// <summary>Presses and releases the pointer on the last-created active object of that name.</summary>
        public static bool Tap(string name)
        {
            GameObject go = FindLive(name);
            if (go == null) return false;
            UnityHost.MousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
            UnityHost.PressMouse();
            UnityHost.SendMouseDown(go);
            UnityHost.Frame();
            UnityHost.ReleaseMouse();
            UnityHost.SendMouseUp(go);
            UnityHost.Frame();
            return true;
        }

        /// <summary>
        /// Presses the n-th item of the open strip and pulls the pointer to screen point (x, y), then lets go.
        /// The game decides: mostly vertical picks the item up, mostly sideways scrolls the strip.
        /// </summary>
        public static bool Drag(int n, float x, float y)
        {
            ItemMenuController menu = FindComponent<ItemMenuController>();
            ItemUI item = StripItem(menu, n);
            if (item == null) return false;
            // Where the item is shown now: its place in the strip, moved by the strip's scroll.
            float scroll = menu.GetComponent<ScrollRect>().content.anchoredPosition.x;
            Vector2 p0 = new Vector2(125f + 170f * (n - 1) + scroll, 150f);
            UnityHost.MousePosition = p0;
            UnityHost.PressMouse();
            item.OnPointerDown(Pointer(p0));
            item.OnBeginDrag(Pointer(p0));
            item.OnDrag(Pointer(new Vector2(x, y)));
            UnityHost.MousePosition = new Vector2(x, y);
            UnityHost.Frame();
            UnityHost.Frame();
            UnityHost.ReleaseMouse();
            UnityHost.Frame();
            item.OnEndDrag(Pointer(new Vector2(x, y)));
            UnityHost.Frame();
            return true;
        }

        public static void Key(KeyCode key)
        {
            UnityHost.PressKey(key);
            UnityHost.Frame();
        }

        public static void Pause() { UnityHost.Pause(); }

        public static void Resume() { UnityHost.Resume(); }

        public static void Quit() { UnityHost.Quit(); }

        /// <summary>Runs one command line and says what came of it ("" when there is nothing to say).</summary>
        public static string Run(string line, bool realTime = false)
        {
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string arg = words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : "";
            string result = "";
            switch (words[0].ToLowerInvariant())
            {
                case "wait":
                    float seconds;
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "usage: wait SECONDS";
                    Wait(seconds, realTime);
                    break;
                case "click":
                    if (!Click(arg)) result = "no such button: " + arg;
                    break;
                case "tap":
                    if (!Tap(arg)) result = "no such object: " + arg;
                    break;
                case "drag":
                    int n;
                    float x, y;
                    if (words.Length != 4 || !int.TryParse(words[1], out n)
                        || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                        || !float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) return "usage: drag N X Y";
                    if (!Drag(n, x, y)) result = "no such item: " + n;
                    break;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(arg, true, out key)) return "no such key: " + arg;
                    Key(key);
                    break;
                case "pause": Pause(); break;
                case "resume": Resume(); break;
                case "quit": Quit(); break;
                case "look": result = Look(); break;
                default: return "unknown command: " + words[0];
            }
            return Join(result, NewErrors());
        }

        /// <summary>
        /// What the screen shows: the active objects under MainCanvas and MainScene with their texts,
        /// then every other active root that draws something (the monster aside), the GUI labels,
        /// the monster's stats (NowMonsterLife), the money and the monster itself.
        /// </summary>
        public static string Look()
        {
            var sb = new StringBuilder();
            var roots = new List<GameObject>();
            foreach (string tag in new[] { "MainCanvas", "MainScene" })
            {
                GameObject root = GameObject.FindWithTag(tag);
                if (root != null) roots.Add(root);
            }
            foreach (GameObject go in UnityHost.Objects)
            {
                if (go != null && go.transform.parent == null && !roots.Contains(go) && go.activeInHierarchy && Draws(go)
                    && (Monster.Instance == null || go != Monster.Instance.gameObject)) roots.Add(go);
            }
            foreach (GameObject root in roots) Tree(sb, root.transform, 0);
            if (UnityHost.GuiLabels.Count > 0) sb.AppendLine("gui: " + string.Join(" | ", UnityHost.GuiLabels));
            NowMonsterLife life = FindComponent<NowMonsterLife>();
            if (life != null)
                sb.AppendLine(string.Format("life: age {0}, maxLife {1}, energy {2}, loyalty {3}, maxEnergy {4}", life.age, life.maxLife, life.energy, life.loyalty, life.maxEnergy));
            if (PlayerDataDynamic.Instance != null) sb.AppendLine("money: " + PlayerDataDynamic.Instance.money);
            if (Monster.Instance != null)
            {
                Vector3 p = Monster.Instance.transform.position;
                object playing = typeof(AnimationManager).GetField("currentPlayAnimation", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(Monster.Instance.animationManager);
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "monster: ({0:0.00}, {1:0.00}) {2}", p.x, p.y, playing));
                var parts = new List<string>();
                foreach (Part part in Monster.Instance.GetComponentsInChildren<Part>()) parts.Add(part.name);
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  scale {0:0.00}, parts {1}", Monster.Instance.transform.localScale.x, string.Join(" ", parts)));
            }
            return sb.ToString().TrimEnd();
        }

        /// <summary>A Renderer or a UI Graphic (Image, Text) in the object's active tree.</summary>
        static bool Draws(GameObject go)
        {
            return go.GetComponentsInChildren<Renderer>().Length + go.GetComponentsInChildren<Graphic>().Length > 0;
        }

        static void Tree(StringBuilder sb, Transform t, int depth)
        {
            GameObject go = t.gameObject;
            if (!go.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(go.name);
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.LastPlayed != null) sb.Append(" <").Append(animator.LastPlayed).Append('>');
            Button button = go.GetComponent<Button>();
            if (button != null) sb.Append(button.enabled ? " [button]" : " [button][disabled]");
            Text text = go.GetComponent<Text>();
            if (text != null) sb.Append(" \"").Append(text.text).Append('"');
            InputField input = go.GetComponent<InputField>();
            if (input != null) sb.Append(" [input] \"").Append((input.text ?? "").Replace("\n", "\\n")).Append('"');
            sb.AppendLine();
            // Alike siblings (shells, strip items) show once, with their count.
            var shown = new List<string>();
            var counts = new List<int>();
            foreach (Transform child in t)
            {
                var sub = new StringBuilder();
                Tree(sub, child, depth + 1);
                if (sub.Length == 0) continue;
                int at = shown.IndexOf(sub.ToString());
                if (at >= 0) counts[at]++;
                else { shown.Add(sub.ToString()); counts.Add(1); }
            }
            for (int i = 0; i < shown.Count; i++)
            {
                string sub = shown[i];
                int end = sub.IndexOf(Environment.NewLine, StringComparison.Ordinal);
                sb.Append(counts[i] == 1 ? sub : sub.Substring(0, end) + " x" + counts[i] + sub.Substring(end));
            }
        }

        /// <summary>Every live object, roots in creation order, each followed by its children in sibling order.</summary>
        static List<GameObject> DrawOrder()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in new List<GameObject>(UnityHost.Objects))
            {
                if (go != null && go.transform.parent == null) AddTree(list, go.transform);
            }
            return list;
        }

        static void AddTree(List<GameObject> list, Transform t)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t) AddTree(list, child);
        }

        /// <summary>The last-created active object of that name (a copy's "(Clone)" may be left out).</summary>
        static GameObject FindLive(string name)
        {
            IReadOnlyList<GameObject> objects = UnityHost.Objects;
            for (int i = objects.Count - 1; i >= 0; i--)
            {
                GameObject go = objects[i];
                if (go != null && go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)")) return go;
            }
            return null;
        }

        static T FindComponent<T>() where T : Component
        {
            IReadOnlyList<GameObject> objects = UnityHost.Objects;
            for (int i = objects.Count - 1; i >= 0; i--)
            {
                T c = objects[i] != null && objects[i].activeInHierarchy ? objects[i].GetComponent<T>() : null;
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>The n-th (1-based) active item of the open item strip.</summary>
        static ItemUI StripItem(ItemMenuController menu, int n)
        {
            if (menu == null || n < 1) return null;
            var items = new List<ItemUI>();
            foreach (Transform child in menu.gridLayoutGroup_Item.transform)
            {
                ItemUI item = child.GetComponent<ItemUI>();
                if (item != null && child.gameObject.activeInHierarchy) items.Add(item);
            }
            return n <= items.Count ? items[n - 1] : null;
        }

        static PointerEventData Pointer(Vector2 position)
        {
            return new PointerEventData(EventSystem.current) { position = position };
        }

        /// <summary>The exceptions the scripts threw since the last command, as Unity's console shows them.</summary>
        static string NewErrors()
        {
            var sb = new StringBuilder();
            List<Exception> errors = UnityHost.Errors;
            if (errorsShown > errors.Count) errorsShown = 0;
            for (; errorsShown < errors.Count; errorsShown++)
            {
                Exception e = errors[errorsShown];
                string where = e.StackTrace == null ? "" : e.StackTrace.Trim().Split('\n')[0].Trim();
                sb.AppendLine("error: " + e.GetType().Name + ": " + e.Message + " " + where);
            }
            return sb.ToString().TrimEnd();
        }

        static string Join(string a, string b)
        {
            return a.Length == 0 ? b : b.Length == 0 ? a : a + "\n" + b;
        }
    }
}
