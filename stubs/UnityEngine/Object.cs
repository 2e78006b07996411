// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform). No rendering; it keeps the state the
// game's scripts read and runs their lifecycle through Runtime.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objName = "";
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed;
            bool bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Copy(original, null); }
        public static Object Instantiate(Object original) { return Clone.Copy(original, null); }

        public static void Destroy(Object obj) { Runtime.Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { Runtime.Destroy(obj, t); }
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            var found = new List<T>();
            foreach (var go in Runtime.objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components) if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        private Transform trans;

        public string tag = "Untagged";
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            trans = rect ? new RectTransform() : new Transform();
            trans.go = this;
            components.Add(trans);
            Runtime.objects.Add(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Runtime.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Runtime.Added(mb);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default(T); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform child in trans.children)
            {
                t = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (t != null) return t;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        private void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components) if (c is T t) list.Add(t);
            foreach (Transform child in trans.children) child.gameObject.Collect(list, includeInactive);
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name)
        {
            // Compares the whole name only, so a path such as "Parent/Child", which Unity follows
            // down the hierarchy, matches nothing unless an object carries that exact name.
            foreach (var go in Runtime.objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        private bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb && go.activeInHierarchy && mb.awoken) Runtime.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return on && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Runtime.Routine> routines = new List<Runtime.Routine>();

        public void Invoke(string methodName, float time) { Runtime.Schedule(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.Schedule(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Runtime.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Runtime.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Runtime.Routine { owner = this };
            r.stack.Push(routine);
            routines.Add(r);
            Runtime.Step(r);
            return new Coroutine { routine = r };
        }

    }

    public class Coroutine { internal Runtime.Routine routine; }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentT;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        /// <summary>
        /// World position applies only the parents' offsets and scales, with no rotation as Unity's
        /// Transform has; setting it divides by the parent's scale, and an axis with zero scale
        /// gives a local 0 there.
        /// </summary>
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set { localPosition = parentT == null ? value : Div(value - parentT.position, parentT.lossyScale); }
        }

        private static Vector3 Div(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Vector3 scale = lossyScale;
            bool was = go.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                localScale = p == null ? scale : Div(scale, p.lossyScale);
            }
            if (was != go.activeInHierarchy) Runtime.ActiveChanged(go, !was);
        }

        public void Translate(Vector3 translation) { position = position + translation; }

        /// <summary>
        /// Looks only at direct children by exact name; Unity's Transform.Find also follows
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (var c in children) if (c.name == n) return c;
            return null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
}
