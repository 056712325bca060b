// Stand-in for Unity's Input: mouse, keys, axes and touches, fed by the host or tests through the Set* methods.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<int> s_Held = new HashSet<int>();
        private static readonly HashSet<int> s_HeldLastFrame = new HashSet<int>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static Touch[] s_Touches = new Touch[0];
        private const int kMouseBase = 1 << 20;

        public static Vector3 mousePosition { get; set; }

        // ---- feeding (host and tests) ----

        public static void SetMouseButton(int button, bool pressed)
        {
            // Buttons are stored under kMouseBase + button, apart from KeyCode.Mouse0 to Mouse2,
            // so GetKey(KeyCode.Mouse0) doesn't see them, though in Unity it does.
            SetHeld(kMouseBase + button, pressed);
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            SetHeld((int)key, pressed);
        }

        public static void SetAxis(string axisName, float value)
        {
            s_Axes[axisName] = value;
        }

        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = touches ?? new Touch[0];
        }

        private static void SetHeld(int code, bool pressed)
        {
            if (pressed)
                s_Held.Add(code);
            else
                s_Held.Remove(code);
        }

        // Called by EngineLoop at the end of a frame: what is held now was held "last frame" for Down/Up.
        internal static void EndFrame()
        {
            s_HeldLastFrame.Clear();
            s_HeldLastFrame.UnionWith(s_Held);
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_HeldLastFrame.Clear();
            s_Axes.Clear();
            s_Touches = new Touch[0];
            mousePosition = Vector3.zero;
        }

        // ---- reading (game code) ----

        public static bool GetMouseButton(int button)
        {
            return s_Held.Contains(kMouseBase + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return s_Held.Contains(kMouseBase + button) && !s_HeldLastFrame.Contains(kMouseBase + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !s_Held.Contains(kMouseBase + button) && s_HeldLastFrame.Contains(kMouseBase + button);
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains((int)key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Held.Contains((int)key) && !s_HeldLastFrame.Contains((int)key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(KeyFromName(name));
        }

        private static KeyCode KeyFromName(string name)
        {
            KeyCode key;
            if (name.Length == 1 && char.IsDigit(name[0]))
                return KeyCode.Alpha0 + (name[0] - '0');
            // Arrow names such as "up" throw here; Unity accepts them.
            if (Enum.TryParse(name.Replace(" ", ""), true, out key))
                return key;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis never set reads 0 here, while Unity throws ArgumentException for an axis it
            // doesn't define.
            return s_Axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])s_Touches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
