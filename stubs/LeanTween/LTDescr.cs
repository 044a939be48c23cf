// Replacement for the LeanTween tweening library's LTDescr (written from this project's callers): one tween's timing, ease, loops and callbacks.
using System;
using UnityEngine;

public class LTDescr
{
    public float passed;

    internal GameObject target;
    internal float time;
    internal float delay;
    internal LeanTweenType ease = LeanTweenType.easeOutQuad;
    internal bool pingPong;       // runs back and forth forever
    internal bool reversed;
    internal bool paused;
    internal bool useEstimatedTime;
    internal bool started;
    internal bool alive = true;
    internal LTDescr waitFor;
    internal Action begin;        // captures the start value when the tween starts
    internal Action<float> apply; // applies the eased ratio
    internal Action<float> onUpdateFloat;
    internal Action<Color, object> onUpdateColorParam;
    internal object onUpdateParam;
    Action onComplete;
    Action<object> onCompleteObject;
    object onCompleteParam;

    internal LTDescr(int id, GameObject target, float time)
    {
        this.id = id;
        this.target = target;
        this.time = time;
    }

    public int id { get; private set; }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        this.useEstimatedTime = useEstimatedTime;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam)
    {
        onCompleteObject = onComplete;
        this.onCompleteParam = onCompleteParam;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        onUpdateFloat = onUpdate;
        return this;
    }

    public LTDescr setOnUpdate(Action<Color, object> onUpdate)
    {
        onUpdateColorParam = onUpdate;
        return this;
    }

    public LTDescr setOnUpdateParam(object onUpdateParam)
    {
        this.onUpdateParam = onUpdateParam;
        return this;
    }

    public void pause()
    {
        paused = true;
    }

    public void resume()
    {
        paused = false;
    }

    // Applies the tween at its current passed time (starting it first if it has not started).
    public void updateNow()
    {
        if (!started)
        {
            started = true;
            begin?.Invoke();
        }
        float ratio = time > 0 ? Mathf.Clamp01(passed / time) : 1;
        apply?.Invoke(Ease(ease, reversed ? 1 - ratio : ratio));
    }

    internal void Advance(float dt)
    {
        if (waitFor != null && waitFor.alive) return;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return;
            dt = -delay;
            delay = 0;
        }
        passed += dt;
        while (passed >= time)
        {
            if (!pingPong || time <= 0)
            {
                passed = time;
                updateNow();
                LeanTween.Remove(this);
                onComplete?.Invoke();
                onCompleteObject?.Invoke(onCompleteParam);
                return;
            }
            passed -= time;
            reversed = !reversed;
        }
        updateNow();
    }

    // What a logged descriptor shows.
    public override string ToString()
    {
        return "id:" + id + " passed:" + passed + " time:" + time + " paused:" + paused;
    }

    // Robert Penner's easing equations on a 0..1 ratio.
    static float Ease(LeanTweenType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case LeanTweenType.easeOutQuad:
                return -t * (t - 2);
            case LeanTweenType.easeInBack:
                return t * t * ((s + 1) * t - s);
            case LeanTweenType.easeOutBack:
                t -= 1;
                return t * t * ((s + 1) * t + s) + 1;
            default:
                return t;
        }
    }
}
