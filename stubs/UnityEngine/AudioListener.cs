// Stand-in for the Unity engine: AudioListener, the ears of the scene. Nothing is heard; the
// listener only keeps whether it is enabled, and the global volume and pause are kept as set.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        static float s_volume = 1f;

        /// <summary>The master volume, 0 to 1.</summary>
        public static float volume
        {
            get { return s_volume; }
            set { s_volume = Mathf.Clamp01(value); }
        }

        public static bool pause { get; set; }
    }
}
