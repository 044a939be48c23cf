// Replacement for the GoKit tweening library's tween collections (written from this project's callers): the timeline shared by GoTweenChain and GoTweenFlow.
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractGoTweenCollection : AbstractGoTween
{
    internal class Item
    {
        public float start;
        public AbstractGoTween tween;
    }

    internal readonly List<Item> items = new List<Item>();  // in order of start time
    float previous;

    protected AbstractGoTweenCollection(GoTweenCollectionConfig config)
    {
        iterations = config.iterations;
        loopType = config.loopType;
    }

    // Puts every tween already begun back at its start, later ones first so the earliest wins.
    internal override void Rewind()
    {
        for (int i = items.Count - 1; i >= 0; i--)
        {
            if (items[i].tween.started) items[i].tween.GoTo(0);
        }
        previous = 0;
    }

    // Moves every tween whose span the collection's time crossed since the last call.
    internal override void ApplyAt(float local)
    {
        bool forward = local >= previous;
        float low = Mathf.Min(previous, local), high = Mathf.Max(previous, local);
        for (int n = 0; n < items.Count; n++)
        {
            Item item = items[forward ? n : items.Count - 1 - n];
            float length = item.tween.totalDuration;
            if (item.start > high || item.start + length < low) continue;
            item.tween.GoTo(Mathf.Clamp(local - item.start, 0, length));
        }
        previous = local;
    }

    internal override bool targetGone
    {
        get
        {
            foreach (Item item in items)
            {
                if (item.tween.targetGone) return true;
            }
            return false;
        }
    }
}
