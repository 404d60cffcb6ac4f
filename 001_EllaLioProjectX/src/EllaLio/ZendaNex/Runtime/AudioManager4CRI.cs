namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// The audio manager used when the game plays its sound through CRI: the channels of
    /// AudioManager, and the CRI sound provider that the CRI audio sources play their cues through.
    /// </summary>
    public class AudioManager4CRI : AudioManager
    {
        private static AudioManager4CRI m_instance;
        protected CRIProvider m_criProvider;

        public static AudioManager4CRI Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new AudioManager4CRI();
                }
                return m_instance;
            }
        }

        public void SetCRIProvider(CRIProvider provider)
        {
            m_criProvider = provider;
        }

        public CRIProvider GetCRIProvider()
        {
            return m_criProvider;
        }

        /// <summary>The cue's length in seconds; 0 for a cue that no loaded cue sheet holds.</summary>
        public float GetCueLength(string cueName)
        {
            long lengthMs = CriAtomCueLengths.GetLengthMs(cueName);
            return lengthMs > 0 ? lengthMs / 1000f : 0f;
        }
    }
}
