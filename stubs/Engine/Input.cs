// Stand-in of Unity's Input and KeyCode: the host says which keys and mouse buttons are down in a
// frame; the scripts read them with GetKey, GetKeyDown, GetKeyUp and the rest.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> release = new Dictionary<KeyCode, int>();
        static readonly List<KeyValuePair<KeyCode, int>> queued = new List<KeyValuePair<KeyCode, int>>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static string typed = "", nextTyped = "";

        /// <summary>
        /// Settable so the host can place the pointer; read-only in Unity.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static bool mousePresent { get { return true; } }
        /// <summary>
        /// No touches ever exist here.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool multiTouchEnabled { get; set; }
        public static string inputString { get { return typed; } }
        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }

        /// <summary>Host side: the key goes down at the next frame and stays down for that many frames.</summary>
        public static void Press(KeyCode key, int frames = 1) { queued.Add(new KeyValuePair<KeyCode, int>(key, Math.Max(1, frames))); }
        /// <summary>Host side: text typed during the next frame.</summary>
        public static void TypeText(string text) { nextTyped += text; }
        /// <summary>Host side: an axis value (e.g. "Mouse X") until set again.</summary>
        public static void SetAxis(string axis, float value) { axes[axis] = value; }

        /// <summary>
        /// Press(K, 3) queued before a frame with Time.frameCount N: this marks K down and held
        /// with release N+2; EndFrame of N+2 lets it go and marks it up, so GetKeyUp is true in
        /// frame N+3. A press while K is held only moves the release frame and gives no second
        /// GetKeyDown.
        /// </summary>
        internal static void BeginFrame()
        {
            foreach (var q in queued)
            {
                if (!held.Contains(q.Key)) down.Add(q.Key);
                held.Add(q.Key);
                release[q.Key] = Time.frameCount + q.Value - 1;
            }
            queued.Clear();
            typed = nextTyped; nextTyped = "";
        }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            foreach (var k in release.Where(r => r.Value <= Time.frameCount).Select(r => r.Key).ToList())
            {
                release.Remove(k); held.Remove(k);
                up.Add(k);
            }
        }

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); release.Clear(); queued.Clear(); axes.Clear(); typed = nextTyped = ""; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKey(string name) { return GetKey(KeyNames.Parse(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyNames.Parse(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyNames.Parse(name)); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        /// <summary>
        /// An axis the host never set reads 0 here, where Unity throws for an axis missing from the
        /// Input Manager; GetAxisRaw gives the same value, with no smoothing between them.
        /// </summary>
        public static float GetAxis(string axis) { return axes.TryGetValue(axis, out var v) ? v : 0; }
        public static float GetAxisRaw(string axis) { return GetAxis(axis); }
        /// <summary>
        /// Only the four names in KeyNames.Buttons map to keys; any other name reads false instead
        /// of throwing as in Unity.
        /// </summary>
        public static bool GetButton(string button) { return KeyNames.Buttons(button).Any(GetKey); }
        public static bool GetButtonDown(string button) { return KeyNames.Buttons(button).Any(GetKeyDown); }
        public static bool GetButtonUp(string button) { return KeyNames.Buttons(button).Any(GetKeyUp); }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public Vector2 position; public Vector2 deltaPosition; public TouchPhase phase; public int fingerId; public int tapCount; }

    static class KeyNames
    {
        internal static KeyCode Parse(string name)
        {
            name = name.Trim().ToLowerInvariant();
            if (name.Length == 1 && char.IsLetter(name[0])) return KeyCode.A + (name[0] - 'a');
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            switch (name)
            {
                case "space": return KeyCode.Space;
                case "return": case "enter": return KeyCode.Return;
                case "escape": return KeyCode.Escape;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            if (name.StartsWith("[") && name.Length == 3 && char.IsDigit(name[1])) return KeyCode.Keypad0 + (name[1] - '0');
            if (name.StartsWith("f") && int.TryParse(name.Substring(1), out var f)) return KeyCode.F1 + f - 1;
            if (name.StartsWith("joystick button ") && int.TryParse(name.Substring(16), out var b)) return KeyCode.JoystickButton0 + b;
            if (Enum.TryParse(name, true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        internal static IEnumerable<KeyCode> Buttons(string button)
        {
            switch (button)
            {
                case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter };
                case "Cancel": return new[] { KeyCode.Escape };
                case "Jump": return new[] { KeyCode.Space };
                case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
                default: return new KeyCode[0];
            }
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Equals = 61,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
    }
}
