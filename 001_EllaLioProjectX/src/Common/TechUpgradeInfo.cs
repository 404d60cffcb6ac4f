/*
 * Serializable tech upgrade state with id, level, times, working captain and costs.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class TechUpgradeInfo
	{
		public int m_id;
		public int m_level;
		public DateTime m_startTime;
		public DateTime m_endTime;
		public DateTime m_originalEndTime;
		public ulong m_workingCaptain;
		public List<CostInfo> m_costList;

		/// <summary>
		/// The rest time counts down to m_endTime, but the total spans from start to
		/// m_originalEndTime. Each method returns zero instead of a negative span.
		/// </summary>
		public TimeSpan GetRestTime(DateTime currTime)
		{
			if (currTime > this.m_endTime)
			{
				return TimeSpan.Zero;
			}
			return this.m_endTime - currTime;
		}

		public TimeSpan GetTotalTime()
		{
			if (this.m_originalEndTime < this.m_startTime)
			{
				return TimeSpan.Zero;
			}
			return this.m_originalEndTime - this.m_startTime;
		}
	}
}
