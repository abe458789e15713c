// Stand-ins for the engine's static services (Application, PlayerPrefs, Resources, Input, Time, Screen,
// SystemInfo, Handheld, Debug, Random, JsonUtility) and its small value types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer, Android }
    public enum SystemLanguage { Japanese, English }
    public enum KeyCode { Escape }
    public enum AndroidActivityIndicatorStyle { Small }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public abstract class PropertyAttribute : Attribute { }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
        public static string persistentDataPath = ".";
        static string screenshot;

        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
        public static void Quit() { Engine.QuitRequested = true; }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        /// <summary>Written at the end of the frame, as the engine does; the stand-in image is blank.</summary>
        public static void CaptureScreenshot(string filename) { screenshot = filename; }

        internal static void WriteScreenshot()
        {
            if (screenshot == null) return;
            File.WriteAllBytes(Path.Combine(persistentDataPath, screenshot), Png.Blank);
            Engine.Log("Screenshot: " + screenshot);
            screenshot = null;
        }
    }

    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
        static Store store = new Store();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        internal static void Load()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(store)); }

        public static int GetInt(string key) { int v; return store.ints.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { store.ints[key] = value; }
        public static string GetString(string key) { string v; return store.strings.TryGetValue(key, out v) ? v : string.Empty; }
        public static void SetString(string key, string value) { store.strings[key] = value; }
    }

    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    /// <summary>
    /// Files under the Resources folder: text becomes a TextAsset, a PNG becomes sprites (a strip
    /// N times as wide as it is high is a sheet of N frames named {file}_0.., anything else one
    /// sprite named after the file). Prefabs are registered by the host.
    /// </summary>
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<string, Sprite[]> sheets = new Dictionary<string, Sprite[]>();

        public static void RegisterPrefab(string path, GameObject prefab) { prefabs[path] = Engine.MakeAsset(prefab); }

        public static Object Load(string path)
        {
            Object prefab;
            if (prefabs.TryGetValue(path, out prefab)) return prefab;
            string file = FindFile(path);
            if (file == null) return null;
            if (file.EndsWith(".png")) return Sprites(file).FirstOrDefault();
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        /// <summary>
        /// Only PNG files give results here, so LoadAll&lt;TextAsset&gt; returns nothing, unlike
        /// Unity, which loads every asset of the type under the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            IEnumerable<string> files = Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f) : new[] { FindFile(path) }.Where(f => f != null);
            return files.Where(f => f.EndsWith(".png")).SelectMany(Sprites).OfType<T>().ToArray();
        }

        static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
        }

        static Sprite[] Sprites(string file)
        {
            Sprite[] found;
            if (sheets.TryGetValue(file, out found)) return found;
            byte[] png = File.ReadAllBytes(file);
            int w = Png.Width(png), h = Png.Height(png);
            string name = Path.GetFileNameWithoutExtension(file);
            found = w > h && w % h == 0
                ? Enumerable.Range(0, w / h).Select(i => new Sprite { name = name + "_" + i }).ToArray()
                : new[] { new Sprite { name = name } };
            sheets[file] = found;
            return found;
        }
    }

    static class Png
    {
        internal static int Width(byte[] png) { return (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]; }
        internal static int Height(byte[] png) { return (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23]; }

        /// <summary>A blank 1x1 greyscale PNG.</summary>
        internal static readonly byte[] Blank = {
            137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 1, 0, 0, 0, 1, 8, 0, 0, 0, 0, 58, 126, 155, 85,
            0, 0, 0, 10, 73, 68, 65, 84, 120, 218, 99, 96, 0, 0, 0, 2, 0, 1, 229, 39, 222, 252, 0, 0, 0, 0, 73, 69, 78, 68, 174, 66, 96, 130,
        };
    }

    public class Time { public static float deltaTime; }

    public static class Input
    {
        static bool down, held;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        /// <summary>A press at the position, seen by this frame's Update.</summary>
        public static void Press(Vector3 position) { mousePosition = position; down = held = true; }
        public static void PressKey(KeyCode key) { keys.Add(key); }
        internal static void EndFrame() { down = held = false; keys.Clear(); }

        /// <summary>
        /// Only button 0 can ever be down here, while Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    }

    public static class Screen { public static int width = 1080; public static int height = 1920; public static float dpi = 440; }

    public static class SystemInfo
    {
        public static string deviceModel = "StandIn Phone";
        public static string operatingSystem = "Android OS 14 / API-34";
        public static string deviceUniqueIdentifier = Environment.MachineName;
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing here, while Unity uses the style for the activity indicator.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { Engine.Log("ActivityIndicator: on"); }
        public static void StopActivityIndicator() { Engine.Log("ActivityIndicator: off"); }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes any camera and makes one when none exists, unlike Unity, whose Camera.main is the
        /// camera tagged MainCamera, or null.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>() ?? new GameObject("Main Camera").AddComponent<Camera>(); } }
        /// <summary>The camera sits at the origin with a unit scale, so a screen point maps onto itself.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log("log: " + message); }
        public static void LogError(object message) { Engine.Log("error: " + message); }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Also writes public properties and skips private [SerializeField] fields, unlike Unity's
        /// JsonUtility, which writes only public and [SerializeField] fields.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public struct Quaternion
    {
        public float w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }
}
