// Stands in for Unity's SceneManager: a scene is built by a builder the host registers for its name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => name != null;
        public bool IsValid() { return name != null; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> order = new List<string>();
        static Scene active;
        static string pending;
        static AsyncOperation pendingOp;
        static int asyncFrames;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The host registers each scene's builder, in build order.</summary>
        public static void Register(string name, Action builder)
        {
            builders[name] = builder;
            if (!order.Contains(name))
                order.Add(name);
        }

        public static int sceneCountInBuildSettings => order.Count;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            pending = sceneName;
            pendingOp = null;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(order[sceneBuildIndex]);
        }

        /// <summary>Reports progress over a few frames, then loads at the end of a frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            pending = sceneName;
            pendingOp = new AsyncOperation();
            asyncFrames = 0;
            return pendingOp;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(order[sceneBuildIndex]);
        }

        internal static void EndOfFrame()
        {
            if (pending == null)
                return;
            if (pendingOp != null)
            {
                asyncFrames++;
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
            active = new Scene { name = name, buildIndex = order.IndexOf(name) };
            Time.LevelLoaded();
            build();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = default(Scene);
            pending = null;
            pendingOp = null;
        }
    }
}
