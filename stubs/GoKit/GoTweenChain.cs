// Replacement for the GoKit tweening library's GoTweenChain (written from this project's callers): appended tweens run one after another.
public class GoTweenChain : AbstractGoTweenCollection
{
    public GoTweenChain(GoTweenCollectionConfig config) : base(config)
    {
    }

    public GoTweenChain append(AbstractGoTween tween)
    {
        items.Add(new Item { start = duration, tween = tween });
        duration += tween.totalDuration;
        return this;
    }
}
