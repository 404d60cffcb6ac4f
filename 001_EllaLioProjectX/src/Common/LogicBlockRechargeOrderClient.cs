/*
 * Client-side recharge orders. A full refresh replaces the stored orders along with a version, and
 * acknowledging an order removes it from the data container by instance id.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ZendaNex.Runtime;

    using EllaLio.ConfigData;
    using System.Collections.Generic;

    public class LogicBlockRechargeOrderClient : LogicBlockRechargeOrderBase
    {
        public void RefreshAllRechargeOrders(List<RechargeOrderInfo> orderList, int version)
		{
            // Unlike the other recharge client blocks, no list rebuild follows the refresh.
            DC.RefreshAllData(orderList, version);
		}

        public void RechargeOrderAcknowledge(ulong orderInstanceId)
        {
            m_dc.RemoveRechargeOrder(orderInstanceId);
        }

        private IRechargeOrderDataContainerClient DC
        {
			get
			{
                return m_dc as IRechargeOrderDataContainerClient;
			}
        }
    }
}
