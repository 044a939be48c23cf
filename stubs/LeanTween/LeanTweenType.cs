// Replacement for the LeanTween tweening library's LeanTweenType (written from this project's callers): the eases they use, plus the default one.
public enum LeanTweenType
{
    easeLinear,
    easeOutQuad,
    easeInBack,
    easeOutBack
}
