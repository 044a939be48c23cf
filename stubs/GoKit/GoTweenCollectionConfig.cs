// Replacement for the GoKit tweening library's GoTweenCollectionConfig (written from this project's callers): iterations of a chain or flow.
public class GoTweenCollectionConfig
{
    internal int iterations = 1;
    internal GoLoopType loopType;

    public GoTweenCollectionConfig setIterations(int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning)
    {
        this.iterations = iterations;
        this.loopType = loopType;
        return this;
    }
}
