// Stand-in for the copying done by Unity's Object.Instantiate: the GameObject tree is copied node by node, and each
// component's serialized fields are copied by reflection, references into the copied tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Clone(Object original)
        {
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyNode(srcGo, map, pairs);
            root.name = srcGo.name + "(Clone)";
            foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map, 0);

            var nodes = new List<GameObject>();
            root.Collect(nodes, true);
            foreach (var n in nodes) n.inScene = true;
            PlayerLoop.roots.Add(root);
            foreach (var n in nodes)
            {
                if (!n.activeInHierarchy) continue;
                foreach (var c in n.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    mb.awoken = true;
                    mb.SendMessageLocal("Awake");
                    if (mb.enabled && !mb.destroyed) mb.SendMessageLocal("OnEnable");
                }
            }
            return (Object)map[original];
        }

        static GameObject CopyNode(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name, false, src.placeholder, src.tr is RectTransform);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.selfActive = src.activeSelf;
            map[src] = dst;
            foreach (var c in src.components)
            {
                Component nc = c is Transform ? dst.tr : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    nc.go = dst;
                    dst.components.Add(nc);
                }
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (var child in src.tr.children)
            {
                GameObject cc = CopyNode(child.go, map, pairs);
                cc.tr.parentTr = dst.tr;
                dst.tr.children.Add(cc.tr);
            }
            return dst;
        }

        // Engine types keep their whole state; script types their public, writable, serializable fields, as Unity does.
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (t == typeof(Transform) && (f.Name == "parentTr" || f.Name == "children")) continue;
                    // Private script fields are not copied even when marked SerializeField, where
                    // Unity's Instantiate copies them too.
                    if (t.Assembly != engine && (!f.IsPublic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !Serializable(f.FieldType))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.Assembly == engine || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is Delegate) return null;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            Type t = v.GetType();
            // Past eight levels of nesting the reference is shared with the original instead of
            // copied, where Unity's serializer stops at its own depth limit and does not carry
            // deeper data over.
            if (t.IsValueType || v is string || depth > 8) return v;
            if (v is Array arr)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                    if (!(item is Delegate)) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (t.Assembly == engine || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly))
            {
                object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }
    }
}
