using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The little the star map shows of a guild: its names, logo and alliance.
    /// </summary>
    [Serializable]
    public class StarMapGuildSimpleInfo
    {
        public uint m_guildId;
        public string m_name;
        public string m_codeName;
        public GuildLogoInfo m_logoInfo;
        public uint m_allianceId;
    }
}
