// Replacement for the GoKit tweening library's Go class (written from this project's callers): starts tweens and advances them each frame from a hidden "~GoKit" object.
using System.Collections.Generic;
using UnityEngine;

public static class Go
{
    static GoKitRunner runner;
    static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

    public static GoTween to(Transform target, float duration, GoTweenConfig config)
    {
        GoTween tween = new GoTween(target, duration, config);
        tween.play();
        return tween;
    }

    internal static void Add(AbstractGoTween tween)
    {
        if (runner == null)
        {
            // First use, or the engine was reset: start afresh with a new updater object.
            tweens.Clear();
            GameObject go = new GameObject("~GoKit");
            Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<GoKitRunner>();
        }
        if (!tweens.Contains(tween)) tweens.Add(tween);
    }

    internal static void Update()
    {
        foreach (AbstractGoTween tween in tweens.ToArray())
        {
            if (tween.targetGone || (tween.running && tween.Update(Time.deltaTime))) tweens.Remove(tween);
        }
    }
}

class GoKitRunner : MonoBehaviour
{
    void Update()
    {
        Go.Update();
    }
}
