/*
 * Sends a request to create a guild-trade transport for a count of one configured item at a price,
 * tied to a purchase order named by its own solar system id and instance id, and waits for the
 * ack. The lifecycle matches the purchase-order tasks. OnGetAck is subscribed in
 * RegisterNetworkEvent, stores the ack code in Result and stops the task, and is unsubscribed in
 * UnregisterNetworkEvent.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class SendGuildTradeTransportCreateNetTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly int m_solarSystemId;
        private readonly EllaLio.ConfigData.StoreItemType m_itemType;
        private readonly int m_configId;
        private readonly int m_count;
        private readonly long m_price;
        /// <summary>
        /// These two identify the purchase order, whose solar system id is kept separately from
        /// m_solarSystemId and may differ from it.
        /// </summary>
        private readonly int m_purchaseSolarSystemId;
        private readonly ulong m_purchaseInstanceId;

        public SendGuildTradeTransportCreateNetTask(int solarSystemId, EllaLio.ConfigData.StoreItemType itemType, int configId, int count, long price, int purchaseSolarSystemId, ulong purchaseInstanceId) : base(10f, true, false, false)
        {
            // int.MinValue stays in place if no transport-create ack arrives.
            this.m_result = -2147483648;
            this.m_solarSystemId = solarSystemId;
            this.m_itemType = itemType;
            this.m_configId = configId;
            this.m_count = count;
            this.m_price = price;
            this.m_purchaseSolarSystemId = purchaseSolarSystemId;
            this.m_purchaseInstanceId = purchaseInstanceId;
        }

        private void OnGetAck(int result)
        {
            this.m_result = result;
            base.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildTradeTransportCreateAck += new Action<int>(this.OnGetAck);
            }
        }

        public int Result =>
            this.m_result;

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // All seven fields go to the send call in constructor order; the task returns false
            // when the context is missing or the send reports failure.
            return (playerCtx != null) && playerCtx.SendGuildTradeTransportCreateReq(this.m_solarSystemId, this.m_itemType, this.m_configId, this.m_count, this.m_price, this.m_purchaseSolarSystemId, this.m_purchaseInstanceId);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                // Removes the handler with an equal delegate, so later acks no longer reach this
                // task.
                playerCtx.EventOnGuildTradeTransportCreateAck -= new Action<int>(this.OnGetAck);
            }
        }
    }
}
