// Stand-in for the Unity engine's Animator and Animation: no clips are played. A controller is a
// list of states, each with its StateMachineBehaviours, and of transitions on triggers (from one
// state or from any state, with an optional time the state must have run first). Triggers stay
// set until a transition takes them; each Animator runs its own copies of the behaviours, once a
// frame after the scripts' coroutines. The controllers are assets that the host program builds.
using System.Collections.Generic;

namespace UnityEngine
{
    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        internal StateMachineBehaviour Copy() { return (StateMachineBehaviour)MemberwiseClone(); }
    }

    public struct AnimatorStateInfo
    {
        readonly string m_name;

        internal AnimatorStateInfo(string name) { m_name = name; }

        public bool IsName(string name) { return m_name == name; }
    }

    public class RuntimeAnimatorController : Object
    {
        internal class Transition
        {
            public string from;
            public int trigger;
            public string to;
            public float after;
        }

        internal readonly List<string> m_states = new List<string>();
        internal readonly Dictionary<string, StateMachineBehaviour[]> m_behaviours = new Dictionary<string, StateMachineBehaviour[]>();
        internal readonly List<Transition> m_transitions = new List<Transition>();

        /// <summary>Host side: the names of the states, to show which one an Animator is in.</summary>
        public IEnumerable<string> states { get { return m_states; } }

        /// <summary>The first state added is the default one.</summary>
        public RuntimeAnimatorController AddState(string state, params StateMachineBehaviour[] behaviours)
        {
            m_states.Add(state);
            m_behaviours[state] = behaviours;
            return this;
        }

        /// <summary>from null means any state; after is how long the state must have run first.</summary>
        public RuntimeAnimatorController AddTransition(string from, string trigger, string to, float after = 0f)
        {
            Transition t = new Transition();
            t.from = from;
            t.trigger = Animator.StringToHash(trigger);
            t.to = to;
            t.after = after;
            m_transitions.Add(t);
            return this;
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly HashSet<int> m_triggers = new HashSet<int>();
        readonly Dictionary<string, StateMachineBehaviour[]> m_copies = new Dictionary<string, StateMachineBehaviour[]>();
        string m_state;
        float m_stateTime;

        /// <summary>A stable hash (FNV-1a) of the name.</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char ch in name)
                    h = (h ^ ch) * 16777619;
                return h;
            }
        }

        public void SetTrigger(int id) { m_triggers.Add(id); }
        public void SetTrigger(string name) { m_triggers.Add(StringToHash(name)); }

        /// <summary>Switches to the state at once.</summary>
        public void Play(string stateName)
        {
            if (m_state != null)
                Exit();
            Enter(stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_state); }

        internal void Tick()
        {
            RuntimeAnimatorController ctrl = runtimeAnimatorController;
            if (ctrl == null || ctrl.m_states.Count == 0)
                return;
            if (m_state == null)
            {
                Enter(ctrl.m_states[0]);
                return;
            }
            foreach (RuntimeAnimatorController.Transition t in ctrl.m_transitions)
            {
                if ((t.from == null || t.from == m_state) && m_stateTime >= t.after && m_triggers.Remove(t.trigger))
                {
                    Exit();
                    Enter(t.to);
                    return;
                }
            }
            m_stateTime += Time.deltaTime;
            foreach (StateMachineBehaviour b in Behaviours())
                Engine.Guard(() => b.OnStateUpdate(this, new AnimatorStateInfo(m_state), 0));
        }

        void Enter(string state)
        {
            m_state = state;
            m_stateTime = 0f;
            foreach (StateMachineBehaviour b in Behaviours())
                Engine.Guard(() => b.OnStateEnter(this, new AnimatorStateInfo(state), 0));
        }

        void Exit()
        {
            string state = m_state;
            foreach (StateMachineBehaviour b in Behaviours())
                Engine.Guard(() => b.OnStateExit(this, new AnimatorStateInfo(state), 0));
        }

        StateMachineBehaviour[] Behaviours()
        {
            StateMachineBehaviour[] copies;
            if (!m_copies.TryGetValue(m_state, out copies))
            {
                StateMachineBehaviour[] protos;
                copies = new StateMachineBehaviour[0];
                if (runtimeAnimatorController != null && runtimeAnimatorController.m_behaviours.TryGetValue(m_state, out protos))
                    copies = System.Array.ConvertAll(protos, p => p.Copy());
                m_copies[m_state] = copies;
            }
            return copies;
        }
    }

    public class AnimationClip : Object
    {
    }

    /// <summary>No clips are kept here: GetClip finds none and Play plays nothing.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;

        public AnimationClip GetClip(string clipName) { return null; }

        public bool Play() { return clip != null; }
    }
}
