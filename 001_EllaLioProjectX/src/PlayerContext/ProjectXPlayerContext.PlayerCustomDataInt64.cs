using System;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// One named long value that a screen stores in the client's own custom data section.
        /// </summary>
        [Serializable]
        public class PlayerCustomDataInt64
        {
            public string m_key;
            public long m_value;

            public PlayerCustomDataInt64(string key, long value)
            {
                m_key = key;
                m_value = value;
            }
        }
    }
}
