// Stand-in for the Unity engine (UnityEngine.Input, KeyCode): plain, headless. The host feeds keys, buttons and the mouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A = 97, C = 99, D = 100, S = 115, V = 118, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323
    }

    /// <summary>
    /// Keys, mouse buttons and the mouse position as the host sets them. GetKeyDown/GetKeyUp (and the
    /// mouse button ones) are true only during the frame after the change. No touches.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_pendingDown = new HashSet<KeyCode>(), s_pendingUp = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        static Vector3 s_mousePosition;

        // ---- host side ----
        public static void SetKey(KeyCode key, bool down)
        {
            if (down == s_held.Contains(key)) return;
            if (down) { s_held.Add(key); s_pendingDown.Add(key); }
            else { s_held.Remove(key); s_pendingUp.Add(key); }
        }

        public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }

        public static void SetMousePosition(Vector3 position) { s_mousePosition = position; }

        internal static void BeginFrame()
        {
            s_down.Clear();
            s_up.Clear();
            s_down.UnionWith(s_pendingDown);
            s_up.UnionWith(s_pendingUp);
            s_pendingDown.Clear();
            s_pendingUp.Clear();
        }

        internal static void EndFrame()
        {
            s_down.Clear();
            s_up.Clear();
        }

        internal static void Reset()
        {
            s_held.Clear();
            s_pendingDown.Clear();
            s_pendingUp.Clear();
            s_down.Clear();
            s_up.Clear();
            s_mousePosition = Vector3.zero;
        }

        // ---- game side ----
        public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get { return s_mousePosition; } }

        /// <summary>"Horizontal": left/right arrow or A/D; "Vertical": down/up arrow or S/W; -1, 0 or 1.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal") return Axis(KeyCode.LeftArrow, KeyCode.A, KeyCode.RightArrow, KeyCode.D);
            if (axisName == "Vertical") return Axis(KeyCode.DownArrow, KeyCode.S, KeyCode.UpArrow, KeyCode.W);
            return 0f;
        }

        static float Axis(KeyCode neg, KeyCode neg2, KeyCode pos, KeyCode pos2)
        {
            float v = 0f;
            if (GetKey(neg) || GetKey(neg2)) v -= 1f;
            if (GetKey(pos) || GetKey(pos2)) v += 1f;
            return v;
        }
    }
}
