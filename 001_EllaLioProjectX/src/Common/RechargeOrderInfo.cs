/*
 * Serializable recharge order: instance id, goods type and id, creation, payment and delivery
 * times, status, and one customized string field.
 */
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class RechargeOrderInfo
	{
		public ulong m_orderInstanceId;
		public RechargeGoodsType m_goodsType;
		public int m_goodsId;
		public DateTime m_orderCreateTime;
		public DateTime m_orderPaymentTime;
		public DateTime m_orderDeliverTime;
		public RechargeOrderInfoStatus m_status;
		public string m_customizedField1;
	}
}
