namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A voice message: the recorded samples and how to play them back, and the state of its
    /// speech-to-text translation.
    /// </summary>
    public class ChatContentVoice : ChatInfo
    {
        /// <summary>
        /// The message's id on the server, by which its voice data is fetched again.
        /// </summary>
        public ulong m_instanceId;
        public byte[] m_voice;
        /// <summary>
        /// Length of the recording (as the recorder measures it).
        /// </summary>
        public int m_voiceLenth;
        public int m_audioFrequency;
        public int m_sampleLength;
        /// <summary>
        /// The server no longer holds the voice data.
        /// </summary>
        public bool m_isOverdued;
        public bool m_isAudio2String;
        /// <summary>
        /// The md5 of m_voice, the key of its speech-to-text request.
        /// </summary>
        public string m_audioMd5;
        public bool m_showTranslate;
    }
}
