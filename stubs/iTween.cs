// Stand-in for iTween: MoveTo, RotateTo and ScaleTo tweens, run by the engine's Update on scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack, easeOutBounce, easeOutElastic, easeOutSine }
    public enum LoopType { none, loop, pingPong }

    string kind;
    Hashtable args;
    bool running, local;
    float time, delay, elapsed;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd count drops the last key without a word; iTween's own Hash logs an error and
        // returns null in that case.
        for (var i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (var old in target.GetComponents<iTween>())
            if (old.kind == kind)
            {
                old.enabled = false;
                Destroy(old);
            }
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.local = args["islocal"] is bool b && b;
        tween.time = Number("time", 1f);
        tween.delay = Number("delay", 0f);

        float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    Vector3 Value
    {
        get => kind == "move" ? (local ? transform.localPosition : transform.position)
            : kind == "rotate" ? (local ? transform.localEulerAngles : transform.eulerAngles)
            : transform.localScale;
        set
        {
            if (kind == "move" && local) transform.localPosition = value;
            else if (kind == "move") transform.position = value;
            else if (kind == "rotate" && local) transform.localEulerAngles = value;
            else if (kind == "rotate") transform.eulerAngles = value;
            else transform.localScale = value;
        }
    }

    void Begin()
    {
        running = true;
        from = Value;
        // Only a Vector3 position is read; iTween's MoveTo also accepts a Transform there, which
        // here would leave the target where it is.
        to = args["position"] is Vector3 p ? p : from;
        if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
        if (args.ContainsKey("speed")) time = Vector3.Distance(from, to) / Convert.ToSingle(args["speed"]);
    }

    void Update()
    {
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        var t = time <= 0f ? 1f : Mathf.Clamp(elapsed / time, 0f, 1f);
        var e = Ease(args["easetype"] is EaseType type ? type : EaseType.linear, t);
        Value = from + (to - from) * e;
        if (t < 1f) return;
        var loop = args["looptype"] is LoopType l ? l : LoopType.none;
        elapsed = 0f;
        if (loop == LoopType.pingPong) (from, to) = (to, from);
        if (loop != LoopType.none) return;
        enabled = false;
        Destroy(this);
        // Null is always sent, so an oncompleteparams value is ignored here, while iTween passes
        // that value to the completion method.
        if (args["oncomplete"] is string message)
            ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutSine:
                return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                t -= 1f;
                return t * t * ((s + 1) * t + s) + 1f;
            case EaseType.easeOutElastic:
                return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
            case EaseType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                if (t < 2.5 / 2.75) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
            default:
                return t;
        }
    }
}
