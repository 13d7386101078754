// Stands in for Lean Touch (Lean.Touch.LeanTouch): one finger made from the mouse the host feeds
// (Input.GetMouseButton(0) and mousePosition), read each frame on Engine.EarlyStep. On release within
// 0.5 s it raises OnFingerTap if the finger moved under 30 px, or OnFingerSwipe if it moved 100 px or more.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    public static class LeanTouch
    {
        /// <summary>A tap or a swipe must end within this many seconds of the press.</summary>
        public const float TapThreshold = 0.5f;
        /// <summary>A tap moves less than this many pixels.</summary>
        public const float TapMovement = 30f;
        /// <summary>A swipe moves at least this many pixels from its start.</summary>
        public const float SwipeThreshold = 100f;

        /// <summary>The fingers touching the screen; a released finger stays for its release frame.</summary>
        public static readonly List<LeanFinger> Fingers = new List<LeanFinger>();

        public static event Action<LeanFinger> OnFingerTap;
        public static event Action<LeanFinger> OnFingerSwipe;

        static LeanFinger finger;

        static LeanTouch()
        {
            Engine.EarlyStep += Poll;
        }

        /// <summary>The given camera, else a Camera on the given object, else Camera.main.</summary>
        public static Camera GetCamera(Camera currentCamera, GameObject gameObject = null)
        {
            if (currentCamera != null)
                return currentCamera;
            if (gameObject != null)
            {
                Camera own = gameObject.GetComponent<Camera>();
                if (own != null)
                    return own;
            }
            return Camera.main;
        }

        /// <summary>The fingers, less those that started over the GUI if asked; none if the count is not the required one (0 = any).</summary>
        public static List<LeanFinger> GetFingers(bool ignoreStartedOverGui, int requiredFingerCount = 0)
        {
            var list = new List<LeanFinger>();
            foreach (LeanFinger f in Fingers)
            {
                if (!(ignoreStartedOverGui && f.StartedOverGui))
                    list.Add(f);
            }
            if (requiredFingerCount > 0 && list.Count != requiredFingerCount)
                list.Clear();
            return list;
        }

        static void Poll()
        {
            if (finger != null && !finger.Set)
            {
                Fingers.Remove(finger);
                finger = null;
            }
            bool held = Input.GetMouseButton(0);
            Vector2 pos = Input.mousePosition;
            if (finger == null)
            {
                // A press and release fed within one frame still makes a finger (a tap).
                if (!held && !Input.GetMouseButtonDown(0))
                    return;
                finger = new LeanFinger { StartScreenPosition = pos, LastScreenPosition = pos, ScreenPosition = pos, Set = true };
                Fingers.Add(finger);
            }
            else
            {
                finger.LastScreenPosition = finger.ScreenPosition;
                finger.ScreenPosition = pos;
                finger.Age += Time.unscaledDeltaTime;
            }
            if (held)
                return;
            finger.Set = false;
            float moved = (finger.ScreenPosition - finger.StartScreenPosition).magnitude;
            if (finger.Age >= TapThreshold)
                return;
            if (moved < TapMovement)
                Raise(OnFingerTap, finger);
            else if (moved >= SwipeThreshold)
                Raise(OnFingerSwipe, finger);
        }

        static void Raise(Action<LeanFinger> handlers, LeanFinger f)
        {
            try
            {
                handlers?.Invoke(f);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>One finger (here the mouse) on the screen, in pixels.</summary>
    public class LeanFinger
    {
        /// <summary>Seconds since the press.</summary>
        public float Age;
        /// <summary>Held this frame.</summary>
        public bool Set;
        /// <summary>Nothing is drawn, so no press starts over the GUI.</summary>
        public bool StartedOverGui;
        public Vector2 StartScreenPosition;
        public Vector2 LastScreenPosition;
        public Vector2 ScreenPosition;

        /// <summary>Movement since the last frame.</summary>
        public Vector2 ScreenDelta => ScreenPosition - LastScreenPosition;

        /// <summary>Movement from the press to now (the swipe).</summary>
        public Vector2 SwipeScreenDelta => ScreenPosition - StartScreenPosition;

        public Vector3 GetWorldPosition(float distance, Camera camera = null)
        {
            return ToWorld(ScreenPosition, distance, camera);
        }

        public Vector3 GetLastWorldPosition(float distance, Camera camera = null)
        {
            return ToWorld(LastScreenPosition, distance, camera);
        }

        public Vector3 GetWorldDelta(float distance, Camera camera = null)
        {
            return GetWorldPosition(distance, camera) - GetLastWorldPosition(distance, camera);
        }

        static Vector3 ToWorld(Vector2 screen, float distance, Camera camera)
        {
            camera = LeanTouch.GetCamera(camera);
            if (camera == null)
            {
                Debug.LogError("LeanFinger: no camera to find a world position with");
                return Vector3.zero;
            }
            return camera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, distance));
        }
    }

    public static class LeanGesture
    {
        /// <summary>The fingers' average movement in the world since the last frame.</summary>
        public static Vector3 GetWorldDelta(List<LeanFinger> fingers, float distance, Camera camera = null)
        {
            Vector3 total = Vector3.zero;
            int count = 0;
            foreach (LeanFinger f in fingers)
            {
                total += f.GetWorldDelta(distance, camera);
                count++;
            }
            return count > 0 ? total / count : Vector3.zero;
        }
    }
}
