// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }

        public static void Destroy(Object obj) => Host.pendingDestroy.Add(obj);

        public static void DontDestroyOnLoad(Object obj) =>
            ((obj as GameObject) ?? ((Component)obj).gameObject).transform.root.gameObject.keep = true;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the name alone; Unity's Object.ToString puts the type in brackets after the name,
        /// so text built from objects here is shorter than in the engine.
        /// </summary>
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool self = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            all.Add(this);
            foreach (var type in types.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            var live = Host.Live(Tree());
            self = value;
            if (value) foreach (var b in Tree().SelectMany(g => g.components.OfType<Behaviour>()).ToList()) b.Wake();
            else foreach (var b in live) b.Call("OnDisable");
        }

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree())).ToList();

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.m_Type0) == null) AddComponent(need.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>
        /// Compares the whole name only; Unity's GameObject.Find also takes a path containing '/'
        /// and walks the hierarchy by it.
        /// </summary>
        public static GameObject Find(string name) =>
            all.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName) => Host.Send(this, methodName, null, false, true);
        public void SendMessage(string methodName, object value) => Host.Send(this, methodName, value, true, true);
        public void SendMessage(string methodName, object value, SendMessageOptions options) =>
            Host.Send(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;
        public bool enabled
        {
            get => on;
            set
            {
                // Only OnDisable is sent by this setter; Unity also sends OnEnable when a
                // behaviour is switched on while its object is active in the hierarchy.
                if (on == value) return;
                var wasLive = on && gameObject.activeInHierarchy;
                on = value;
                if (wasLive) Call("OnDisable");
            }
        }

        internal void Wake()
        {
            if (awoken || destroyed || !gameObject.activeInHierarchy) return;
            awoken = true;
            Call("Awake");
        }

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo Lookup(Type type, string name, bool hasArg)
        {
            if (methods.TryGetValue((type, name, hasArg), out var found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                var named = t.GetMethods(flags).Where(m => m.Name == name).ToList();
                found = named.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0))
                        ?? (hasArg ? named.FirstOrDefault(m => m.GetParameters().Length == 0) : null);
            }
            return methods[(type, name, hasArg)] = found;
        }

        // Calls a method by name, private ones included; an exception is logged, as the engine does.
        internal bool Call(string name, object arg = null, bool hasArg = false)
        {
            var m = Lookup(GetType(), name, hasArg);
            if (m == null) return false;
            try { m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Pending(this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Host.Routine(this, routine);
            r.Advance();
            return new Coroutine();
        }
    }

    public sealed class Coroutine { }
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => up;
            set
            {
                var p = position;
                var r = rotation;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root => up is null ? this : up.root;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches a direct child's exact name only; Unity's Transform.Find also accepts a path
        /// such as "a/b" that reaches down several levels.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => !c.destroyed && c.name == n);

        public Vector3 position
        {
            // Parent scale is left out both ways: with a parent at (1,0,0) scaled by 2, a local
            // offset of (1,0,0) gives world (2,0,0) here, where Unity gives (3,0,0).
            get => up is null ? localPosition : up.rotation * localPosition + up.position;
            set => localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up is null ? localRotation : up.rotation * localRotation;
            set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
    }

    public class RectTransform : Transform { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
