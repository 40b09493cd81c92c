// Stand-in for the Unity engine (UnityEngine): input is state that the host sets before a frame;
// presses last one frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>
    /// The numbers differ from Unity's KeyCode, where Backspace is 8 and A is 97.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public static class Input
    {
        static Touch[] touchList = new Touch[0];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool mouseUp;
        static string[] joysticks = new string[0];

        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Length;
        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; private set; }
        public static bool anyKey => keysDown.Count > 0 || held.Count > 0 || mouseUp;
        /// <summary>
        /// Only button 0 ever reports; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => pressed.Contains(name);
        /// <summary>
        /// Unset axes read 0 and unknown buttons read false; Unity throws ArgumentException for
        /// names not set up in its input settings.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        public static string[] GetJoystickNames() => joysticks.ToArray();

        // ---- the host's part ----
        public static void SetTouches(params Touch[] list) => touchList = list;
        public static void SetMouse(Vector3 position) => mousePosition = position;
        /// <summary>The left button goes down and up within the coming frame.</summary>
        public static void ClickMouse() => mouseUp = true;
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void HoldButton(string name) { if (held.Add(name)) pressed.Add(name); }
        public static void ReleaseButton(string name) => held.Remove(name);
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetJoysticks(params string[] names) => joysticks = names;

        internal static void EndFrame() { touchList = new Touch[0]; keysDown.Clear(); pressed.Clear(); mouseUp = false; }
        internal static void Clear() { EndFrame(); held.Clear(); axes.Clear(); joysticks = new string[0]; mousePosition = Vector3.zero; }
    }
}
