// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug, GUI, attributes and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledD;
        internal static int frame;
        static float scale = 1f;

        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
        public static float deltaTime => Engine.FrameTime * scale;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float time => (float)timeD;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount => frame;

        internal static void Reset() { timeD = unscaledD = 0; frame = 0; scale = 1f; fixedDeltaTime = 0.02f; }
    }

    // The one key the game reads: Android's back key arrives as Escape.
    public enum KeyCode { Escape }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // The touch screen is mouse button 0, driven by the command loop (see Engine.Command).
    public static class Input
    {
        internal static bool mouseHeld, mouseDown;
        internal static Vector3 mousePos;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static Vector3 mousePosition => mousePos;
        /// <summary>
        /// This is always 0 here, so the game's touch paths only see input through the mouse; on a
        /// Unity touch device it counts the fingers on the screen.
        /// </summary>
        public static int touchCount => 0;
        /// <summary>
        /// Any index returns a Began touch at the mouse position, while Unity throws for an index
        /// that has no touch.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { position = mousePos, phase = TouchPhase.Began };
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        internal static void Reset()
        {
            mouseHeld = mouseDown = false;
            mousePos = Vector3.zero;
            keysDown.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 960 by 640 and cannot be set, unlike Unity, which reports the
        /// window or device size.
        /// </summary>
        public static int width { get; private set; } = 960;
        public static int height { get; private set; } = 640;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        OSXPlayer, IPhonePlayer, LinuxPlayer
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// This only prints the address to Engine.Out; Unity opens it in the system's browser.
        /// </summary>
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
    }

    public static class Handheld
    {
        /// <summary>
        /// The body is empty, while Unity vibrates the device on handhelds.
        /// </summary>
        public static void Vibrate() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
        public static void LogError(object message) => Engine.Out.WriteLine("Error: " + message);
    }

    // ---------- GUI (OnGUI) ----------
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI
    {
        internal static List<string> drawnButtons = new List<string>();
        internal static List<string> lastButtons = new List<string>();
        internal static List<string> drawnLabels = new List<string>();
        internal static List<string> lastLabels = new List<string>();
        internal static string pendingTap;

        // True once, in the OnGUI pass after a `tap TEXT` command named this button.
        public static bool Button(Rect position, string text)
        {
            drawnButtons.Add(text);
            if (pendingTap != null && pendingTap == text) { pendingTap = null; return true; }
            return false;
        }
        public static void Label(Rect position, string text, GUIStyle style) { drawnLabels.Add(text); }

        internal static void Reset() { drawnButtons.Clear(); lastButtons.Clear(); drawnLabels.Clear(); lastLabels.Clear(); pendingTap = null; }
    }

    // ---------- attributes ----------
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    // ---------- yield instructions ----------
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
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
