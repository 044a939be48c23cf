// Replacement for the GoKit tweening library's GoTween (written from this project's callers): tweens a transform's properties from a GoTweenConfig.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTween : AbstractGoTween
{
    readonly Transform target;
    readonly GoEaseType easeType;
    readonly List<Action<float>> properties = new List<Action<float>>();

    public GoTween(Transform target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        iterations = config.iterations;
        loopType = config.loopType;
        easeType = config.easeType;
        foreach (Func<Transform, Action<float>> property in config.properties)
        {
            properties.Add(property(target));
        }
    }

    internal override void ApplyAt(float local)
    {
        float t = duration > 0 ? local / duration : 1;
        if (easeType == GoEaseType.QuadIn) t = t * t;
        foreach (Action<float> property in properties)
        {
            property(t);
        }
    }

    internal override bool targetGone
    {
        get { return target == null; }
    }
}
