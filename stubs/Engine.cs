// Plain stand-in for the Unity engine's object model, messages, coroutines and frame loop. It is not
// Unity: it holds only what the scripts in src/ call and what example/ needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original);
        /// <summary>
        /// Only a GameObject in this queue is ever removed at the end of the frame; a queued
        /// component stays on its object, unlike Unity, which removes it.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);
        internal Object Copy() => (Object)MemberwiseClone();
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public bool activeSelf => active;
        /// <summary>Active with all its parents, in a scene that has finished loading.</summary>
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null ? !Engine.building : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            if (live) Engine.Wake(c);
            return c;
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        /// <summary>
        /// A message that no component has is passed over silently, unlike Unity, which by default
        /// logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                Engine.Call(c, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>Lets a copied component stop sharing its mutable state with the original.</summary>
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject != null && gameObject.live) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Starts the routine even on an inactive object and returns nothing, unlike Unity, which
        /// refuses to start it there and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Link(value);
                position = p;
                rotation = r;
                Engine.Refresh(gameObject);
            }
        }

        internal void Link(Transform newParent)
        {
            up?.children.Remove(this);
            up = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string childName) => children.FirstOrDefault(c => c.name == childName);

        public Vector3 position
        {
            get => up == null ? localPosition : up.TransformPoint(localPosition);
            set => localPosition = up == null ? value : up.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(localScale, p);

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Over(d.x, localScale.x), Over(d.y, localScale.y), Over(d.z, localScale.z));
        }

        static float Over(float a, float b) => b == 0 ? 0 : a / b;

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
    }

    /// <summary>
    /// The frame loop: scene loading, Awake/OnEnable/OnDisable on activation, Start, Update, coroutines
    /// and destruction at the end of the frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool building;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public float until;
            public int frame;
            public bool done;
        }

        /// <summary>Drops the current scene, builds the next with no messages, then activates it.</summary>
        public static void Load(Action build)
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            routines.Clear();
            destroyQueue.Clear();
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var o in objects.ToArray())
                if (o.transform.parent == null) Refresh(o);
        }

        /// <summary>Every object of the loaded scene, prefabs included.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        public static void Frame(float step)
        {
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = objects.Where(o => o.live).SelectMany(o => o.components).OfType<Behaviour>().ToArray();
            foreach (var b in behaviours)
            {
                if (b.started || !b.enabled || !b.gameObject.live) continue;
                b.started = true;
                if (Call(b, "Start") is IEnumerator body) StartCoroutine((MonoBehaviour)b, body);
            }
            foreach (var b in behaviours)
                if (b.started && b.enabled && b.gameObject.live) Call(b, "Update");
            Resume(r => r.frame < frameCount && !(r.wait is WaitForEndOfFrame) && Time.time >= r.until);
            EndFrame();
        }

        /// <summary>End of frame: coroutines waiting for it, then destruction.</summary>
        public static void EndFrame()
        {
            Resume(r => r.wait is WaitForEndOfFrame);
            foreach (var o in destroyQueue.ToArray())
                if (o is GameObject go && !go.destroyed) Remove(go);
            destroyQueue.Clear();
        }

        /// <summary>
        /// No OnDestroy message is sent to the removed objects' components, unlike Unity, which
        /// sends it to those that had been active.
        /// </summary>
        static void Remove(GameObject go)
        {
            go.active = false;
            Refresh(go);
            go.transform.Link(null);
            foreach (var t in Tree(go.transform)) { t.destroyed = true; objects.Remove(t); }
        }

        static IEnumerable<GameObject> Tree(Transform t) =>
            new[] { t.gameObject }.Concat(t.children.ToArray().SelectMany(Tree));

        /// <summary>Sends Awake/OnEnable or OnDisable where the object's active state has changed.</summary>
        internal static void Refresh(GameObject go)
        {
            bool now = go.activeInHierarchy;
            if (now == go.live) return;
            go.live = now;
            foreach (var c in go.components.ToArray())
            {
                if (now) Wake(c);
                else
                {
                    if (c is Behaviour b && b.enabled) Call(c, "OnDisable");
                    foreach (var r in routines) if (r.owner == c) r.done = true;
                }
                if (go.live != now) return;
            }
            foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!c.awake)
            {
                c.awake = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
        }

        /// <summary>The method a message of that name reaches, private ones and base classes' too.</summary>
        public static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a method by name; missing trailing arguments take their defaults.</summary>
        public static object Call(Component c, string name, params object[] args)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return null;
            var all = m.GetParameters().Select((p, i) => i < args.Length ? args[i] : p.DefaultValue).ToArray();
            try { return m.Invoke(c, all); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                r.done = true;
                return;
            }
            r.wait = r.body.Current;
            r.frame = frameCount;
            r.until = r.wait is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static void Resume(Func<Routine, bool> ready)
        {
            foreach (var r in routines.ToArray())
                if (!r.done && ready(r)) Advance(r);
            routines.RemoveAll(r => r.done);
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(source, map);
            copy.name += "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                if (!(c is Transform)) Remap(c, map);
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                // Every field of the component is copied as it stands, private unserialized ones
                // too, and a List field stays shared with the original, unlike Unity, which copies
                // serialized fields only and gives the copy its own lists.
                var k = go.Attach((Component)c.Copy());
                k.awake = k.started = false;
                k.Cloned();
                map[c] = k;
            }
            foreach (var child in source.transform.children)
                Clone(child.gameObject, map).transform.Link(go.transform);
            return go;
        }

        /// <summary>Fields that point inside the copied hierarchy are pointed at the copy.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (value is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
