using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's enemies as the diplomacy screen shows them, at the server's m_version.
    /// </summary>
    [Serializable]
    public class GuildDiplomacyEnemyViewInfo
    {
        public ushort m_version;
        public List<PlayerSimplestInfo> m_enemyPlayer = new List<PlayerSimplestInfo>();
        public List<GuildSimplestInfo> m_enemyGuild = new List<GuildSimplestInfo>();
        public List<AllianceBasicInfo> m_enemyAllience = new List<AllianceBasicInfo>();
    }
}
