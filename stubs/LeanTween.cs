// Stand-in for the LeanTween library: scale, color, move and moveY tweens over game time,
// advanced by the engine stand-in's frames, with setDelay, setOnComplete and cancel. Written from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only setDelay and setOnComplete exist, and every tween runs linearly from start to end with no
/// easing or looping, unlike LeanTween, whose LTDescr also offers setters such as setEase and
/// setLoopPingPong.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal float delay, time, elapsed;
    internal Func<Action<float>> begin;
    internal Action<float> apply;
    internal Action onComplete;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
}

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
    {
        var d = new LTDescr { target = target, time = time, begin = begin };
        tweens.Add(d);
        return d;
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Add(gameObject, time, () => { var from = gameObject.transform.localScale; return t => gameObject.transform.localScale = Vector3.Lerp(from, to, t); });

    public static LTDescr color(GameObject gameObject, Color to, float time) =>
        Add(gameObject, time, () =>
        {
            var image = gameObject.GetComponent<UnityEngine.UI.Graphic>();
            var sprite = gameObject.GetComponent<SpriteRenderer>();
            var from = image != null ? image.color : sprite.color;
            return t => { if (image != null) image.color = Color.Lerp(from, to, t); else sprite.color = Color.Lerp(from, to, t); };
        });

    public static LTDescr move(GameObject gameObject, Transform to, float time) =>
        Add(gameObject, time, () => { var from = gameObject.transform.position; return t => gameObject.transform.position = Vector3.Lerp(from, to.position, t); });

    public static LTDescr moveY(GameObject gameObject, float to, float time) =>
        Add(gameObject, time, () =>
        {
            float from = gameObject.transform.position.y;
            return t => { var p = gameObject.transform.position; p.y = from + (to - from) * t; gameObject.transform.position = p; };
        });

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(d => d.target == gameObject);

    internal static void Update(float dt)
    {
        foreach (var d in tweens.ToArray())
        {
            if (!d.target) { tweens.Remove(d); continue; }
            if (d.delay > 0) { d.delay -= dt; continue; }
            if (d.apply == null) d.apply = d.begin();
            d.elapsed += dt;
            float t = d.time <= 0 ? 1 : Math.Min(1, d.elapsed / d.time);
            d.apply(t);
            if (t < 1) continue;
            tweens.Remove(d);
            if (d.onComplete != null) Engine.Call(d.onComplete);
        }
    }
}
