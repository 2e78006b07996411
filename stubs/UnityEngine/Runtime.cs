// Stand-in for the part of the Unity player that runs scripts: the frame loop (Start, Update,
// Invoke, coroutines, end-of-frame Destroy and scene loads) and Instantiate's deep copy.
// Runtime.Frame and Runtime.scenes are the host's entry: Unity runs its player loop itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float time; public float repeat; }
        internal class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly HashSet<GameObject> keep = new HashSet<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        private static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        private static bool building;
        private static string nextScene;

        /// <summary>Host entry: the scene builders, by scene name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Host entry: what the scripts threw; Unity logs it and goes on with the frame.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>The scene now loaded.</summary>
        public static string sceneName { get; private set; }

        /// <summary>Host entry: destroys everything and builds the named scene now.</summary>
        public static void Load(string name)
        {
            foreach (var go in objects.ToArray())
                if (!keep.Contains(go)) Kill(go);
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            doomed.Clear();
            sceneName = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (var mb in pendingAwake.ToArray()) Wake(mb);
            pendingAwake.Clear();
        }

        internal static void LoadLater(string name) { nextScene = name; }

        /// <summary>Host entry: runs one frame of Start, Update, Invoke and coroutines.</summary>
        public static void Frame()
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.isActiveAndEnabled) continue;
                if (!mb.started) { mb.started = true; Call(mb, "Start"); }
            }
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.isActiveAndEnabled || !mb.started) continue;
                Call(mb, "Update");
            }
            Time.time += Time.deltaTime;
            foreach (var inv in invokes.ToArray())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.time > Time.time + 1e-4f || !invokes.Contains(inv)) continue;
                if (inv.repeat < 0) invokes.Remove(inv); else inv.time += inv.repeat;
                Call(inv.owner, inv.method);
            }
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                foreach (var r in mb.routines.ToArray()) if (mb.routines.Contains(r)) Step(r);
            }
            foreach (var pair in doomed.ToArray())
            {
                if (pair.Value > Time.time + 1e-4f) continue;
                doomed.Remove(pair);
                if (pair.Key is GameObject g) Kill(g);
                else if (pair.Key is Component c && !c.destroyed) { c.destroyed = true; c.go.components.Remove(c); }
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            Input.EndFrame();
            if (nextScene != null)
            {
                string n = nextScene;
                nextScene = null;
                Load(n);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>
        /// Marks the object, its children and their components destroyed without calling OnDisable
        /// or OnDestroy, which Unity calls on the scripts it destroys.
        /// </summary>
        private static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform) Kill(child.gameObject);
            foreach (var c in go.components) c.destroyed = true;
            foreach (var c in go.components) if (c is MonoBehaviour mb) mb.routines.Clear();
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.destroyed = true;
        }

        internal static void Added(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            if (building) pendingAwake.Add(mb);
            else if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building) return;
            foreach (var c in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                bool below = true;
                for (Transform t = c.transform; t != go.transform && below; t = t.parent) below = t.gameObject.activeSelf;
                if (!below) continue;
                if (nowActive) Wake(c);
                else if (c.awoken && c.enabled)
                {
                    c.routines.Clear();
                    Call(c, "OnDisable");
                }
            }
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                object cur = top.Current;
                if (cur is WaitUntil wu && !wu.predicate()) return;
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); r.stack.Clear(); break; }
                if (!more) { r.stack.Pop(); continue; }
                cur = top.Current;
                if (cur is IEnumerator inner) { r.stack.Push(inner); continue; }
                if (cur is WaitUntil w && w.predicate()) continue;
                // Any other yielded value, including the Coroutine that StartCoroutine returns,
                // resumes next frame, where Unity would wait for that coroutine to finish.
                return;
            }
            r.owner.routines.Remove(r);
        }

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        /// <summary>Host entry: logs an exception of the scripts and keeps it in errors.</summary>
        public static void Report(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e);
        }

        private static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[(type, name)] = found;
            return found;
        }
    }

    internal static class Clone
    {
        internal static Object Copy(Object original, Transform parent)
        {
            GameObject src = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Shell(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component from && !(from is Transform)) Fields(from, (Component)pair.Value, map);
            copy.transform.SetParent(parent, false);
            if (parent == null) copy.transform.position = src.transform.position;
            foreach (var mb in copy.GetComponentsInChildren<MonoBehaviour>(true)) Runtime.Added(mb);
            return map[original];
        }

        private static GameObject Shell(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform);
            go.tag = src.tag;
            go.active = src.active;
            map[src] = go;
            Transform t = go.transform;
            map[src.transform] = t;
            t.localPosition = src.transform.localPosition;
            t.localScale = src.transform.localScale;
            foreach (var comp in src.components)
            {
                if (comp is Transform) continue;
                var nc = (Component)Activator.CreateInstance(comp.GetType(), true);
                nc.go = go;
                go.components.Add(nc);
                map[comp] = nc;
            }
            foreach (Transform child in src.transform)
            {
                GameObject cc = Shell(child.gameObject, map);
                cc.transform.SetParent(t, false);
            }
            return go;
        }

        private static void Fields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    // Private fields of types that have a namespace are copied even without
                    // [SerializeField], while Unity copies only serialized fields.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t.Namespace == null) continue;
                    f.SetValue(to, Value(f.GetValue(from), map));
                }
            }
        }

        private static object Value(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return !ReferenceEquals(o, null) && map.TryGetValue(o, out var m) ? m : v;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(Value(na.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) nl.Add(Value(e, map));
                return nl;
            }
            // Any other reference, such as a plain class instance or a dictionary, is shared
            // between original and clone; Unity's Instantiate gives the clone its own copies of
            // serializable class instances and does not copy dictionaries.
            return v;
        }
    }
}
