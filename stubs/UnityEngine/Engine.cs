// Stand-in for the Unity engine: the player loop the host drives. One running scene; each frame runs
// FixedUpdate, the 2D trigger check, Update, due coroutines and invokes, then pending destroys and a
// pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        public static int Frame { get; private set; }
        public static double Now => Frame / 60.0;
        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }
        /// <summary>Exceptions thrown by scripts: logged and passed over, as the player does.</summary>
        public static readonly List<string> Errors = new List<string>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        static bool loading;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public string name; public double until; public int frame; }
        class Call { public MonoBehaviour owner; public string method; public double at; public float repeat; }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Call> calls = new List<Call>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void AddScene(string name, Action build) => scenes[name] = build;
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        /// <summary>A fresh run: saved data, input and logged errors are cleared.</summary>
        public static void Reset()
        {
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Errors.Clear();
            QuitRequested = false;
        }

        /// <summary>Loads a scene at once, as the player does at start.</summary>
        public static void Load(string name)
        {
            pendingScene = name;
            LoadPending();
        }

        /// <summary>Takes a template out of the scene: never updated, never colliding, copied active.</summary>
        public static GameObject Prefab(GameObject template)
        {
            foreach (Transform t in template.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.inScene = false;
                objects.Remove(t.gameObject);
            }
            return template;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            Frame++;
            Input.NextFrame();
            // FixedUpdate runs exactly once per frame here, on the same 1/60 s step. Unity runs it
            // on its own fixed step (0.02 s by default), so a Unity frame may have none or
            // several.
            foreach (MonoBehaviour b in LiveBehaviours()) Tick(b, "FixedUpdate");
            Triggers();
            foreach (MonoBehaviour b in LiveBehaviours()) Tick(b, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && r.frame < Frame && Now >= r.until - 1e-6) Resume(r);
            }
            foreach (Call c in calls.ToArray())
            {
                if (!calls.Contains(c) || Now < c.at - 1e-6) continue;
                if (c.repeat > 0f) c.at += c.repeat; else calls.Remove(c);
                Send(c.owner, c.method);
            }
            foreach (var d in destroys.ToArray())
            {
                if (Now >= d.at - 1e-6)
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
            }
            LoadPending();
        }

        /// <summary>Start comes before a behaviour's first FixedUpdate or Update.</summary>
        static void Tick(MonoBehaviour b, string message)
        {
            if (b.destroyed || !b.live || !b.gameObject.activeInHierarchy) return;
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
            Send(b, message);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b && b.live) list.Add(b);
                }
            }
            return list;
        }

        static void LoadPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build.");
                return;
            }
            foreach (GameObject go in objects) Flag(go);
            objects.Clear();
            routines.Clear();
            calls.Clear();
            destroys.Clear();
            contacts.Clear();
            SceneName = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy) Wake(go);
            }
            SceneManager.Loaded();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Added(GameObject go)
        {
            if (!loading && go.inScene && go.activeInHierarchy) Wake(go);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (loading || !go.inScene || go.destroyed) return;
            if (!wasActive && go.activeInHierarchy) Activate(go);
            if (wasActive && !go.activeInHierarchy) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour b) || loading || !b.awoken || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
            b.live = b.isEnabled;
            Send(b, b.live ? "OnEnable" : "OnDisable");
        }

        /// <summary>First activation runs Awake; every activation of an enabled behaviour runs OnEnable.</summary>
        static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.isEnabled && !b.live && !b.destroyed && go.activeInHierarchy)
                {
                    b.live = true;
                    Send(b, "OnEnable");
                }
            }
        }

        static void Activate(GameObject go)
        {
            Wake(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active) Activate(child.gameObject);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                routines.RemoveAll(r => ReferenceEquals(r.owner, b));
                if (!b.live) continue;
                b.live = false;
                Send(b, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active) Deactivate(child.gameObject);
            }
        }

        internal static void Send(Component target, string message, object argument = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (argument == null ? 0 : 1));
                }
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                object result = method.Invoke(target, argument == null ? null : new[] { argument });
                if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)target, routine);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(type.Name + "." + message + ": " + e.InnerException);
                Console.Error.WriteLine(type.Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string name) =>
            StartCoroutine(owner, (IEnumerator)owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(owner, null), name);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name = null)
        {
            var r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Resume(r);
            return new Coroutine();
        }

        static void Resume(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e)
            {
                Errors.Add(r.owner.GetType().Name + " coroutine: " + e);
                Console.Error.WriteLine(r.owner.GetType().Name + " coroutine: " + e);
                more = false;
            }
            if (!more || !routines.Contains(r))
            {
                routines.Remove(r);
                return;
            }
            r.frame = Frame;
            // Only WaitForSeconds is honoured here: any other yielded value, a yielded Coroutine
            // included, waits just one frame. Unity waits for a yielded coroutine to finish.
            r.until = r.body.Current is WaitForSeconds wait ? Now + wait.seconds : Now;
        }

        /// <summary>Stops that enumerator, the coroutines started under that name, or with neither all of them.</summary>
        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator body, string name = null) =>
            routines.RemoveAll(r => ReferenceEquals(r.owner, owner) && (name != null ? r.name == name : body == null || r.body == body));

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) =>
            calls.Add(new Call { owner = owner, method = method, at = Now + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour owner) =>
            calls.RemoveAll(c => ReferenceEquals(c.owner, owner));

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) destroys.Add((obj, Now + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                go.transform.SetParent(null, true);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            Flag(go);
            objects.Remove(go);
            routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, go));
            calls.RemoveAll(c => ReferenceEquals(c.owner.gameObject, go));
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
        }

        static void Flag(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        /// <summary>
        /// Copies the whole tree and its components; references to parts of the copied tree point at
        /// the copies. Copies of an active original come out active and get Awake/OnEnable at once.
        /// </summary>
        internal static T Instantiate<T>(T original, Vector3 position) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = CopyTree(source, null, map, pairs);
            foreach (var (from, to) in pairs)
            {
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every field not marked NonSerialized is copied here, private ones
                        // included. Unity copies only serialized fields, which are public ones and
                        // those marked SerializeField, and leaves other private fields at their
                        // defaults.
                        if (!f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
            copy.transform.position = position;
            if (!loading && copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name + (parent == null ? "(Clone)" : ""), source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.active = source.active;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.eulerAngles = source.transform.eulerAngles;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType());
                clone.gameObject = go;
                go.components.Add(clone);
                map[c] = clone;
                pairs.Add((c, clone));
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Each enabled collider on an active object is an axis-aligned box scaled by its object's
        /// scale; pairs where one side has a Rigidbody2D get Enter, Stay and Exit on both sides.
        /// </summary>
        static void Triggers()
        {
            var colliders = new List<(Collider2D c, Vector2 min, Vector2 max, bool body)>();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                // Only a Rigidbody2D on the collider's own object counts here. In Unity, a
                // collider on a child also belongs to a Rigidbody2D on a parent and reports to it.
                bool body = go.GetComponent<Rigidbody2D>() != null;
                foreach (Component comp in go.components)
                {
                    if (!(comp is Collider2D c) || !c.isEnabled) continue;
                    c.Extent(out Vector2 center, out Vector2 size);
                    Vector3 scale = go.transform.localScale;
                    Vector3 p = go.transform.position;
                    var half = new Vector2(Math.Abs(size.x * scale.x) / 2f, Math.Abs(size.y * scale.y) / 2f);
                    var mid = new Vector2(p.x + center.x * scale.x, p.y + center.y * scale.y);
                    colliders.Add((c, mid - half, mid + half, body));
                }
            }
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    // No isTrigger test is made, so any overlapping pair with a Rigidbody2D gets
                    // trigger messages. Unity sends trigger messages only when one of the two
                    // colliders is a trigger, and collision messages otherwise.
                    if (ReferenceEquals(a.c.gameObject, b.c.gameObject) || !(a.body || b.body)) continue;
                    if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y) continue;
                    touching.Add(a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c));
                }
            }
            foreach (var pair in touching) Touch(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in contacts)
            {
                if (!touching.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed) Touch(pair, "OnTriggerExit2D");
            }
            contacts = touching;
        }

        static void Touch((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (Component c in pair.a.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour m && m.awoken) Send(m, message, pair.b);
            }
            foreach (Component c in pair.b.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour m && m.awoken) Send(m, message, pair.a);
            }
        }

        internal static Camera MainCamera()
        {
            foreach (GameObject go in objects)
            {
                // Only the object's activity is checked here, not whether the Camera component is
                // enabled, while Unity's Camera.main takes the first enabled camera tagged
                // MainCamera.
                if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera cam) return cam;
            }
            return null;
        }
    }
}
