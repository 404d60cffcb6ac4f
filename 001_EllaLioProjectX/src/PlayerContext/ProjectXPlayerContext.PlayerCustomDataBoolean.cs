using System;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// One named bool value that a screen stores in the client's own custom data section.
        /// </summary>
        [Serializable]
        public class PlayerCustomDataBoolean
        {
            public string m_key;
            public bool m_value;

            public PlayerCustomDataBoolean(string key, bool value)
            {
                m_key = key;
                m_value = value;
            }
        }
    }
}
