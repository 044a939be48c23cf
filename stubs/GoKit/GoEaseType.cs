// Replacement for the GoKit tweening library's GoEaseType (written from this project's callers): the eases they use.
public enum GoEaseType
{
    Linear,
    QuadIn
}
