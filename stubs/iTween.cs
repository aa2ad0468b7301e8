// Stand-in for the iTween animation library: MoveTo, ScaleTo, ScaleFrom, PunchPosition and ValueTo with Hash
// arguments ("time" (default 1), "delay", "position" (world; local with "islocal"), "x"/"y"/"z" (one axis of the
// position; local with "islocal"), "scale", "from"/"to", "oncomplete" + "oncompletetarget" (default: the tweened
// object) + "oncompleteparams", "onupdate" + "onupdatetarget"). Easing is ignored (linear). Tweens run on the
// game clock (TweenRunner, stepped by Player.Frame), end exactly at the target value, then call oncomplete by
// name on the target's components. A tween whose object was destroyed is dropped.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear, spring, easeOutQuad, easeInOutQuad }

    /// <summary>Key-value pairs; keys are matched ignoring case ("easetype" and "easeType").</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        bool local = args["islocal"] is bool b && b;
        Vector3 from = new Vector3(), to = new Vector3();
        Add(target, args, () =>
        {
            from = local ? t.localPosition : t.position;
            to = args.ContainsKey("position") ? ToVector3(args["position"]) : from;
            if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
            if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
            if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
        }, k =>
        {
            if (local) t.localPosition = Vector3.Lerp(from, to, k);
            else t.position = Vector3.Lerp(from, to, k);
        });
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Vector3 from = new Vector3(), to = new Vector3();
        Add(target, args, () =>
        {
            from = t.localScale;
            to = args.ContainsKey("scale") ? ToVector3(args["scale"]) : from;
            if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
            if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
            if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
        }, k => t.localScale = Vector3.Lerp(from, to, k));
    }

    /// <summary>Sets the scale to amount at once, then tweens it back to what it was.</summary>
    public static void ScaleFrom(GameObject target, Vector3 amount, float time)
    {
        Transform t = target.transform;
        Vector3 to = t.localScale;
        t.localScale = amount;
        TweenRunner.Add(target, time, 0f, null, k => t.localScale = Vector3.Lerp(amount, to, k), null, null, null);
    }

    /// <summary>Shakes localPosition by "x"/"y"/"z" and comes back to where it started.</summary>
    public static void PunchPosition(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Vector3 amount = new Vector3(
            args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : 0f,
            args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : 0f,
            args.ContainsKey("z") ? Convert.ToSingle(args["z"]) : 0f);
        Vector3 start = new Vector3();
        Add(target, args, () => start = t.localPosition,
            k => t.localPosition = start + amount * (float)(Math.Sin(2 * Math.PI * k) * (1 - k)));
    }

    /// <summary>Calls "onupdate" each frame with the value between "from" and "to" (Vector2, Vector3 or a number).</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        object from = args["from"], to = args["to"];
        GameObject updateTarget = args["onupdatetarget"] as GameObject ?? target;
        string onUpdate = args["onupdate"] as string;
        Add(target, args, null, k =>
        {
            object value;
            if (from is Vector2 || to is Vector2) value = (Vector2)Vector3.Lerp(ToVector3(from), ToVector3(to), k);
            else if (from is Vector3 || to is Vector3) value = Vector3.Lerp(ToVector3(from), ToVector3(to), k);
            else value = Convert.ToSingle(from) + (Convert.ToSingle(to) - Convert.ToSingle(from)) * k;
            if (onUpdate != null) Player.SendMessage(updateTarget, onUpdate, value);
        });
    }

    static Vector3 ToVector3(object v) { return v is Vector2 v2 ? (Vector3)v2 : (Vector3)v; }

    static void Add(GameObject target, Hashtable args, Action begin, Action<float> step)
    {
        TweenRunner.Add(target,
            args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f,
            args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f,
            begin, step,
            args["oncomplete"] as string,
            args["oncompletetarget"] as GameObject ?? target,
            args["oncompleteparams"]);
    }
}

/// <summary>The running tweens of iTween and LeanTween, stepped once a frame by Player.Frame.</summary>
internal static class TweenRunner
{
    sealed class Tween
    {
        internal GameObject target, completeTarget;
        internal double start;
        internal float duration;
        internal Action begin;
        internal Action<float> step;
        internal string complete;
        internal object completeParams;
        internal bool begun;
    }

    static readonly List<Tween> tweens = new List<Tween>();

    /// <summary>begin (may be null) reads the start values when the delay is over; step(k) sets the value at k in 0..1.</summary>
    internal static void Add(GameObject target, float time, float delay, Action begin, Action<float> step,
        string complete, GameObject completeTarget, object completeParams)
    {
        tweens.Add(new Tween
        {
            target = target, start = Player.Now + delay, duration = time, begin = begin, step = step,
            complete = complete, completeTarget = completeTarget, completeParams = completeParams
        });
    }

    internal static void Step()
    {
        foreach (Tween tween in tweens.ToArray())
        {
            if (tween.target == null) { tweens.Remove(tween); continue; }
            if (Player.Now + 1e-4 < tween.start) continue;
            float k = tween.duration <= 0f ? 1f : (float)((Player.Now - tween.start) / tween.duration);
            if (k > 1f - 1e-4f) k = 1f;
            bool failed = false;
            Player.Call(() =>
            {
                failed = true;
                if (!tween.begun) { tween.begun = true; tween.begin?.Invoke(); }
                tween.step(k);
                failed = false;
            });
            if (failed || k >= 1f) tweens.Remove(tween);
            if (!failed && k >= 1f && tween.complete != null)
                Player.SendMessage(tween.completeTarget, tween.complete, tween.completeParams);
        }
    }
}
