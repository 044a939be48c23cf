// Stand-in for Unity's legacy Animation, AnimationState and AnimationClip (clips are named lengths; a playing state's time runs with Time.deltaTime x speed and it stops at the clip's end; nothing moves).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public AnimationClip()
        {
            name = "";
        }

        // Settable in the stand-in: a placeholder clip has no curves to take its length from.
        public float length { get; set; }
    }

    public sealed class AnimationState
    {
        internal Animation owner;
        internal bool playing;

        internal AnimationClip clip;
        internal string name;
        internal float time;

        public float speed { get; set; } = 1f;
        public float length { get { return clip != null ? clip.length : 0f; } }
    }

    public sealed class Animation : Behaviour
    {
        List<AnimationState> m_States = new List<AnimationState>();

        // After Instantiate the copy still lists the original's states; it takes its own copies first.
        List<AnimationState> states
        {
            get
            {
                if (m_States.Count > 0 && !ReferenceEquals(m_States[0].owner, this))
                {
                    List<AnimationState> own = new List<AnimationState>();
                    foreach (AnimationState s in m_States)
                        own.Add(new AnimationState { owner = this, clip = s.clip, name = s.name, speed = s.speed, time = s.time, playing = s.playing });
                    m_States = own;
                }
                return m_States;
            }
        }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.playing;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { owner = this, clip = clip, name = newName });
        }

        // Stops the other states; a state already playing goes on without rewinding.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
                return false;
            foreach (AnimationState s in states)
                if (s != state)
                    s.playing = false;
            if (!state.playing)
                state.time = 0f;
            state.playing = true;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        void Update()
        {
            foreach (AnimationState s in states)
            {
                if (!s.playing)
                    continue;
                s.time += Time.deltaTime * s.speed;
                if (s.length > 0f && s.time >= s.length)
                {
                    s.playing = false;
                    s.time = 0f;
                }
            }
        }
    }
}
