/*
 * Brief view of a sovereignty battle: start time, attacker and defender guilds, an NPC guild
 * config id, and status with its time window.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class SovereignBattleSimpleInfo
    {
        public DateTime m_startTime;
        public GuildSimplestInfo m_attackerGuildInfo;
        public GuildSimplestInfo m_defenderGuildInfo;
        public int m_npcGuildConfigId;
        public GuildBattleStatus m_status;
        public DateTime m_currStatusStartTime;
        public DateTime m_currStatusEndTime;
    }
}
