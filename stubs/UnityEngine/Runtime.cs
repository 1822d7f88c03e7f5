// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug, GUI, attributes and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledD, levelLoadTime;
        internal static int frame;
        static float scale = 1f;

        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
        public static float deltaTime => Engine.FrameTime * scale;
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float time => (float)timeD;
        public static float unscaledTime => (float)unscaledD;
        public static float realtimeSinceStartup => (float)unscaledD;
        public static float timeSinceLevelLoad => (float)(timeD - levelLoadTime);
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => time;
        public static int frameCount => frame;

        internal static void Reset() { timeD = unscaledD = levelLoadTime = 0; frame = 0; scale = 1f; fixedDeltaTime = 0.02f; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Menu, Mouse0, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    // The touch screen is mouse button 0, driven by the command loop (see Engine.Command).
    public static class Input
    {
        internal static bool mouseHeld, mouseDown, mouseUp;
        internal static Vector3 mousePos;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static Vector3 mousePosition => mousePos;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch { position = mousePos, phase = TouchPhase.Began };
        public static bool multiTouchEnabled { get; set; }
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool anyKey => mouseHeld || keysHeld.Count > 0;
        public static bool anyKeyDown => mouseDown || keysDown.Count > 0;

        internal static void Reset()
        {
            mouseHeld = mouseDown = mouseUp = false;
            mousePos = Vector3.zero;
            keysDown.Clear(); keysHeld.Clear(); keysUp.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 960;
        public static int height { get; private set; } = 640;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static float dpi => 326f;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isMobilePlatform => false;
        public static string version => "1.0";
        public static string persistentDataPath => Directory.GetCurrentDirectory();

        public static void OpenURL(string url) => Engine.Out.WriteLine("[OpenURL] " + url);
        public static void Quit()
        {
            Engine.Out.WriteLine("[Quit]");
            Engine.quitRequested = true;
        }
    }

    public static class SystemInfo
    {
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static string deviceModel => "stand-in";
        public static string deviceUniqueIdentifier => "stand-in-device";
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Engine.Out.WriteLine(message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Engine.Out.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Engine.Out.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) => Engine.LogException(e, null);
    }

    // ---------- GUI (OnGUI) ----------
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public int fontSize { get; set; }
    }

    public static class GUI
    {
        internal static List<string> drawn = new List<string>();
        internal static List<string> lastButtons = new List<string>();
        internal static string pendingTap;

        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;

        // True once, in the OnGUI pass after a `tap TEXT` command named this button.
        public static bool Button(Rect position, string text)
        {
            drawn.Add(text);
            if (pendingTap != null && pendingTap == text) { pendingTap = null; return true; }
            return false;
        }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, string text) { }

        internal static void Reset() { drawn.Clear(); lastButtons.Clear(); pendingTap = null; }
    }

    // ---------- attributes ----------
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines = 3, int maxLines = 3) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t0) { m_Type0 = t0; }
        public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
        public RequireComponent(Type t0, Type t1, Type t2) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
    }

    // ---------- yield instructions ----------
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class WaitWhile : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal bool done;
        internal int lastFrame;
        internal Coroutine() { }
    }
}
