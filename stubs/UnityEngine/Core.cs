// Stand-in for the engine's small services: Debug (log to the console and to logMessageReceived),
// Application, Random, the inspector attributes, Gizmos, assets without content (Sprite, AudioClip,
// Material, ...).
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>
        /// Fixed at true, while Unity reports true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => Write(LogType.Log, message);
        /// <summary>
        /// The context object is ignored in every overload that takes one, unlike Unity, which
        /// links the message to that object.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Write(LogType.Assert, string.Format(format, args)); }
        /// <summary>
        /// DrawLine and DrawRay draw nothing in this stub, unlike Unity, which draws them in the
        /// Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        /// <summary>
        /// Does nothing, unlike Unity, which pauses the editor.
        /// </summary>
        public static void Break() { }

        private static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            if (WriteToConsole) Console.WriteLine(type == LogType.Log ? text : $"{type}: {text}");
            Application.RaiseLog(text, type);
        }
        /// <summary>The host prints every message; tests may turn it off.</summary>
        public static bool WriteToConsole { get; set; } = true;
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxEditor = 16, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// The stack trace is always passed as an empty string, unlike Unity, which supplies one.
        /// </summary>
        internal static void RaiseLog(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);

        /// <summary>Where saves go; the host and each test set it.</summary>
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>The link the app was opened with (none after a Reset, a new launch); OpenDeepLink plays the system opening one.</summary>
        public static string absoluteURL { get; private set; } = "";
        public static event Action<string> deepLinkActivated;
        static Application() { EngineLoop.ResetHook += () => absoluteURL = ""; }
        public static void OpenDeepLink(string url) { absoluteURL = url; deepLinkActivated?.Invoke(url); }
        /// <summary>
        /// isPlaying, isEditor and isMobilePlatform are fixed values here, so isMobilePlatform
        /// stays true even when platform is set to an editor.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        /// <summary>
        /// platform, systemLanguage, internetReachability and version have setters here, unlike
        /// Unity, where they are read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.game";
        public static string productName { get; set; } = "Game";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>The last URL the game asked to open (no browser here).</summary>
        public static string LastOpenedUrl { get; private set; }
        /// <summary>
        /// Only records the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { LastOpenedUrl = url; }
        public static bool IsQuitting { get; internal set; }
        /// <summary>
        /// Only sets IsQuitting, unlike Unity, which shuts the player down.
        /// </summary>
        public static void Quit() { IsQuitting = true; }
    }

    public static class Random
    {
        // Like the engine, a new seed each launch; InitState sets one.
        private static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static float value => (float)random.NextDouble();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static Vector2 insideUnitCircle
        {
            get { float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
        }
        public static Vector3 onUnitSphere
        {
            get { float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1 - z * z); return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z); }
        }
        public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);
        public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Every Gizmos draw call is empty, unlike Unity, which draws in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    // Inspector attributes: compile only.
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public abstract class PropertyAttribute : Attribute { public int order { get; set; } }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    /// <summary>
    /// The Space, Min, TextArea and ColorUsage attributes drop their arguments, unlike Unity, which
    /// stores them as fields.
    /// </summary>
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public sealed class MinAttribute : PropertyAttribute { public MinAttribute(float min) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    public sealed class ColorUsageAttribute : PropertyAttribute { public ColorUsageAttribute(bool showAlpha) { } public ColorUsageAttribute(bool showAlpha, bool hdr) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } public ContextMenu(string itemName, bool isValidateFunction) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad, AfterAssembliesLoaded, BeforeSplashScreen, SubsystemRegistration }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType { get; }
        public RuntimeInitializeOnLoadMethodAttribute() { loadType = RuntimeInitializeLoadType.AfterSceneLoad; }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }

    // Assets with no content here: named blanks.
    public class Texture : Object { public int width { get; set; } public int height { get; set; } }
    public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } internal Texture2D() { } }
    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        /// <summary>
        /// The pivot is ignored, unlike Unity, which stores it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }
    /// <summary>
    /// Returns a new Shader for any name, unlike Unity, which gives null when the shader is not
    /// found.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source?.shader; color = source?.color ?? Color.white; }
        internal Material() { }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public partial class Mesh : Object { }
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        internal TextAsset() { }
        public string text { get; internal set; } = "";
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public string oldName { get; }
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
    }
}
