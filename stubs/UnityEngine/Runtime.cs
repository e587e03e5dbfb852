// Stand-in for Unity's runtime services: Time, Input and Screen (set by the host each frame), Debug (to standard
// output), Application (levels through the host's scene builders), Resources (TextAssets from src/Resources,
// prefabs from the host's builders), and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Escape = 27 }
    public enum TouchScreenKeyboardType { ASCIICapable }

    // The host sets the state before each frame; the edges (Down) are worked out against the last frame.
    public static class Input
    {
        internal static bool s_Mouse, s_MousePrev;
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysPrev = new HashSet<KeyCode>();
        public static Vector3 acceleration { get; set; }
        public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Mouse && !s_MousePrev; }
        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_KeysPrev.Contains(key); }
        public static int touchCount { get { return s_Mouse ? 1 : 0; } }
    }

    public enum ScreenOrientation { LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message); }
        public static void LogWarning(object message) { Host.Write("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Host.ErrorCount++; Host.Write("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { LogError(e.ToString()); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get; internal set; } = "";
        // A folder that outlives a run; the host or a test may point it elsewhere.
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "OneButtonSports");
        public static void LoadLevel(string name) { Host.RequestLevel(name); }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }
    }

    public class ScriptableObject : Object { }

    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".xml", ".txt", ".bytes", ".json", ".csv" };
        static readonly Dictionary<string, GameObject> s_Loaded = new Dictionary<string, GameObject>();
        // The folder the game's Resources are copied to beside the assemblies; a test may point it elsewhere.
        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, null); }
        public static Object Load(string path, Type type)
        {
            if (type == null || type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string ext in s_TextExtensions)
                {
                    string file = Path.Combine(Folder, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
                if (type == typeof(TextAsset)) return null;
            }
            if (type != null && typeof(Texture).IsAssignableFrom(type))
                return new Texture2D { name = Path.GetFileName(path) };
            GameObject prefab;
            if (!s_Loaded.TryGetValue(path, out prefab))
            {
                prefab = Host.BuildPrefab(path);
                if (prefab == null) return null;
                s_Loaded[path] = prefab;
            }
            if (type == null || type == typeof(GameObject) || type == typeof(Object)) return prefab;
            return prefab.GetComponent(type);
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
        internal static void Clear() { s_Loaded.Clear(); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    // The immediate-mode GUI's focus; nothing is drawn.
    public static class GUIUtility
    {
        public static int keyboardControl { get; set; }
        public static int hotControl { get; set; }
    }
}
