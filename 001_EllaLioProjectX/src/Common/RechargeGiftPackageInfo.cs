/*
 * Serializable gift package state: id, category, buy limit type, the current cycle's limit and
 * count, a triggered flag, and refresh and expire times that stay DateTime.MaxValue until set.
 */
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class RechargeGiftPackageInfo
	{
		public RechargeGiftPackageInfo()
		{
			this.m_nextRefreshTime = DateTime.MaxValue;
			this.m_expireTime = DateTime.MaxValue;
		}

		public int m_id;
		public GiftPackageCategory m_category;
		public GiftPackageBuyCountLimitType m_buyCountLimitType;
		public int m_currCycleBuyCountLimit;
		public int m_currCycleBuyCount;
		public DateTime m_nextRefreshTime;
		public DateTime m_expireTime;
		public bool m_isTriggered;
	}
}
