using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// One change to a guild currency: who did it, when, by how much, the balance after, and the
    /// log type's own parameters.
    /// </summary>
    [Serializable]
    public class GuildCurrencyLogInfo
    {
        public GuildCurrencyLogType m_type;
        public DateTime m_time;
        public string m_gameUserId;
        public string m_operatorName;
        public long m_changeCount;
        public ulong m_currBalance;
        public int m_param;
    }
}
