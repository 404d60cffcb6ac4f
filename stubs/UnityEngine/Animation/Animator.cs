// Stand-in for the Unity engine: Animator. It keeps the parameters that the code sets (their
// names, types and values) and nothing moves. Where its prefab gives it a controller, an int
// parameter set to a state's value enters that state: its clip runs on the player loop and the
// clip's animation events call their functions on the animator's object, as the engine does.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [System.NonSerialized] readonly Dictionary<string, AnimatorControllerParameter> m_params = new Dictionary<string, AnimatorControllerParameter>();

        /// <summary>The state last asked for by Play (no controller plays it).</summary>
        public string CurrentStateName { get; private set; }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime) { CurrentStateName = stateName; }

        public bool isInitialized { get { return gameObject != null && gameObject.activeInHierarchy; } }
        public float speed { get; set; } = 1f;

        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var res = new AnimatorControllerParameter[m_params.Count];
                m_params.Values.CopyTo(res, 0);
                return res;
            }
        }

        public int parameterCount { get { return m_params.Count; } }

        AnimatorControllerParameter Param(string name, AnimatorControllerParameterType type)
        {
            if (!m_params.TryGetValue(name, out var p))
            {
                p = new AnimatorControllerParameter { name = name, type = type };
                m_params[name] = p;
            }
            return p;
        }

        public void SetBool(string name, bool value) { Param(name, AnimatorControllerParameterType.Bool).defaultBool = value; }
        public bool GetBool(string name) { return m_params.TryGetValue(name, out var p) && p.defaultBool; }
        public int GetInteger(string name) { return m_params.TryGetValue(name, out var p) ? p.defaultInt : 0; }
        public void SetInteger(string name, int value)
        {
            Param(name, AnimatorControllerParameterType.Int).defaultInt = value;
            // A transition from any state to the state of this value; none to the state it is in.
            var state = runtimeAnimatorController != null ? runtimeAnimatorController.states.Find(s => s.parameter == name && s.value == value) : null;
            if (state != null && state != m_state)
            {
                m_state = state;
                m_stateTime = -1f;
                if (!s_playing.Contains(this)) s_playing.Add(this);
            }
        }
        public void SetFloat(string name, float value) { Param(name, AnimatorControllerParameterType.Float).defaultFloat = value; }
        public float GetFloat(string name) { return m_params.TryGetValue(name, out var p) ? p.defaultFloat : 0f; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        [System.NonSerialized] RuntimeAnimatorController.State m_state;
        [System.NonSerialized] float m_stateTime;
        static readonly List<Animator> s_playing = new List<Animator>();

        /// <summary>Runs the entered states' clips on by the frame's time: the events that the time
        /// passes (those at 0 on the state's first frame) are sent; at its length a clip stops.</summary>
        internal static void UpdateAll()
        {
            foreach (var a in s_playing.ToArray())
            {
                if (a.m_destroyed) { s_playing.Remove(a); continue; }
                if (!a.isActiveAndEnabled) continue;
                var state = a.m_state;
                float from = a.m_stateTime;
                float length = state.clip != null ? state.clip.length : 0f;
                a.m_stateTime = from < 0f ? 0f : Mathf.Min(length, from + Time.deltaTime * a.speed);
                if (a.m_stateTime >= length) s_playing.Remove(a);
                if (state.clip == null || state.clip.events == null) continue;
                foreach (var e in state.clip.events)
                {
                    if (e.time > from && e.time <= a.m_stateTime) a.gameObject.SendMessage(e.functionName);
                    if (a.m_state != state) break;
                }
            }
        }

        /// <summary>Sets a trigger; with no states to move through, it stays set.</summary>
        public void SetTrigger(string name) { Param(name, AnimatorControllerParameterType.Trigger).defaultBool = true; }
    }

    /// <summary>The animator's controller: its states, each with its clip and the int parameter's
    /// value that enters it.</summary>
    public class RuntimeAnimatorController : Object
    {
        public class State
        {
            public string name { get; set; }
            public string parameter { get; set; }
            public int value { get; set; }
            public AnimationClip clip { get; set; }
        }

        public List<State> states { get; set; } = new List<State>();
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public struct AnimatorStateInfo
    {
    }

    /// <summary>A script on an animator state; with no states played, its messages are not sent.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
