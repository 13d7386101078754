// Stands in for Unity's Instantiate: a deep copy of a GameObject hierarchy and its components' fields,
// where references inside the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, Tuple<Vector3, Quaternion> place)
        {
            if (original is Component comp)
            {
                GameObject copy = (GameObject)Clone(comp.gameObject, parent, place);
                return copy.components[comp.gameObject.components.IndexOf(comp)];
            }
            if (!(original is GameObject source))
            {
                // Any other object, such as an asset, comes back as a new blank instance of its
                // type with only the name set, while Unity's Instantiate also copies its
                // serialized data.
                var asset = (Object)Activator.CreateInstance(original.GetType());
                asset.name = original.name + "(Clone)";
                return asset;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, pair.Value, from.GetType(), map);
            }
            if (place != null)
            {
                root.transform.position = place.Item1;
                root.transform.rotation = place.Item2;
            }
            if (parent != null)
                root.transform.SetParent(parent, place != null);
            if (root.activeInHierarchy)
                Engine.Activate(root);
            return root;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            if (source.transform is RectTransform rect)
            {
                copy.AddComponent<RectTransform>();
                var to = (RectTransform)copy.transform;
                // Only the size delta of a RectTransform is carried over, while Unity also copies
                // its anchors, pivot and other layout values.
                to.sizeDelta = rect.sizeDelta;
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                if (c is Behaviour b)
                    ((Behaviour)cc).enabledRaw = b.enabled;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            bool game = Placeholders.IsGameType(type);
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly && !game)
                        continue;
                    if (game && !Placeholders.IsSerialized(f))
                        continue;
                    f.SetValue(to, Copy(f.GetValue(from), map, 0));
                }
            }
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            // Delegates are passed on unchanged, so the copy shares a public Action field's value
            // with the original; Unity does not serialize delegate fields, so its copy would not
            // carry them over.
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (depth > 6)
                return value;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1)
                {
                    for (int i = 0; i < array.Length; i++)
                        copy.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            Type t = value.GetType();
            if (value is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                    copy.Add(Copy(item, map, depth + 1));
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null && !(value is IEnumerable))
            {
                object copy = Activator.CreateInstance(t);
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                {
                    foreach (FieldInfo f in b.GetFields(Fields))
                        f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
