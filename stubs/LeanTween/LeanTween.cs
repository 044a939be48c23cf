// Replacement for the LeanTween tweening library's LeanTween class (written from this project's callers): tweens advanced each frame by a hidden "~LeanTween" object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    const int defaultMaxTweens = 400;

    static LeanTweenRunner runner;
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int maxTweens = defaultMaxTweens;
    static int lastId;

    public static void init()
    {
        Runner();
    }

    public static void init(int maxSimultaneousTweens)
    {
        Runner();
        // Unlike LeanTween, where init sets the limit only on its first call, every call here
        // replaces the limit, even while tweens are running.
        maxTweens = maxSimultaneousTweens;
    }

    public static LTSeq sequence()
    {
        return new LTSeq();
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.position, p => t.position = p, to, Lerp);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), to, Lerp);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.localScale, s => t.localScale = s, to, Lerp);
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), to, Lerp);
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), to, Lerp);
    }

    public static LTDescr scaleZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.localScale.z, z => t.localScale = new Vector3(t.localScale.x, t.localScale.y, z), to, Lerp);
    }

    // Turns the object about its own position by `add` degrees around the world-space axis.
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        float done = 0;
        LTDescr d = Add(gameObject, time);
        d.begin = () => done = 0;
        d.apply = v =>
        {
            t.rotation = Quaternion.AngleAxis(add * v - done, axis) * t.rotation;
            done = add * v;
        };
        return d;
    }

    // Tweens the colour of the object's renderer material.
    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        Material material = null;
        Color from = to;
        LTDescr d = Add(gameObject, time);
        d.begin = () =>
        {
            Renderer renderer = gameObject.GetComponent<Renderer>();
            if (renderer != null)
            {
                material = renderer.material;
                from = material.color;
            }
        };
        d.apply = v =>
        {
            if (material != null) material.color = Lerp(from, to, v);
        };
        return d;
    }

    // Tweens the colour of the UI graphic (Image, Text) on the rect.
    public static LTDescr color(RectTransform rectTransform, Color to, float time)
    {
        Graphic graphic = rectTransform.GetComponent<Graphic>();
        return Tween(rectTransform.gameObject, time, () => graphic.color, c => graphic.color = c, to, Lerp);
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr d = Add(gameObject, time);
        d.apply = v => d.onUpdateFloat?.Invoke(Lerp(from, to, v));
        return d;
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
    }

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr d = Add(gameObject, time);
        d.apply = v => d.onUpdateColorParam?.Invoke(Lerp(from, to, v), d.onUpdateParam);
        return d;
    }

    // Stops the tweens on the rect's object without completing them.
    public static void cancel(RectTransform rectTransform)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.target == rectTransform.gameObject) Remove(d);
        }
    }

    public static void pause(int uniqueId)
    {
        descr(uniqueId)?.pause();
    }

    public static void resume(int uniqueId)
    {
        descr(uniqueId)?.resume();
    }

    public static bool isTweening(int uniqueId)
    {
        return descr(uniqueId) != null;
    }

    public static LTDescr descr(int uniqueId)
    {
        foreach (LTDescr d in tweens)
        {
            if (d.id == uniqueId) return d;
        }
        return null;
    }

    internal static void Remove(LTDescr d)
    {
        d.alive = false;
        tweens.Remove(d);
    }

    internal static void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!d.alive) continue;
            if (d.target == null)
            {
                Remove(d);
                continue;
            }
            if (d.paused) continue;
            d.Advance(d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }
    }

    static void Runner()
    {
        if (runner != null) return;
        // First use, or the engine was reset: start afresh with a new updater object.
        tweens.Clear();
        maxTweens = defaultMaxTweens;
        GameObject go = new GameObject("~LeanTween");
        UnityEngine.Object.DontDestroyOnLoad(go);
        runner = go.AddComponent<LeanTweenRunner>();
    }

    static LTDescr Add(GameObject target, float time)
    {
        Runner();
        // Ids here are a running count from one, unlike LeanTween, which packs the tween's slot
        // and a reuse counter into each id.
        LTDescr d = new LTDescr(++lastId, target, time);
        if (tweens.Count >= maxTweens)
        {
            Debug.LogError("LeanTween - out of tween spaces (max " + maxTweens + "); raise it with LeanTween.init(max)");
            d.alive = false;
            return d;
        }
        tweens.Add(d);
        return d;
    }

    // A tween from the value get gives when the tween starts to `to`: each update sets lerp(from, to, eased ratio).
    static LTDescr Tween<T>(GameObject target, float time, Func<T> get, Action<T> set, T to, Func<T, T, float, T> lerp)
    {
        T from = default(T);
        LTDescr d = Add(target, time);
        d.begin = () => from = get();
        d.apply = v => set(lerp(from, to, v));
        return d;
    }

    // The lerps are unclamped: the back eases overshoot.
    static float Lerp(float a, float b, float v)
    {
        return a + (b - a) * v;
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float v)
    {
        return new Vector3(a.x + (b.x - a.x) * v, a.y + (b.y - a.y) * v, a.z + (b.z - a.z) * v);
    }

    static Color Lerp(Color a, Color b, float v)
    {
        return new Color(a.r + (b.r - a.r) * v, a.g + (b.g - a.g) * v, a.b + (b.b - a.b) * v, a.a + (b.a - a.a) * v);
    }
}

class LeanTweenRunner : MonoBehaviour
{
    void Update()
    {
        LeanTween.Update();
    }
}
