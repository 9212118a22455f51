// Stand-in for Unity's UnityEngine.GameObject: a named node holding a Transform and components, with active state.
// A placeholder (an asset or scene that is not shipped) makes the children and components asked of it, and a
// placeholder UI object has the screen's size; a game component made there has its references to Unity's components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool inScene;
        internal bool placeholder;
        internal bool keepOnLoad;
        internal bool selfActive = true;
        internal bool undecided;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true, false, false) { }

        internal GameObject(string name, bool inScene, bool placeholder, bool rect)
        {
            this.name = name;
            this.inScene = inScene;
            this.placeholder = placeholder;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            // a placeholder UI object has the screen's size (what only its prefab would give it)
            if (placeholder && rect) ((RectTransform)tr).sizeDelta = new Vector2(Screen.width, Screen.height);
            components.Add(tr);
            if (inScene) PlayerLoop.roots.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get { return selfActive && (tr.parentTr == null || tr.parentTr.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            undecided = false;
            if (selfActive == value) return;
            ChangeActivation(() => selfActive = value);
        }

        // Runs a change of the tree and then sends Awake/OnEnable or OnDisable to the scripts whose active state changed.
        internal void ChangeActivation(Action change)
        {
            var nodes = new List<GameObject>();
            Collect(nodes, true);
            var before = nodes.ConvertAll(n => n.activeInHierarchy);
            change();
            if (!inScene) return;
            for (int i = 0; i < nodes.Count; i++)
            {
                bool now = nodes[i].activeInHierarchy;
                if (now == before[i] || nodes[i].destroyed) continue;
                foreach (var c in nodes[i].components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (now)
                    {
                        if (!mb.awoken) { mb.awoken = true; mb.SendMessageLocal("Awake"); }
                        if (mb.enabled && !mb.destroyed) mb.SendMessageLocal("OnEnable");
                    }
                    else
                    {
                        if (mb.enabled && mb.awoken) mb.SendMessageLocal("OnDisable");
                        foreach (var co in PlayerLoop.coroutines) if (co.owner == mb) co.done = true;
                    }
                }
            }
        }

        internal void Collect(List<GameObject> into, bool includeInactive)
        {
            if (!includeInactive && !selfActive) return;
            into.Add(this);
            foreach (var child in tr.children) child.go.Collect(into, includeInactive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(tr is RectTransform)) tr.BecomeRect();
                return tr;
            }
            if (type.Namespace == "UnityEngine.UI" && !(tr is RectTransform)) tr.BecomeRect();
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && inScene && activeInHierarchy)
            {
                mb.awoken = true;
                mb.SendMessageLocal("Awake");
                if (mb.enabled && !mb.destroyed) mb.SendMessageLocal("OnEnable");
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            // Unity's GetComponent never adds a component and gives null when none is found; here
            // a placeholder makes the missing component, wires it and returns it.
            if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return Wire(AddComponent(type));
            return null;
        }

        // A game component made inside a placeholder misses the prefab's wiring: its public references to Unity's own
        // components (a Text, an Image) left empty after Awake are made on a placeholder child named after the field;
        // a reference to a GameObject or a game component takes the child of its name already in place (as a shipped
        // view holds it).
        Component Wire(Component c)
        {
            if (c.GetType().Assembly == typeof(Component).Assembly) return c;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null || f.FieldType.IsAbstract) continue;
                bool unity = f.FieldType.Assembly == typeof(Component).Assembly;
                if (unity && typeof(Component).IsAssignableFrom(f.FieldType))
                    f.SetValue(c, tr.Find(f.Name).gameObject.GetComponent(f.FieldType));
                else if ((f.FieldType == typeof(GameObject) || !unity && typeof(Component).IsAssignableFrom(f.FieldType))
                         && tr.FindExisting(f.Name) is Transform shipped)
                    f.SetValue(c, f.FieldType == typeof(GameObject) ? shipped.gameObject : shipped.gameObject.GetComponent(f.FieldType));
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var found = GetComponentsInChildren<T>(false);
            if (found.Length > 0) return found[0];
            return placeholder ? GetComponent<T>() : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var nodes = new List<GameObject>();
            if (includeInactive || activeInHierarchy) Collect(nodes, includeInactive);
            var list = new List<T>();
            foreach (var n in nodes)
                foreach (var c in n.components)
                    if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentTr)
                foreach (var c in t.go.components)
                    if (c is T found) return found;
            // a placeholder prefab not placed anywhere yet stands for its whole prefab: it answers as GetComponent
            if (placeholder && tr.parentTr == null) return GetComponent<T>();
            return default(T);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Transform) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.enabled && activeInHierarchy) mb.SendMessageLocal("OnDisable");
                mb.SendMessageLocal("OnDestroy");
            }
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            var nodes = new List<GameObject>();
            Collect(nodes, true);
            foreach (var n in nodes)
                foreach (var c in n.components)
                    if (c is MonoBehaviour mb && mb.awoken && mb.enabled && n.activeInHierarchy && n.inScene)
                        mb.SendMessageLocal("OnDisable");
            foreach (var n in nodes)
                foreach (var c in n.components)
                    if (c is MonoBehaviour mb && mb.awoken && n.inScene)
                        mb.SendMessageLocal("OnDestroy");
            if (tr.parentTr != null) tr.parentTr.children.Remove(tr);
            tr.parentTr = null;
            PlayerLoop.roots.Remove(this);
            foreach (var n in nodes)
            {
                n.destroyed = true;
                foreach (var c in n.components) c.destroyed = true;
            }
        }

        // Finds an active object by name, or by path "root/child/...".
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (var root in PlayerLoop.roots.ToArray())
            {
                if (!root.activeSelf) continue;
                if (parts.Length > 1)
                {
                    if (root.name != parts[0]) continue;
                    Transform t = root.tr.FindExisting(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.go.activeInHierarchy) return t.go;
                    continue;
                }
                var nodes = new List<GameObject>();
                root.Collect(nodes, false);
                foreach (var n in nodes)
                    if (n.name == name) return n;
            }
            return null;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Only an empty object with the primitive's name is made here; Unity's primitives also
            // come with a mesh filter, a mesh renderer and a collider.
            return new GameObject(type.ToString());
        }
    }
}
