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

        // The gift CD keys the platform issued and no one used yet (the stand-in is issued none).
        private readonly HashSet<string> m_giftCDKeys = new HashSet<string>();

        /// <summary>
        /// A gift CD key exchanged: one the platform issued and not used yet (it is used now);
        /// any other is not a valid key (the client's -1883).
        /// </summary>
        public int ExchangeGiftCDKey(string key)
        {
            lock (m_lock)
            {
                return key != null && m_giftCDKeys.Remove(key) ? 0 : EllaLio.ProjectX.Common.ErrorCode.ErrCodeExchangeGiftCDKeyCode102;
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
