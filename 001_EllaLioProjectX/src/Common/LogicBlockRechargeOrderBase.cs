/*
 * Provides the player's recharge orders through the order data container, which holds all order
 * state; nothing is cached here. Initialize must run first to bind that container. Lookup, add and
 * remove pass straight through, while the remaining queries scan the container's full order list
 * by status.
 */
using System.Collections.Generic;
using ConfigData = EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockRechargeOrderBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected IRechargeOrderDataContainer m_dc;

        public LogicBlockRechargeOrderBase()
        {
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_dc = m_lbPlayerCtx.GetRechargeOrderDC();

            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        public RechargeOrderInfo GetRechargeOrder(ulong orderInstanceId)
        {
            // Returns whatever the container returns for the id, with no check here.
            return m_dc.GetRechargeOrder(orderInstanceId);
        }

        public void AddRechargeOrder(RechargeOrderInfo order)
        {
            m_dc.AddRechargeOrder(order);
        }

        public void RemoveRechargeOrder(ulong orderInstanceId)
        {
            m_dc.RemoveRechargeOrder(orderInstanceId);
        }

        /// <summary>
        /// True if any Ongoing order matches both the goods type and the goods id; orders in any
        /// other status are ignored.
        /// </summary>
        public bool IsOngoingOrderExistsForGoods(RechargeGoodsType goodsType, int goodsId)
        {
            foreach (var order in m_dc.GetRechargeOrderList())
            {
                if (order.m_status == RechargeOrderInfoStatus.Ongoing && order.m_goodsType == goodsType && order.m_goodsId == goodsId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a new list on each call, so callers may change it freely. It holds only Ongoing
        /// orders, in container order.
        /// </summary>
        public List<RechargeOrderInfo> GetOngoingOrderList()
        {
            List<RechargeOrderInfo> orderList = new List<RechargeOrderInfo>();
            foreach (var order in m_dc.GetRechargeOrderList())
            {
                if (order.m_status == RechargeOrderInfoStatus.Ongoing)
                {
                    orderList.Add(order);
                }
            }

            return orderList;
        }

        /// <summary>
        /// Same pattern for Unacknowledged orders. An order in any status other than these two
        /// appears in neither list.
        /// </summary>
        public List<RechargeOrderInfo> GetUnacknowledgedOrderList()
        {
            List<RechargeOrderInfo> orderList = new List<RechargeOrderInfo>();
            foreach (var order in m_dc.GetRechargeOrderList())
            {
                if (order.m_status == RechargeOrderInfoStatus.Unacknowledged)
                {
                    orderList.Add(order);
                }
            }

            return orderList;
        }
    }
}
