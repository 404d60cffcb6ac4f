using UnityEngine;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// The audio manager used when the game plays its sound through Unity's own audio rather than
    /// CRI: the channels of AudioManager, and the default audio listener object that the screens
    /// without a camera listener of their own switch on and off.
    /// </summary>
    public class AudioManager4Unity : AudioManager
    {
        private const string DefaultAudioListenerName = "DefaultAudioListener";

        private static AudioManager4Unity m_instance;
        protected GameObject m_defaultAudioListenerGo;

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
        /// Switches the default listener object on or off; it is made on first use and kept
        /// across scene loads.
        /// </summary>
        public void EnableDefaultAudioListener(bool enable)
        {
            if (m_defaultAudioListenerGo == null)
            {
                m_defaultAudioListenerGo = new GameObject(DefaultAudioListenerName);
                Object.DontDestroyOnLoad(m_defaultAudioListenerGo);
            }
            if (m_defaultAudioListenerGo.activeSelf != enable)
            {
                m_defaultAudioListenerGo.SetActive(enable);
            }
        }
    }
}
