// Stands in for Unity's Input: keys, mouse and touches, fed by the host a frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;

        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; }
        public static bool anyKeyDown => down.Count > 0 || mouseDown;
        public static bool anyKey => held.Count > 0 || mouseHeld;

        /// <summary>Host: the key goes down this frame and up the next.</summary>
        public static void PressKey(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
            releaseNext.Add(key);
        }

        /// <summary>Host: the first mouse button (and the one touch) is held or not at this point.</summary>
        public static void SetMouse(bool pressed, Vector3 position)
        {
            mousePosition = position;
            if (pressed && !mouseHeld)
                mouseDown = true;
            if (!pressed && mouseHeld)
                mouseUp = true;
            mouseHeld = pressed;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in releaseNext)
            {
                held.Remove(k);
                up.Add(k);
            }
            releaseNext.Clear();
            mouseDown = mouseUp = false;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Parse(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }

        static KeyCode Parse(string name)
        {
            return (KeyCode)System.Enum.Parse(typeof(KeyCode), name, true);
        }

        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static int touchCount => mouseHeld || mouseUp ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            return new Touch
            {
                fingerId = 0,
                position = mousePosition,
                phase = mouseDown ? TouchPhase.Began : mouseUp ? TouchPhase.Ended : TouchPhase.Moved,
                tapCount = 1
            };
        }

        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };

        public static float GetAxis(string axisName) { return 0f; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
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
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift = 304,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
