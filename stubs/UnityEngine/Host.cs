// Stand-in for the Unity engine's player loop: the host side (scene registry, frame step, input, contacts, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Pending
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly float due;
            public Pending(MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; }
        }

        internal sealed class Routine
        {
            readonly MonoBehaviour owner;
            readonly IEnumerator steps;
            float until;
            int frame;
            public Routine(MonoBehaviour owner, IEnumerator steps) { this.owner = owner; this.steps = steps; }

            public bool Gone => owner.destroyed || !owner.gameObject.activeInHierarchy;
            public bool Ready => Host.frame > frame && Time.time >= until - 1e-4f;

            public void Advance()
            {
                routines.Remove(this);
                bool more;
                try { more = steps.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); more = false; }
                if (!more) return;
                frame = Host.frame;
                // Any yielded value other than WaitForSeconds resumes on the next frame, so a
                // nested coroutine or WaitForEndOfFrame isn't awaited the way Unity awaits it.
                until = steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
                routines.Add(this);
            }
        }

        /// <summary>Scene builders by the name Application.LoadLevel is given.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Set by Application.Quit: the host ends its run.</summary>
        public static bool Quit;
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static string pendingScene;
        internal static int frame;
        static HashSet<KeyCode> next = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        /// <summary>Holds a key down during the next frame.</summary>
        public static void Press(KeyCode key) => next.Add(key);
        internal static bool Held(KeyCode key) => held.Contains(key);
        internal static bool Down(KeyCode key) => held.Contains(key) && !before.Contains(key);

        /// <summary>Where the pointer is, in screen pixels.</summary>
        public static Vector3 Mouse { set => Input.mousePosition = value; }

        internal static List<Behaviour> Live(IEnumerable<GameObject> objects) =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Behaviour>().Where(b => b.enabled && !b.destroyed)).ToList();

        /// <summary>Runs one frame of dt unscaled seconds: Start, Update, Invokes, coroutines, OnGUI, then the end of the frame.</summary>
        public static void Step(float dt = 1f / 30f)
        {
            frame++;
            before = held;
            held = next;
            next = new HashSet<KeyCode>();
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live(GameObject.all.ToList()))
                if (!b.started && b.gameObject.activeInHierarchy && b.enabled) { b.started = true; b.Call("Start"); }
            foreach (var b in Live(GameObject.all.ToList()))
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.Call("Update");
            foreach (var p in invokes.Where(p => p.due <= Time.time + 1e-4f).OrderBy(p => p.due).ToList())
            {
                invokes.Remove(p);
                if (!p.owner.destroyed) p.owner.Call(p.method);
            }
            foreach (var r in routines.ToList())
                if (r.Gone) routines.Remove(r);
                else if (r.Ready) r.Advance();
            GUI.drawn.Clear();
            foreach (var b in Live(GameObject.all.ToList()))
            {
                GUI.owner = b.gameObject;
                // Called once per frame here, while Unity calls OnGUI several times a frame, once
                // for each GUI event.
                b.Call("OnGUI");
            }
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            Sweep();
            if (pendingScene == null) return;
            var name = pendingScene;
            pendingScene = null;
            foreach (var g in GameObject.all.Where(g => g.transform.parent is null && !g.keep).ToList()) Kill(g);
            if (!Scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            build();
            Console.WriteLine("Loaded scene " + name);
            Sweep();
        }

        static void Sweep()
        {
            foreach (var o in pendingDestroy.ToList())
            {
                pendingDestroy.Remove(o);
                if (o is GameObject g) Kill(g);
                else if (o is Component c && !c.destroyed)
                {
                    // Only OnDisable is sent; Unity also sends OnDestroy to a destroyed script.
                    if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) b.Call("OnDisable");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            // Destroyed objects get OnDisable but no OnDestroy, unlike Unity.
            foreach (var b in Live(g.Tree())) b.Call("OnDisable");
            foreach (var o in g.Tree())
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                GameObject.all.Remove(o);
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        internal static void Send(GameObject target, string method, object arg, bool hasArg, bool require)
        {
            var any = false;
            foreach (var m in target.components.OfType<MonoBehaviour>().ToList()) any |= m.Call(method, arg, hasArg);
            if (!any && require) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        /// <summary>The first object of that name, active ones before inactive ones.</summary>
        public static GameObject Named(string name) =>
            GameObject.Find(name) ?? GameObject.all.FirstOrDefault(g => g.name == name);

        /// <summary>A touch on the object: its enabled behaviours get OnMouseDown, OnMouseUp and OnMouseUpAsButton.</summary>
        public static void Tap(GameObject target)
        {
            // No collider or ray test is made. Unity sends these mouse events only to an object
            // whose collider is under the pointer.
            foreach (var message in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
                foreach (var b in Live(new[] { target })) b.Call(message);
        }

        /// <summary>Physics contacts of a with other's collider, delivered to a's scripts.</summary>
        public static void Enter(GameObject a, GameObject other) => Send(a, "OnTriggerEnter", other.GetComponent<Collider>(), true, false);
        public static void Exit(GameObject a, GameObject other) => Send(a, "OnTriggerExit", other.GetComponent<Collider>(), true, false);
        public static void Hit(GameObject a, GameObject other) => Send(a, "OnCollisionEnter", new Collision(other), true, false);

        /// <summary>Clears all engine state: objects, timers, coroutines, time, input, screen and sound flags.</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToList()) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            GameObject.all.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            routines.Clear();
            pendingScene = null;
            Quit = false;
            frame = 0;
            next.Clear();
            held.Clear();
            before.Clear();
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.mousePosition = Vector3.zero;
            AudioListener.pause = false;
            Cursor.visible = true;
            GUI.drawn.Clear();
        }
    }
}
