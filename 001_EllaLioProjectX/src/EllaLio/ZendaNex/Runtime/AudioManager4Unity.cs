using UnityEngine;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// The audio manager used when the game plays its sound through Unity's own audio (CRI off):
    /// the channels of AudioManager, and the default audio listener that hears the scenes that
    /// bring no listener of their own.
    /// </summary>
    public class AudioManager4Unity : AudioManager
    {
        private static AudioManager4Unity m_instance;
        private AudioListener m_defaultAudioListener;

        public static AudioManager4Unity Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new AudioManager4Unity();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Switches the default listener on or off; it is made, on an object that outlives scene
        /// changes, the first time it is switched on.
        /// </summary>
        public void EnableDefaultAudioListener(bool enable)
        {
            if (m_defaultAudioListener == null)
            {
                if (!enable)
                {
                    return;
                }
                GameObject listenerGo = new GameObject("DefaultAudioListener");
                Object.DontDestroyOnLoad(listenerGo);
                m_defaultAudioListener = listenerGo.AddComponent<AudioListener>();
            }
            m_defaultAudioListener.enabled = enable;
        }
    }
}
