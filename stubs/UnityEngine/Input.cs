// Stand-in for Unity's engine (UnityEngine): Input, fed by the host; presses and releases last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<int> s_held = new HashSet<int>(), s_down = new HashSet<int>(), s_up = new HashSet<int>();
        const int keyBase = 1000;

        public static Vector3 mousePosition { get; private set; }

        public static void SetMousePosition(Vector3 position) { mousePosition = position; }
        public static void SetMouseButton(int button, bool pressed) { set(button, pressed); }
        public static void SetKey(KeyCode key, bool pressed) { set(keyBase + (int)key, pressed); }

        static void set(int code, bool pressed)
        {
            if (pressed == s_held.Contains(code)) return;
            if (pressed) { s_held.Add(code); s_down.Add(code); }
            else { s_held.Remove(code); s_up.Add(code); }
        }

        public static bool GetMouseButton(int button) { return s_held.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return s_down.Contains(button); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(keyBase + (int)key); }

        /// <summary>The first mouse button is the one finger of a touch screen: touching while held and in the frame it is released.</summary>
        public static int touchCount { get { return s_held.Contains(0) || s_up.Contains(0) ? 1 : 0; } }

        public static Touch GetTouch(int index) { return new Touch { fingerId = index }; }

        internal static void endFrame() { s_down.Clear(); s_up.Clear(); }

        internal static void reset() { s_held.Clear(); endFrame(); mousePosition = Vector3.zero; }
    }
}
