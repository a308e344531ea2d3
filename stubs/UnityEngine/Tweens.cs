// Stand-ins for the LeanTween and iTween plug-ins (not their code): small tweens that the frame loop advances.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutSine, easeOutExpo, easeOutElastic, easeInOutElastic }

/// <summary>One running tween: a value of a transform eased from where it stood when it began to a target.</summary>
public class LTDescr
{
    internal Transform target;
    internal Func<Vector3> get;
    internal Action<Vector3> set;
    internal Vector3 from, to;
    internal Func<Vector3, Vector3, float, Vector3> blend = Vector3.LerpUnclamped;
    internal float time, delay, elapsed;
    internal bool begun, loop, fromITween;
    internal LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }

    internal static float Ease(LeanTweenType type, float t)
    {
        const float c4 = 2 * Mathf.PI / 3, c5 = 2 * Mathf.PI / 4.5f;
        switch (type)
        {
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
            case LeanTweenType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
            case LeanTweenType.easeOutElastic:
                return t <= 0 ? 0 : t >= 1 ? 1 : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * c4) + 1;
            case LeanTweenType.easeInOutElastic:
                return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f
                    ? -(Mathf.Pow(2, 20 * t - 10) * Mathf.Sin((20 * t - 11.125f) * c5)) / 2
                    : Mathf.Pow(2, -20 * t + 10) * Mathf.Sin((20 * t - 11.125f) * c5) / 2 + 1;
            default: return t;
        }
    }

    /// <summary>Moves the tween on; false once it has ended.</summary>
    internal bool Advance(float dt)
    {
        if (!target) return false;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return true;
            dt = -delay;
        }
        if (!begun) { begun = true; from = get(); }
        elapsed += dt;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        set(blend(from, to, Ease(ease, t)));
        if (t < 1) return true;
        if (!loop) return false;
        elapsed -= time;
        from = get();
        return true;
    }
}

static class Tweens
{
    internal static readonly List<LTDescr> all = new List<LTDescr>();

    internal static LTDescr Add(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
    {
        var d = new LTDescr { target = target, get = get, set = set, to = to, time = time };
        all.Add(d);
        return d;
    }

    internal static void Advance(float dt)
    {
        foreach (var d in all.ToArray())
            if (all.Contains(d) && !d.Advance(dt)) all.Remove(d);
    }
}

public static class LeanTween
{
    public static LTDescr move(RectTransform rect, Vector3 to, float time) =>
        Tweens.Add(rect, () => rect.localPosition, v => rect.localPosition = v, to, time);

    public static LTDescr scale(RectTransform rect, Vector3 to, float time) => scale(rect.gameObject, to, time);

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Tweens.Add(t, () => t.localScale, v => t.localScale = v, to, time);
    }

    public static void cancel(GameObject go) => Tweens.all.RemoveAll(d => !d.fromITween && d.target == go.transform);
}

public static class iTween
{
    public enum LoopType { none, loop, pingPong }
    public enum EaseType { linear, easeOutElastic }

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static float Number(Hashtable h, string key, float fallback) => h.ContainsKey(key) ? Convert.ToSingle(h[key]) : fallback;

    static LTDescr Add(GameObject go, Hashtable h, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        // Only time, delay, looptype and easeType are read here, along with the keys each caller
        // reads; iTween also honours keys such as speed and the oncomplete callbacks.
        var d = Tweens.Add(go.transform, get, set, to, Number(h, "time", 1f));
        d.fromITween = true;
        // pingPong runs once here, like none, while iTween plays it back and forth.
        d.loop = h["looptype"] is LoopType l && l == LoopType.loop;
        // Any ease other than easeOutElastic, including when none is given, runs linear here;
        // iTween's default ease is easeOutExpo, and it has many more.
        d.ease = h["easeType"] is EaseType e && e == EaseType.easeOutElastic ? LeanTweenType.easeOutElastic : LeanTweenType.linear;
        d.delay = Number(h, "delay", 0f);
        return d;
    }

    /// <summary>Turns by the given share of a full turn about x, y and z over "time".</summary>
    public static void RotateBy(GameObject go, Hashtable args)
    {
        Transform t = go.transform;
        bool world = (args["space"] as string) == "world";
        var turn = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0)) * 360f;
        Quaternion begin = Quaternion.identity;
        Add(go, args, () => { begin = world ? t.rotation : t.localRotation; return Vector3.zero; }, v =>
        {
            if (world) t.rotation = Quaternion.Euler(v) * begin;
            else t.localRotation = begin * Quaternion.Euler(v);
        }, turn);
    }

    /// <summary>Turns to the given angles ("x", "y", "z"; local with "islocal") over "time", the short way round.</summary>
    public static void RotateTo(GameObject go, Hashtable args)
    {
        Transform t = go.transform;
        bool local = args["islocal"] is bool b && b;
        Vector3 now = local ? t.localEulerAngles : t.eulerAngles;
        var to = new Vector3(Number(args, "x", now.x), Number(args, "y", now.y), Number(args, "z", now.z));
        var d = Add(go, args, () => local ? t.localEulerAngles : t.eulerAngles, v =>
        {
            if (local) t.localEulerAngles = v; else t.eulerAngles = v;
        }, to);
        d.blend = (from, target, k) =>
        {
            var v = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float step = ((target[i] - from[i]) % 360 + 540) % 360 - 180;
                v[i] = from[i] + step * k;
            }
            return v;
        };
    }

    public static void Stop(GameObject go) => Tweens.all.RemoveAll(d => d.fromITween && d.target == go.transform);
}
