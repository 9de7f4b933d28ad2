// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, saved prefs,
// resources, logging, immediate-mode GUI, WWW and asset bundles, the movie player and gizmos.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    /// <summary>
    /// Only these keys exist, and their numeric values are not the ones Unity's KeyCode uses.
    /// </summary>
    public enum KeyCode { None, A, B, C, D, E, F, Escape }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1;
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }

        internal static void Reset() { deltaTime = time = timeSinceLevelLoad = 0; timeScale = 1; frameCount = 0; }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Input for the coming frame, set by the host; touches, clicks and key presses last one frame.</summary>
    public static class Input
    {
        public static List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp;
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// The button number is ignored, so every button reads the same flag; Unity tracks each
        /// button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseDown; }
        public static bool GetMouseButtonUp(int button) { return mouseUp; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

        internal static void Clear() { touches = new List<Touch>(); mouseDown = mouseUp = false; pressed.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 480 by 800 unless the host assigns other values; Unity reports the real screen.
        /// </summary>
        public static int width = 480;
        public static int height = 800;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public static class SystemInfo
    {
        public static DeviceType deviceType = DeviceType.Handheld;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static readonly List<string> openedURLs = new List<string>();

        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static void OpenURL(string url) { openedURLs.Add(url); Console.WriteLine("[OpenURL] " + url); }
    }

    public static class Handheld
    {
        public static readonly List<string> movies = new List<string>();
        /// <summary>
        /// Nothing is played; the path and the current orientation are recorded for the host to
        /// check.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            movies.Add(path + " " + Screen.orientation);
            Console.WriteLine("[PlayFullScreenMovie] " + path + " in " + Screen.orientation);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept only in memory for this run; Unity's PlayerPrefs persist between
        /// sessions.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        /// <summary>What the host registered under the path, else a blank placeholder named after it.</summary>
        public static Object Load(string path) { return Engine.Load(path); }
        /// <summary>
        /// Does nothing here; Unity frees assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static readonly List<string> messages = new List<string>();
        public static void Log(object message) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        static void Write(string kind, object message)
        {
            messages.Add(kind + ": " + message);
            Console.WriteLine("[" + kind + "] " + message);
        }
    }

    public class GUIStyle { }
    public class GUISkin { }

    /// <summary>Keeps what OnGUI draws this frame; a button whose text the host clicked returns true once.</summary>
    public static class GUI
    {
        public static GUISkin skin;
        public static readonly List<string> drawn = new List<string>();
        public static string click;
        public static float? scrollbar;
        static List<string> drawing = new List<string>();

        internal static void Begin() { drawing = new List<string>(); }
        internal static void End() { drawn.Clear(); drawn.AddRange(drawing); click = null; scrollbar = null; }
        internal static void Reset() { drawn.Clear(); click = null; scrollbar = null; }

        public static void Label(Rect position, string text) { drawing.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { drawing.Add(text); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
        public static bool Button(Rect position, string text) { drawing.Add(text); return click != null && click == text; }
        public static bool Button(Rect position, Texture image) { return Button(position, image ? image.name : string.Empty); }
        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue)
        {
            drawing.Add("scrollbar " + value);
            return scrollbar ?? value;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset;
        /// <summary>Each asset is a blank texture of that name.</summary>
        public Object Load(string name) { return new Texture2D { name = name }; }
    }

    /// <summary>Reads "jar:file://zip!/entry" from a zip on disk at once; a missing file or entry is an error.</summary>
    public class WWW
    {
        public bool isDone = true;
        public string error;
        public AssetBundle assetBundle;

        /// <summary>
        /// The version is ignored and nothing is cached: each call reads the zip again.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var www = new WWW();
            string path = url.Replace("jar:file://", string.Empty);
            int bang = path.IndexOf("!/");
            string zip = bang < 0 ? path : path.Substring(0, bang), entry = bang < 0 ? string.Empty : path.Substring(bang + 2);
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(zip))
                {
                    if (archive.GetEntry(entry) == null) www.error = "Cannot load " + entry + " from " + zip;
                    else www.assetBundle = new AssetBundle { name = entry, mainAsset = new Object { name = Path.GetFileNameWithoutExtension(entry) } };
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
            {
                www.error = "Cannot open " + zip + ": " + e.Message;
            }
            return www;
        }
    }
}
