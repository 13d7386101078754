// Stands in for Unity's SceneManager: a scene is built by a builder the host registers for its name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        static string pending;
        static AsyncOperation pendingOp;
        static int asyncFrames;

        /// <summary>The host registers each scene's builder.</summary>
        public static void Register(string name, Action builder)
        {
            builders[name] = builder;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            pending = sceneName;
            pendingOp = null;
        }

        /// <summary>Reports progress over a few frames, then loads at the end of a frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            pending = sceneName;
            pendingOp = new AsyncOperation();
            asyncFrames = 0;
            return pendingOp;
        }

        internal static void EndOfFrame()
        {
            if (pending == null)
                return;
            if (pendingOp != null)
            {
                asyncFrames++;
                // Progress climbs by 0.1 at each end of frame and the scene loads at the ninth.
                // This is a fixed pace, unlike Unity's, which follows the real load.
                pendingOp.progress = Mathf.Min(0.9f, asyncFrames * 0.1f);
                if (pendingOp.progress < 0.9f || !pendingOp.allowSceneActivation)
                    return;
            }
            string name = pending;
            AsyncOperation op = pendingOp;
            pending = null;
            pendingOp = null;
            Load(name);
            op?.Complete();
        }

        static void Load(string name)
        {
            // An unregistered name throws here, at the end of the frame, where Unity only logs an
            // error and keeps the current scene.
            if (!builders.TryGetValue(name, out Action build))
                throw new ArgumentException("Scene '" + name + "' has no builder");
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || go.transform.parent != null || go.keepOnLoad)
                    continue;
                GameObject owner = go.placeholderOwner;
                if (owner != null && !owner.destroyed && owner.transform.root.gameObject.keepOnLoad)
                    continue;
                Engine.DestroyNow(go);
            }
            active = new Scene { name = name };
            build();
        }

        internal static void Reset()
        {
            active = default(Scene);
            pending = null;
            pendingOp = null;
        }
    }
}
