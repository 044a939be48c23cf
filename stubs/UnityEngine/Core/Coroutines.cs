// Stand-in for Unity's coroutines (engine stand-in: resumed by the core frame loop on scaled time).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal double resumeTime;
        internal int yieldFrame;

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            running.Add(co);
            Advance(co);
            return co;
        }

        // Runs the routine to its next yield: a WaitForSeconds waits on scaled time, anything else one frame.
        static void Advance(Coroutine co)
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
            if (!more)
            {
                co.done = true;
                return;
            }
            // Only WaitForSeconds is recognized, so any other yielded value resumes after one
            // frame here, a Coroutine or a nested IEnumerator included; Unity instead waits for a
            // yielded coroutine to finish.
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.yieldFrame = Time.frameCount;
            co.resumeTime = Time.timeD + (wait != null ? wait.seconds : 0f);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running)
                if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        // Frame step after Update: coroutines whose yield is over.
        internal static void Resume()
        {
            int n = running.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine co = running[i];
                if (co.done || co.yieldFrame >= Time.frameCount) continue;
                if (co.owner.destroyed) co.done = true;
                else if (Time.timeD >= co.resumeTime - 1e-6) Advance(co);
            }
            running.RemoveAll(c => c.done);
        }
    }
}
