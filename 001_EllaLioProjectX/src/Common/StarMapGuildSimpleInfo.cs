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

        /// <summary>
        /// Takes every value of source; the logo is shared, not copied.
        /// </summary>
        public void CopyForm(StarMapGuildSimpleInfo source)
        {
            m_guildId = source.m_guildId;
            m_name = source.m_name;
            m_codeName = source.m_codeName;
            m_logoInfo = source.m_logoInfo;
            m_allianceId = source.m_allianceId;
        }
    }
}
