// Replacement for the GoKit tweening library's GoTweenFlow (written from this project's callers): tweens start at given times and may overlap.
public class GoTweenFlow : AbstractGoTweenCollection
{
    public GoTweenFlow(GoTweenCollectionConfig config) : base(config)
    {
    }

    public GoTweenFlow insert(float startTime, AbstractGoTween tween)
    {
        int index = items.Count;
        while (index > 0 && items[index - 1].start > startTime) index--;
        items.Insert(index, new Item { start = startTime, tween = tween });
        if (startTime + tween.totalDuration > duration) duration = startTime + tween.totalDuration;
        return this;
    }
}
