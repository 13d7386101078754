// Stands in for Unity's Input: keys, mouse and touches, fed by the host a frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;

        public static Vector3 mousePosition { get; private set; }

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
            foreach (KeyCode k in releaseNext)
                held.Remove(k);
            releaseNext.Clear();
            mouseDown = mouseUp = false;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static int touchCount => mouseHeld || mouseUp ? 1 : 0;
    }

    public enum KeyCode
    {
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }
}
