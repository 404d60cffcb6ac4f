/*
 * Serializable flag telling whether the recharge item with this id was bought before.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class RechargeItemInfo
	{
		public int m_id;
		public bool m_isBoughtBefore;
	}
}
