using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A guild action running in a solar system: its progress, when it expires, and whether it
    /// failed or was completed.
    /// </summary>
    [Serializable]
    public class GuildActionInfo
    {
        public ulong m_instanceId;
        public int m_configId;
        public int m_solarSystemId;
        public int m_process;
        public bool m_isFail;
        public DateTime m_expiryTime;
        public DateTime m_completedTime;
    }
}
