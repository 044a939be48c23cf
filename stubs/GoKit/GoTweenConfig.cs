// Replacement for the GoKit tweening library's GoTweenConfig (written from this project's callers): the properties, ease and iterations a GoTween uses.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
    // Each entry makes, for one target, a setter of the eased ratio; the start value is read on first use.
    internal readonly List<Func<Transform, Action<float>>> properties = new List<Func<Transform, Action<float>>>();
    internal int iterations = 1;
    internal GoLoopType loopType;
    internal GoEaseType easeType = GoEaseType.Linear;

    public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(target =>
        {
            bool begun = false;
            Vector3 start = Vector3.zero, end = endValue;
            return t =>
            {
                if (!begun)
                {
                    begun = true;
                    start = target.position;
                    if (isRelative) end = start + endValue;
                }
                target.position = Vector3.Lerp(start, end, t);
            };
        });
        return this;
    }

    public GoTweenConfig eulerAngles(Vector3 endValue)
    {
        properties.Add(target =>
        {
            bool begun = false;
            Vector3 start = Vector3.zero;
            return t =>
            {
                if (!begun)
                {
                    begun = true;
                    start = target.rotation.eulerAngles;
                }
                target.rotation = Quaternion.Euler(Vector3.Lerp(start, endValue, t));
            };
        });
        return this;
    }

    public GoTweenConfig materialColor(Color endValue, string colorName)
    {
        properties.Add(target =>
        {
            Material material = null;
            Color start = endValue;
            return t =>
            {
                if (material == null)
                {
                    material = target.GetComponent<Renderer>().material;
                    start = material.GetColor(colorName);
                }
                material.SetColor(colorName, Color.Lerp(start, endValue, t));
            };
        });
        return this;
    }

    public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
    {
        this.iterations = iterations;
        this.loopType = loopType;
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }
}
