/*
 * Each input line goes through Run once. Run resolves objects by name, acts on the engine through
 * Host, and steps frames only for a wait, so nothing moves between events unless a wait asks for
 * it. Lines are cut at '#' and split on whitespace. A blank line is skipped, and an exception from
 * one event is printed while the loop goes on. Add and Show use reflection on public fields, and
 * for Show also public properties, to play the part of the editor's inspector.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host: registers the scenes, loads "menu" and runs frames, delivering the events read from
/// standard input, one a line. The optional argument names the level menu script of
/// "levelselection" (LevelController, LevelsScript or LevelsScript2).
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame at 30 per second. wait turns seconds into a count of these: wait 1 gives Round(1 /
    /// 0.0333) = 30 steps.
    /// </summary>
    const float Frame = 1f / 30f;

    public static void Main(string[] args)
    {
        // Invariant culture on every thread makes number parsing and formatting in the game use
        // '.', whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // With no argument, or any name but the two level scripts, the level selection scene uses
        // LevelController.
        Scenes.Register(args.FirstOrDefault() ?? nameof(LevelController));
        Application.LoadLevel("menu");
        // Host builds a queued scene in its end-of-frame pass, so this first step creates the
        // menu's objects.
        Host.Step(Frame);
        Host.Step(Frame); // the menu's first frame: its Start runs before any touch
        string line;
        // Quit is checked before each read, so a quit raised by an event or during a wait ends the
        // run without reading further.
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            // A null separator splits on any whitespace and empty entries are dropped, so "tap
            // Play # go" gives [tap, Play].
            var words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // A missing word shows up as an index error and a bad number as a format error; both
            // are printed and the loop continues.
            try { Run(words); }
            catch (Exception e) { Console.WriteLine("Event '" + line.Trim() + "' failed: " + e.Message); }
        }
    }

    /// <summary>
    /// Host.Named also finds inactive objects, preferring active ones.
    /// </summary>
    static GameObject Named(string name) => Host.Named(name) ?? throw new ArgumentException("no object named " + name);
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Run(string[] w)
    {
        switch (w[0])
        {
            // tap goes through GameObject.Find rather than Named, so only an active object can be
            // tapped.
            case "tap": Host.Tap(GameObject.Find(w[1]) ?? throw new ArgumentException("no active object named " + w[1])); break;
            case "send":
                // A fourth word is sent as an int argument: "send X M 3" calls M(3) on the scripts
                // of X.
                if (w.Length > 3) Named(w[1]).SendMessage(w[2], int.Parse(w[3]));
                else Named(w[1]).SendMessage(w[2]);
                break;
            // The name must match a KeyCode member exactly; the key is held only during the next
            // stepped frame.
            case "key": Host.Press(Enum.Parse<KeyCode>(w[1])); break;
            case "wait":
                // The frame count is rounded: wait 0.5 gives 15 steps, and wait 0.01 gives 0, so
                // nothing runs. The loop stops early once Quit is set.
                for (var i = (int)Math.Round(Number(w[1]) / Frame); i > 0 && !Host.Quit; i--) Host.Step(Frame);
                break;
            case "enter": Host.Enter(Named(w[1]), Named(w[2])); break;
            case "exit": Host.Exit(Named(w[1]), Named(w[2])); break;
            case "hit": Host.Hit(Named(w[1]), Named(w[2])); break;
            // The object must carry RCC_CarControllerV3, otherwise the null component throws and
            // the event is reported as failed.
            case "drive": Named(w[1]).GetComponent<RCC_CarControllerV3>().speed = Number(w[2]); break;
            case "move":
                var moved = Named(w[1]).transform;
                var to = Named(w[2]).transform;
                moved.position = to.position;
                // An optional fourth word is a yaw in degrees that replaces the target's rotation,
                // with pitch and roll at zero.
                moved.rotation = w.Length > 3 ? Quaternion.Euler(0, Number(w[3]), 0) : to.rotation;
                break;
            case "add": Add(Named(w[1]), w[2], w.Skip(3)); break;
            case "mouse": Host.Mouse = new Vector3(Number(w[1]), Number(w[2]), 0); break;
            case "seed": UnityEngine.Random.InitState(int.Parse(w[1])); break;
            case "pref":
                // With a value it stores first; either way it prints the value now held.
                if (w.Length > 2) PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
                Console.WriteLine(w[1] + "=" + PlayerPrefs.GetInt(w[1]));
                break;
            case "show": Show(Named(w[1])); break;
            default: throw new ArgumentException("unknown event");
        }
    }

    /// <summary>
    /// Drops a script on an object, as the editor does; each FIELD=VALUE pair sets a public field before
    /// its Start, as the inspector does: an object's name for a GameObject or Transform, else parsed.
    /// </summary>
    static void Add(GameObject g, string typeName, IEnumerable<string> pairs)
    {
        // Searches the assembly holding play, then the engine's. First throws when no type
        // matches, and a short name takes the first type of that name.
        var type = new[] { typeof(play).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes())
            .First(t => t.FullName == typeName || t.Name == typeName);
        // The fields are set after AddComponent but still before Start, which Host only calls
        // during a step.
        var script = g.AddComponent(type);
        // A limit of 2 keeps any further '=' inside the value. A pair without '=' has one element
        // and fails at pair[1].
        foreach (var pair in pairs.Select(p => p.Split('=', 2)))
        {
            var field = type.GetField(pair[0]) ?? throw new ArgumentException(type.Name + " has no public field " + pair[0]);
            var t = field.FieldType;
            // GameObject and Transform fields take an object name and enums take a member name.
            // Everything else goes through Convert.ChangeType, so "speed=2.5" works but a Vector3
            // field throws.
            field.SetValue(script, t == typeof(GameObject) ? Named(pair[1]) : t == typeof(Transform) ? Named(pair[1]).transform
                : t.IsEnum ? Enum.Parse(t, pair[1]) : Convert.ChangeType(pair[1], t, CultureInfo.InvariantCulture));
        }
    }

    static void Show(GameObject g)
    {
        var t = g.transform;
        Console.WriteLine(g.name + " active=" + g.activeSelf + " position=" + t.position + " euler=" + t.eulerAngles + " scale=" + t.localScale);
        // Transform is skipped because its values are already on the first line.
        foreach (var c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var type = c.GetType();
            // Properties declared on Component or UnityEngine.Object and indexers are dropped. An
            // engine object prints its name only while its bool test says it is alive, and
            // otherwise prints the raw value.
            var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => (f.Name, f.FieldType, Value: f.GetValue(c)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0)
                    .Select(p => (p.Name, FieldType: p.PropertyType, Value: p.GetValue(c))))
                .Where(v => Simple(v.FieldType))
                .Select(v => v.Name + "=" + (v.Value is UnityEngine.Object o && o ? o.name : v.Value));
            Console.WriteLine("  " + type.Name + " " + string.Join(" ", values));
        }
        // Host clears the GUI list before each OnGUI pass, so this shows only what the object drew
        // in the last step.
        foreach (var drawn in GUI.DrawnBy(g)) Console.WriteLine("  GUI " + drawn);
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so only UnityEngine value types such as Vector3 pass,
    /// alongside primitives, enums, strings and engine objects; arrays and other classes are left
    /// out.
    /// </summary>
    static bool Simple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Namespace == "UnityEngine" && t.IsValueType
        || typeof(UnityEngine.Object).IsAssignableFrom(t);
}
