using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's friends as the diplomacy screen shows them, at the server's m_version.
    /// </summary>
    [Serializable]
    public class GuildDiplomacyFriendlyViewInfo
    {
        public ushort m_version;
        public List<PlayerSimplestInfo> m_friendlyPlayer = new List<PlayerSimplestInfo>();
        public List<GuildSimplestInfo> m_friendlyGuild = new List<GuildSimplestInfo>();
        public List<AllianceBasicInfo> m_friendlyAllience = new List<AllianceBasicInfo>();
    }
}
