/*
 * Holds a guild's mining state as plain serializable data: GuildMiningInfo keeps the balance
 * schedule and a list of GuildMiningAreaInfo entries, each tied to a building and solar system,
 * and each area lists mineral config ids with counts as GuildMiningMineralInfo. Beyond
 * constructors that allocate lists and set defaults, the types have no logic.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class GuildMiningMineralInfo
	{
        public GuildMiningMineralInfo()
        {
        }
		/// <summary>
		/// Copy constructor; both fields are ints, so the new object shares nothing with info.
		/// </summary>
		public GuildMiningMineralInfo(GuildMiningMineralInfo info)
		{
			m_configId = info.m_configId;
			m_count = info.m_count;
		}
		public int m_configId;
		public int m_count;
	}

	[Serializable]
	public class GuildMiningAreaInfo
	{
        public GuildMiningAreaInfo()
        {
            this.m_miningBalanceTotalRewardInfos = new System.Collections.Generic.List<GuildMiningMineralInfo>();
        }
		public ulong m_buildingInstanceId;
		public int m_solarSystemId;
		public GuildMiningStatus m_miningStatus;
		public DateTime m_currMiningStatusStartTime;
		public DateTime m_currMiningStatusEndTime;

		//采矿机器人分批采矿相关
		public int m_miningBalanceRoundTotalCount;
		public int m_miningBalanceRoundCompletedCount;
		public List<GuildMiningMineralInfo> m_miningBalanceTotalRewardInfos;
	}

	[Serializable]
	public class GuildMiningInfo
	{
        public GuildMiningInfo()
        {
            // MaxValue is later than every other DateTime, and -1 lies outside any valid hour or
            // minute, so a fresh object holds no real balance time.
            m_nextBalanceTime = DateTime.MaxValue;
            m_nextNextBalanceTime = DateTime.MaxValue;
            m_miningBalanceTimeHour = -1;
            m_miningBalanceTimeMinute = -1;
            m_miningAreaInfoList = new List<GuildMiningAreaInfo>();
        }
		public DateTime m_nextBalanceTime;
		public DateTime m_nextNextBalanceTime;
		public int m_miningBalanceTimeHour;
		public int m_miningBalanceTimeMinute;

		public List<GuildMiningAreaInfo> m_miningAreaInfoList;
	}


}
