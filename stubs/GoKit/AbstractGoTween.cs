// Replacement for the GoKit tweening library's AbstractGoTween (written from this project's callers): timing, iterations, play/pause/restart of a tween, chain or flow.
using System;

public abstract class AbstractGoTween
{
    internal float duration;      // one iteration
    internal int iterations = 1;  // -1 = forever
    internal GoLoopType loopType;
    internal float totalElapsed;
    internal int iteration;
    internal bool started;
    internal bool running;
    internal bool complete;
    Action<AbstractGoTween> onComplete;

    internal float totalDuration
    {
        get { return iterations < 0 ? float.PositiveInfinity : duration * iterations; }
    }

    public void setOnCompleteHandler(Action<AbstractGoTween> onComplete)
    {
        this.onComplete = onComplete;
    }

    public void play()
    {
        if (complete) return;
        running = true;
        Go.Add(this);
    }

    public void pause()
    {
        running = false;
    }

    // Back to the start values and playing from the beginning.
    public void restart()
    {
        Rewind();
        iteration = 0;
        complete = false;
        GoTo(0);
        play();
    }

    // Shows the state at `total` seconds from the start (iterations included).
    internal void GoTo(float total)
    {
        started = true;
        totalElapsed = total;
        int index = duration > 0 ? (int)(total / duration) : 0;
        float local = total - index * duration;
        if (iterations > 0 && index >= iterations)
        {
            index = iterations - 1;
            local = duration;
        }
        if (index != iteration && loopType == GoLoopType.RestartFromBeginning) Rewind();
        iteration = index;
        if (loopType == GoLoopType.PingPong && index % 2 == 1) local = duration - local;
        ApplyAt(local);
    }

    // Advances by dt; true once complete.
    internal bool Update(float dt)
    {
        GoTo(totalElapsed + dt);
        if (totalElapsed < totalDuration) return false;
        complete = true;
        running = false;
        onComplete?.Invoke(this);
        return true;
    }

    internal virtual void Rewind()
    {
    }

    internal abstract void ApplyAt(float local);

    internal abstract bool targetGone { get; }
}
