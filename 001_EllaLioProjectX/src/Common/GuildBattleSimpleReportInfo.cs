/*
 * Short report of a guild battle from one guild's side. It names self and enemy guild instead of
 * attacker and defender, records that guild's side in m_groupType, and holds a building type, the
 * status window, the outcome as m_isWin and the two loss sums.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildBattleSimpleReportInfo
    {
        public ulong m_guildBattleInstanceId;
        public int m_solarSystemId;
        public GuildBattleType m_type;
        public ConfigData.GuildBuildingType m_buildingType;
        public GuildBattleGroupType m_groupType;
        public GuildSimplestInfo m_selfGuildInfo;
        public GuildSimplestInfo m_enemyGuildInfo;
        public int m_npcGuildConfigId;
        public GuildBattleStatus m_status;
        public DateTime m_currStatusStartTime;
        public DateTime m_currStatusEndTime;
        public bool m_isWin;
        public double m_killingLostBindMoney;
        public double m_selfLostBindMoney;
        public DateTime m_startTime;
        public DateTime m_endTime;
        
    }
}
