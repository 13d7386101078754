// Stands in for Unity's renderers (Renderer, SpriteRenderer, MeshRenderer, SkinnedMeshRenderer):
// holders of what is set; nothing is drawn. A renderer that is enabled on an active object counts as
// visible, and once a frame its object's scripts get OnBecameVisible / OnBecameInvisible when that
// changes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        static readonly List<Renderer> all = new List<Renderer>();

        static Renderer()
        {
            Engine.LateStep += NotifyVisibility;
        }

        /// <summary>Per-renderer state that a copy made by Instantiate must not share.</summary>
        sealed class State
        {
            public bool visible;
            public Material instance;
        }

        // readonly: Instantiate leaves it out, so a copy starts unseen and with no instance material
        readonly State state = new State();
        bool shown = true;
        Material shared;

        public Renderer()
        {
            all.Add(this);
        }

        public bool enabled
        {
            get { return shown; }
            set { shown = value; }
        }

        public bool isVisible => shown && !destroyed && gameObject != null && gameObject.activeInHierarchy;

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; }
        }

        /// <summary>This renderer's own material: the first read copies the shared one (as "X (Instance)"); a
        /// material set here is used as it is.</summary>
        public Material material
        {
            get
            {
                if (shared != null && ReferenceEquals(shared, state.instance))
                    return shared;
                Material copy = shared != null ? new Material(shared) : new Material();
                copy.name = (shared != null ? shared.name : "Default-Material") + " (Instance)";
                shared = copy;
                state.instance = copy;
                return copy;
            }
            set
            {
                shared = value;
                state.instance = value;
            }
        }

        static void NotifyVisibility()
        {
            foreach (Renderer r in all.ToArray())
            {
                if (r.destroyed)
                {
                    all.Remove(r);
                    continue;
                }
                if (ReferenceEquals(r.gameObject, null))
                    continue;
                bool now = r.isVisible;
                if (now == r.state.visible)
                    continue;
                r.state.visible = now;
                foreach (Component c in r.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour && !c.destroyed)
                        Messages.Send(c, now ? "OnBecameVisible" : "OnBecameInvisible", null);
                }
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        Sprite shownSprite;

        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }

        /// <summary>Setting a sprite takes on its size, as in Unity's simple draw mode.</summary>
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        public Sprite sprite
        {
            get { return shownSprite; }
            set
            {
                shownSprite = value;
                if (value != null)
                    size = new Vector2(value.bounds.size.x, value.bounds.size.y);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}

namespace UnityEngine.Rendering
{
    // src names the namespace in a using
    public enum ShadowCastingMode
    {
        Off
    }
}
