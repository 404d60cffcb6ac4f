/*
 * Records how many of one goods type and id were bought and when.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	public class RechargeGoodsPurchaseHistory
	{
		public RechargeGoodsType m_goodsType;
		public int m_goodsId;
		public int m_purchaseCount;
		public DateTime m_purchaseTime;
	}
}
