// Replacement for the GoKit tweening library's GoLoopType (written from this project's callers): how iterations repeat.
public enum GoLoopType
{
    RestartFromBeginning,
    PingPong
}
