// Stand-in for LeanTween (tweening library, not served by any registry): the tweens the scripts start, moved by the
// engine each frame on scaled time; a finished tween sets its end value and runs its action.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    internal GameObject go;
    internal float time, passed;
    internal Action<float> apply;
    internal Action onComplete;
    internal bool pingPong;

    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr add(GameObject go, float time, Action<float> apply)
    {
        var d = new LTDescr { go = go, time = time, apply = apply };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.position;
        return add(go, time, t => go.transform.position = Vector3.Lerp(from, to, t));
    }

    public static LTDescr move(GameObject go, Transform to, float time)
    {
        Vector3 from = go.transform.position;
        return add(go, time, t => go.transform.position = Vector3.Lerp(from, to.position, t));
    }

    public static LTDescr moveX(GameObject go, float to, float time)
    {
        float from = go.transform.position.x;
        return add(go, time, t => { Vector3 p = go.transform.position; go.transform.position = new Vector3(from + (to - from) * t, p.y, p.z); });
    }

    public static LTDescr moveY(GameObject go, float to, float time)
    {
        float from = go.transform.position.y;
        return add(go, time, t => { Vector3 p = go.transform.position; go.transform.position = new Vector3(p.x, from + (to - from) * t, p.z); });
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.localScale;
        return add(go, time, t => go.transform.localScale = Vector3.Lerp(from, to, t));
    }

    public static LTDescr alpha(RectTransform rect, float to, float time)
    {
        Image image = rect.GetComponent<Image>();
        float from = image != null ? image.color.a : to;
        return add(rect.gameObject, time, t => { if (image != null) { Color c = image.color; c.a = from + (to - from) * t; image.color = c; } });
    }

    public static void cancel(GameObject go)
    {
        tweens.RemoveAll(d => ReferenceEquals(d.go, go));
    }

    internal static void Tick(float dt)
    {
        var finished = new List<LTDescr>();
        foreach (var d in tweens.ToArray())
        {
            if (d.go == null) { tweens.Remove(d); continue; }
            d.passed += dt;
            if (d.pingPong)
            {
                float phase = d.time > 0 ? d.passed / d.time : 0;
                int n = (int)phase;
                d.apply(n % 2 == 0 ? phase - n : 1 - (phase - n));
            }
            else if (d.passed >= d.time)
            {
                d.apply(1);
                tweens.Remove(d);
                finished.Add(d);
            }
            else
            {
                d.apply(d.passed / d.time);
            }
        }
        foreach (var d in finished)
            if (d.onComplete != null) Engine.Guard(d.onComplete);
    }

    internal static void Reset()
    {
        tweens.Clear();
    }
}
