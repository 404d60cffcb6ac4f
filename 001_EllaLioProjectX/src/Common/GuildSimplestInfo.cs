using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The least that is shown of a guild: its id (m_guild), names, logo, size, base and alliance.
    /// m_CachedTime is when a cached copy goes stale.
    /// </summary>
    [Serializable]
    public class GuildSimplestInfo
    {
        public uint m_guild;
        public string m_name;
        public string m_codeName;
        public GuildAllianceLanguageType m_languageType;
        public int m_memberCount;
        public int m_baseSolarSystem;
        public int m_baseStation;
        public GuildJoinPolicy m_joinType;
        public GuildLogoInfo m_logoInfo;
        public uint m_allianceId;
        public string m_allianceName;
        public string m_leaderGameUserName;
        [NonSerialized]
        public DateTime m_CachedTime;
    }
}
