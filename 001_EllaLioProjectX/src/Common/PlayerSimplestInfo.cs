using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The least that is shown of another player: name, avatar, level, profession and guild.
    /// m_CachedTime is when a cached copy goes stale; m_version is the server's version of it.
    /// </summary>
    [Serializable]
    public class PlayerSimplestInfo
    {
        public string m_gameUserId;
        public string m_name;
        public int m_avatarId;
        public int m_level;
        public ProfessionType m_profession;
        public uint m_guildId;
        public string m_guildName;
        public string m_guildCodeName;
        public uint m_allianceId;
        public string m_allianceName;
        public int m_evaluateScore;
        public ushort m_version;
        [NonSerialized]
        public DateTime m_CachedTime;
    }
}
