// Stand-in for the Unity engine: Animator. It has no controller asset to play, so it keeps the
// parameters that the code sets (their names, types and values) and nothing moves.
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
        public void SetInteger(string name, int value) { Param(name, AnimatorControllerParameterType.Int).defaultInt = value; }
        public void SetFloat(string name, float value) { Param(name, AnimatorControllerParameterType.Float).defaultFloat = value; }
        public float GetFloat(string name) { return m_params.TryGetValue(name, out var p) ? p.defaultFloat : 0f; }

        /// <summary>Sets a trigger; with no states to move through, it stays set.</summary>
        public void SetTrigger(string name) { Param(name, AnimatorControllerParameterType.Trigger).defaultBool = true; }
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
