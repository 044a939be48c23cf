// Stand-in for Unity's coroutines and Invoke timers (engine stand-in: resumed by the core frame loop on scaled time).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int wait;
        internal double resumeTime;
        internal int yieldFrame;
        internal List<Coroutine> waiters;

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        const int NextFrame = 0, Seconds = 1, EndOfFrame = 2, Nested = 3;

        internal sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double due;
            internal float repeatRate;
            internal int frame;
            internal bool cancelled;
        }

        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            running.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                bool more;
                try
                {
                    more = co.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    more = false;
                }
                if (co.done) return;
                if (!more)
                {
                    co.done = true;
                    if (co.waiters != null)
                        foreach (Coroutine w in co.waiters) Advance(w);
                    return;
                }
                object current = co.routine.Current;
                co.yieldFrame = Time.frameCount;
                if (current is WaitForSeconds)
                {
                    co.wait = Seconds;
                    co.resumeTime = Time.timeD + ((WaitForSeconds)current).seconds;
                    return;
                }
                if (current is WaitForEndOfFrame)
                {
                    co.wait = EndOfFrame;
                    return;
                }
                Coroutine child = current as Coroutine;
                if (child == null && current is IEnumerator) child = Start(co.owner, (IEnumerator)current, null);
                if (child != null)
                {
                    if (child.done) continue;
                    co.wait = Nested;
                    if (child.waiters == null) child.waiters = new List<Coroutine>();
                    child.waiters.Add(co);
                    return;
                }
                co.wait = NextFrame;
                return;
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running)
                if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        // Frame step 6: coroutines whose yield is over, then Invoke timers.
        internal static void Resume()
        {
            int n = running.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine co = running[i];
                if (co.done || co.yieldFrame >= Time.frameCount) continue;
                if (co.owner.destroyed) co.done = true;
                else if (co.wait == NextFrame || co.wait == Seconds && Time.timeD >= co.resumeTime - 1e-6) Advance(co);
            }
            running.RemoveAll(c => c.done);

            n = invokes.Count;
            for (int i = 0; i < n; i++)
            {
                InvokeEntry e = invokes[i];
                if (e.cancelled || e.frame >= Time.frameCount || Time.timeD < e.due - 1e-6) continue;
                if (e.owner.destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (e.repeatRate > 0f) e.due += e.repeatRate;
                else e.cancelled = true;
                var m = Engine.FindMethod(e.owner.GetType(), e.methodName);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.methodName + " couldn't be called.");
                    e.cancelled = true;
                }
                else Engine.Call(e.owner, m, null);
            }
            invokes.RemoveAll(x => x.cancelled);
        }

        // After OnGUI: coroutines waiting for the end of the frame.
        internal static void EndFrame()
        {
            int n = running.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine co = running[i];
                if (!co.done && co.wait == EndOfFrame) Advance(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            invokes.Add(new InvokeEntry { owner = owner, methodName = methodName, due = Time.timeD + time, repeatRate = repeatRate, frame = Time.frameCount });
        }
    }
}
