using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A message on the guild's message board: who wrote it (and for which guild), when, what it
    /// says, and whether an admin deleted it.
    /// </summary>
    [Serializable]
    public class GuildMessageInfo
    {
        public ulong m_instanceId;
        public string m_playerUserId;
        public string m_playerName;
        public uint m_playerGuildId;
        public GuildSimplestInfo m_playerGuildInfo;
        public PlayerSimplestInfo m_playerSimpleInfo;
        public string m_content;
        public DateTime m_time;
        public bool m_delete;
        public string m_deleteAdminGameUserId;
        public string m_deleteAdminName;
    }
}
