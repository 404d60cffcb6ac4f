/*
 * Full report of one guild battle. It holds the battle's identity, the two guilds, its timing,
 * outcome and current status, and inflicted-loss and ship-loss totals for the whole battle and for
 * each side. Four detail lists hold player, guild, ship and building statistics. The constructor
 * creates all four lists empty, so a new report can be filled by adding to them without null
 * checks.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildBattleReportInfo
    {      
        public ushort m_version;
        public ulong m_guildBattleInstanceId;
        public int m_solarSystemId;
        public GuildBattleType m_type;
        public GuildSimplestInfo m_attackerGuildInfo;
        public GuildSimplestInfo m_defenderGuildInfo;
        public int m_npcGuildConfigId;
        public DateTime m_startTime;
        public DateTime m_endTime;
        public bool m_isAttackerWin;
        public GuildBattleStatus m_status;
        public DateTime m_currStatusStartTime;
        public DateTime m_currStatusEndTime;
        /// <summary>
        /// Whole-battle totals come first, then the same two figures split into defender and
        /// attacker.
        /// </summary>
        public double m_totalKillingLostBindMoney;
        public int m_totalSelfLostShipCount;
        public double m_defenderKillingLostBindMoney;
        public int m_defenderSelfLostShipCount;
        public double m_attackerKillingLostBindMoney;
        public int m_attackerSelfLostShipCount;
        public List<GuildBattlePlayerKillLostStatInfo> m_playerKillLostStatInfoList;
        public List<GuildBattleGuildKillLostStatInfo> m_guildKillLostStatInfoList;
        public List<GuildBattleShipLostStatInfo> m_shipLostStatInfoList;
        public List<GuildBattleGuildBuildingSimpleInfo> m_guildBuildingSimpleInfoList;

        public GuildBattleReportInfo()
        {
            m_playerKillLostStatInfoList = new List<GuildBattlePlayerKillLostStatInfo>();
            m_guildKillLostStatInfoList = new List<GuildBattleGuildKillLostStatInfo>();
            m_shipLostStatInfoList = new List<GuildBattleShipLostStatInfo>();
            m_guildBuildingSimpleInfoList = new List<GuildBattleGuildBuildingSimpleInfo>();
        }
    }
}
