/*
 * Serializable per-guild kill and loss tally for one battle side: its guild, its own loss and the
 * loss it inflicted, both as doubles.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildBattleGuildKillLostStatInfo
    {
        public GuildBattleGroupType m_groupType;
        public GuildSimplestInfo m_guildInfo;
        public double m_selfLostBindMoney;
        public double m_killingLostBindMoney;
    }
}
