// Instantiate's copying (UnityEngine stand-in): the whole tree is made anew, every component is
// created afresh and given the source's public and [SerializeField] fields; references that point
// inside the copied tree point at the copies, and arrays are copied.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component source && !(source is Transform))
                    foreach (FieldInfo f in Serialized(source.GetType()))
                        f.SetValue(pair.Value, Remap(f.GetValue(source), map));
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfField = source.activeSelfField;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            // Each Material not in the tree is copied anew here; Unity keeps a material reference
            // pointing at the same material.
            if (value is Material m) return new Material(m);
            if (value is Array a)
            {
                Array arr = (Array)a.Clone();
                for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                return arr;
            }
            // Lists and serializable class instances stay shared with the original here, while
            // Unity gives the clone its own copies.
            return value;
        }

        static FieldInfo[] Serialized(Type type)
        {
            if (fields.TryGetValue(type, out FieldInfo[] found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                               .Where(f => !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))));
            return fields[type] = list.ToArray();
        }
    }
}
