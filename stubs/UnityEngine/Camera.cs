// Stands in for Unity's Camera and Screen: the screen is 1080 x 1920; a camera holds its settings and
// maps screen points to the world (orthographic exactly, perspective by its field of view).
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        /// <summary>The vertical field of view in degrees.</summary>
        public float fieldOfView { get; set; } = 60f;

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The first active camera tagged "MainCamera", else the first active camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.objects.ToArray())
                {
                    if (go.destroyed || !go.activeInHierarchy)
                        continue;
                    foreach (Component c in go.components)
                    {
                        if (!(c is Camera cam) || cam.destroyed || !cam.enabled)
                            continue;
                        if (go.CompareTag("MainCamera"))
                            return cam;
                        if (first == null)
                            first = cam;
                        break;
                    }
                }
                return first;
            }
        }

        /// <summary>Half the view's height at the given distance in front of the camera.</summary>
        float HalfHeight(float distance)
        {
            if (orthographic)
                return orthographicSize;
            return (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0) * distance;
        }

        /// <summary>A screen point in pixels, z its distance in front of the camera, to the world.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = (position.x / Screen.width - 0.5f) * 2f;
            float ny = (position.y / Screen.height - 0.5f) * 2f;
            float half = HalfHeight(position.z);
            var local = new Vector3(nx * half * aspect, ny * half, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>A world point to pixels on the screen, z its distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = HalfHeight(local.z);
            if (half == 0f)
                return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, local.z);
            float nx = local.x / (half * aspect);
            float ny = local.y / half;
            return new Vector3((nx * 0.5f + 0.5f) * Screen.width, (ny * 0.5f + 0.5f) * Screen.height, local.z);
        }
    }
}
