// Stand-in for the Unity engine: time, input, screen, camera, PlayerPrefs, Application, Resources,
// Debug and GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void BeginFrame(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            time = 0f;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        internal static bool mouseDown;
        internal static bool mouseUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only the left button (0) is tracked, so any other button number gives false here,
        /// whereas Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void EndFrame()
        {
            mouseDown = false;
            mouseUp = false;
            keysDown.Clear();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 720 by 1280 pixels, whereas Unity reports the actual window or
        /// display size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static int sleepTimeout { get; set; }
    }

    /// <summary>Orthographic: 5 world units from the centre to the top of the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

        /// <summary>
        /// Only the camera's position and orthographicSize are used here, while rotation, viewport
        /// rect and perspective are ignored, all of which Unity applies. Example: with
        /// orthographicSize 5, PixelsPerUnit is 1280 / 10 = 128. A point 1 unit right of the camera
        /// then lands at x = 360 + 128 = 488.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - eye.x) * PixelsPerUnit, Screen.height / 2f + (position.y - eye.y) * PixelsPerUnit, position.z - eye.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 screen = WorldToScreenPoint(position);
            return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit, eye.y + (position.y - Screen.height / 2f) / PixelsPerUnit, eye.z + position.z);
        }
    }

    /// <summary>Kept in a file in Application.persistentDataPath, so the next start finds it.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                values = new Dictionary<string, string>();
                loadedFrom = FilePath;
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                }
                return values;
            }
        }

        /// <summary>Forgets what was not saved, as a new start of the app does.</summary>
        internal static void Reload() { values = null; }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string s) ? s : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value));
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Application
    {
        /// <summary>A blank PNG, one fully transparent pixel: the placeholder art of a screenshot.</summary>
        static readonly byte[] BlankPng =
        {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, // signature
            0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52, // IHDR, 13 bytes:
            0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, // width 1, height 1,
            0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4, 0x89, // 8-bit RGBA, CRC
            0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, // IDAT, 11 bytes:
            0x78, 0xDA, 0x63, 0x60, 0x00, 0x02, 0x00, 0x00, 0x05, 0x00, 0x01, // zlib of a filter byte and four zeros
            0xE9, 0xFA, 0xDC, 0xD8, // CRC
            0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44, 0xAE, 0x42, 0x60, 0x82 // IEND, CRC
        };

        public static bool isPlaying { get { return true; } }

        public static string identifier { get { return "com.example.pet"; } }

        public static string persistentDataPath { get; private set; } = Path.Combine(Path.GetTempPath(), "PetData");

        internal static void SetPersistentDataPath(string path) { persistentDataPath = path; }

        /// <summary>
        /// The same blank one-pixel PNG is written every time, instead of the rendered screen that
        /// Unity captures.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(persistentDataPath);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), BlankPng);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Text files under the Resources folder beside the build, and the prefabs the host registered;
    /// everything else (audio, clips, controllers, sprites) is missing art and loads as null.
    /// </summary>
    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T).IsAssignableFrom(typeof(GameObject)))
            {
                GameObject prefab = Engine.LoadPrefab(path);
                if (prefab != null) return prefab as T;
            }
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                string directory = Path.GetDirectoryName(Path.Combine(Root, path));
                if (Directory.Exists(directory))
                {
                    foreach (string file in Directory.GetFiles(directory, Path.GetFileName(path) + ".*"))
                    {
                        return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
                    }
                }
            }
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    }

    /// <summary>Labels drawn in a frame are kept for the host to show.</summary>
    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>();

        /// <summary>
        /// The position is ignored and nothing is drawn; only the text is added to labels, whereas
        /// Unity's GUI.Label draws the text inside that rect.
        /// </summary>
        public static void Label(Rect position, string text) { labels.Add(text); }
    }
}
