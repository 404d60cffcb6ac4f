/*
 * Serializable monthly card state with an expiry time and a daily-reward flag.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class RechargeMonthlyCardInfo
	{
		/// <summary>
		/// Both event flags start true, so a new record reports both events as already fired.
		/// </summary>
		public RechargeMonthlyCardInfo()
		{
			this.m_isExpireEventFired = true;
			this.m_isNearExpireEventFired = true;
		}

		public int m_id;
		public DateTime m_expireTime;
		public bool m_isDailyRewardReceived;
		public bool m_isExpireEventFired;
		public bool m_isNearExpireEventFired;
	}
}
