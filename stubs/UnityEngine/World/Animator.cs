// Stand-in for Unity's Animator, StateMachineBehaviour and AnimatorStateInfo (states and parameters as data; no poses).
// How the stand-in changes state (no controller asset: the scene declares the states):
// - AddState(name, behaviours) declares a state that lasts until something leaves it; AddState(name, length,
//   behaviours) one that ends after length seconds. The first state declared is the default state, entered
//   on the Animator's first Update.
// - Once a frame, in the Animator's Update (while enabled), the current state's time runs on by
//   Time.deltaTime x speed, then at most one change happens, the first of these that applies:
//   1. Play(name): that state (entered again if it is the current one).
//   2. A set trigger (SetTrigger) named like a state: that state; the trigger is used up. Other triggers stay set.
//   3. In the default state: the first declared state whose bool parameter is true or int parameter is not 0.
//   4. In another state: back to the default state when its length has run out, or when the bool/int
//      parameter named like it has been set false/0.
//   A default state with a length starts its time over when it runs out.
// - A change calls OnStateExit(animator, info, 0) on the old state's behaviours, then OnStateEnter on the
//   new state's. Parameters the behaviours set are looked at on the next Update.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal string name;

        public bool IsName(string name)
        {
            return this.name != null && (name == this.name || name == "Base Layer." + this.name);
        }

        // The state's name, for the host to print.
        public override string ToString() { return name ?? ""; }
    }

    public class Animator : Behaviour
    {
        sealed class State
        {
            public string name;
            public float length;
            public StateMachineBehaviour[] behaviours;
        }

        sealed class Data
        {
            public Animator owner;
            public List<State> states = new List<State>();
            public Dictionary<string, bool> bools = new Dictionary<string, bool>();
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public List<string> triggers = new List<string>();
            public State current;
            public float time;
            public string pendingPlay;
        }

        Data m_Data;

        public float speed { get; set; } = 1f;

        // After Instantiate the copy shares the original's data; it takes its own copy first and
        // starts from the default state.
        Data data
        {
            get
            {
                if (m_Data == null)
                    m_Data = new Data { owner = this };
                else if (!ReferenceEquals(m_Data.owner, this))
                    m_Data = new Data
                    {
                        owner = this,
                        states = new List<State>(m_Data.states),
                        bools = new Dictionary<string, bool>(m_Data.bools),
                        ints = new Dictionary<string, int>(m_Data.ints),
                    };
                return m_Data;
            }
        }

        // Scene API: declares a state that lasts until something leaves it.
        public void AddState(string name, params StateMachineBehaviour[] behaviours)
        {
            AddState(name, 0f, behaviours);
        }

        // Scene API: declares a state that ends (back to the default state) after length seconds.
        public void AddState(string name, float length, params StateMachineBehaviour[] behaviours)
        {
            data.states.Add(new State { name = name, length = length, behaviours = behaviours });
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                    hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        public void SetTrigger(string name)
        {
            if (!data.triggers.Contains(name))
                data.triggers.Add(name);
        }

        public void SetBool(string name, bool value) { data.bools[name] = value; }
        public void SetInteger(string name, int value) { data.ints[name] = value; }
        public int GetInteger(string name) { int i; data.ints.TryGetValue(name, out i); return i; }

        public void Play(string stateName)
        {
            data.pendingPlay = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { name = data.current?.name };
        }

        State Find(string name)
        {
            return data.states.Find(s => s.name == name);
        }

        bool Held(State s)
        {
            bool b;
            int i;
            return (data.bools.TryGetValue(s.name, out b) && b) || (data.ints.TryGetValue(s.name, out i) && i != 0);
        }

        void Update()
        {
            Data d = data;
            if (d.states.Count == 0)
                return;
            State first = d.states[0];
            State next = null;
            if (d.current != null)
                d.time += Time.deltaTime * speed;

            if (d.pendingPlay != null)
            {
                next = Find(d.pendingPlay);
                d.pendingPlay = null;
            }
            for (int i = 0; next == null && i < d.triggers.Count; i++)
            {
                next = Find(d.triggers[i]);
                if (next != null)
                    d.triggers.RemoveAt(i);
            }
            if (next == null && d.current == null)
                next = first;
            if (next == null && d.current == first)
            {
                next = d.states.Find(s => s != first && Held(s));
                if (next == null && first.length > 0f && d.time >= first.length)
                    d.time %= first.length;
            }
            if (next == null && d.current != first)
            {
                bool isParameter = d.bools.ContainsKey(d.current.name) || d.ints.ContainsKey(d.current.name);
                if ((d.current.length > 0f && d.time >= d.current.length) || (isParameter && !Held(d.current)))
                    next = first;
            }
            if (next != null)
                ChangeState(d, next);
        }

        void ChangeState(Data d, State next)
        {
            State old = d.current;
            d.current = next;
            d.time = 0f;
            if (old != null)
                foreach (StateMachineBehaviour b in old.behaviours)
                    b.OnStateExit(this, new AnimatorStateInfo { name = old.name }, 0);
            foreach (StateMachineBehaviour b in next.behaviours)
                b.OnStateEnter(this, new AnimatorStateInfo { name = next.name }, 0);
        }
    }
}
