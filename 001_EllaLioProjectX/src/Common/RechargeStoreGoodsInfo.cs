/*
 * Per-goods purchase counts, both total and for the current cycle, with the next refresh time.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	public class RechargeStoreGoodsInfo
	{
		public RechargeGoodsType m_type;
		public int m_goodsId;
		public int m_totalBuyCount;
		public int m_currCycleBuyCount;
		public DateTime m_nextRefreshTime;
	}
}
