// Stand-in for the game server: the recharge orders' numbers and the payments the billing platform reports for them.
using System.Collections.Generic;

namespace GameServer
{
    public partial class AccountStore
    {
        private ulong m_lastRechargeOrderId;
        private readonly HashSet<ulong> m_paidRechargeOrders = new HashSet<ulong>();

        public ulong NewRechargeOrderId()
        {
            lock (m_lock)
            {
                return ++m_lastRechargeOrderId;
            }
        }

        /// <summary>
        /// The billing platform's notice that an order was paid (nothing here pays: only a test
        /// calls it, as the platform would); the order's session delivers it on its next tick.
        /// </summary>
        public void OnRechargeOrderPaid(ulong orderInstanceId)
        {
            lock (m_lock)
            {
                m_paidRechargeOrders.Add(orderInstanceId);
            }
        }

        /// <summary>True once for a paid order: its payment is taken for the delivery.</summary>
        public bool TakeRechargePayment(ulong orderInstanceId)
        {
            lock (m_lock)
            {
                return m_paidRechargeOrders.Remove(orderInstanceId);
            }
        }
    }
}
