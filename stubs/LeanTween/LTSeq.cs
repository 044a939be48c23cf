// Replacement for the LeanTween tweening library's LTSeq (written from this project's callers): appended tweens run one after another.
public class LTSeq
{
    LTDescr last;

    public LTSeq append(LTDescr tween)
    {
        // The tween (and its own delay) waits until the previously appended one has finished.
        tween.waitFor = last;
        last = tween;
        return this;
    }
}
