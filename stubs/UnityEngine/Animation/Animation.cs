// Stand-in for the Unity engine: Animation (the legacy player) and AnimationClip. Playing a clip
// runs for the clip's length on the player loop and then stops, so code that waits for the end
// goes on; nothing moves.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
        public AnimationEvent[] events { get; set; }
    }

    /// <summary>A function of the animated object's scripts that the clip calls at its time.</summary>
    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public class Animation : Behaviour
    {
        [System.NonSerialized] float m_endTime = -1f;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;

        public bool isPlaying { get { return m_endTime >= 0f && Time.time < m_endTime; } }

        public bool Play()
        {
            if (clip == null) return false;
            m_endTime = Time.time + clip.length;
            return true;
        }

        public void Stop() { m_endTime = -1f; }
    }
}
