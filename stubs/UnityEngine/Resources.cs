// Stands in for Unity's Resources and its asset types: a TextAsset is a file under the output's
// Resources/ folder; every other asset is a blank placeholder named by its path (missing art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object))
            {
                string file = FindFile(path);
                if (file != null)
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                if (systemTypeInstance == typeof(TextAsset))
                    return null;
            }
            // Unlike Unity, which returns the one stored prefab asset or null when there is none,
            // each call here makes a new blank GameObject, whatever the path.
            if (systemTypeInstance == typeof(GameObject))
            {
                // a prefab: a blank object kept off the scene under an inactive holder
                var prefab = new GameObject(Path.GetFileName(path));
                prefab.transform.SetParent(PrefabHolder(), false);
                return prefab;
            }
            Type t = systemTypeInstance == typeof(Object) ? typeof(Object) : systemTypeInstance;
            if (t.IsAbstract || typeof(Component).IsAssignableFrom(t))
                return null;
            // Any other concrete asset type comes back as a new blank instance even when no asset
            // exists at the path, where Unity's Resources.Load gives null.
            var asset = (Object)Activator.CreateInstance(t);
            asset.name = Path.GetFileName(path);
            return asset;
        }

        static Transform holder;

        static Transform PrefabHolder()
        {
            if (holder == null)
            {
                var go = new GameObject("Resources");
                go.SetActive(false);
                Object.DontDestroyOnLoad(go);
                holder = go.transform;
            }
            return holder;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return null;
            string stem = Path.GetFileName(full);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem || Path.GetFileName(f) == stem);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; } = new Texture2D();
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(texture.width / 100f, texture.height / 100f, 0));
    }

    public class AudioClip : Object
    {
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static Shader Find(string name)
        {
            // This always gives a new shader of that name; Unity gives null for a name it does not
            // find.
            return new Shader { name = name };
        }

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
                ids[name] = id = ids.Count + 1;
            return id;
        }

        internal static string NameOf(int id)
        {
            return ids.FirstOrDefault(p => p.Value == id).Key;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            values = new Dictionary<string, object>(source.values);
            name = source.name;
        }

        public Shader shader { get; set; }
        public void SetFloat(int id, float value) { values[Shader.NameOf(id)] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0f; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
        }
    }
}
