/*
 * Sends one guild-trade purchase-order creation request and waits for its acknowledgement.
 * RegisterNetworkEvent attaches OnGetAck to the player context's create-ack event, and
 * StartNetWorking sends a request built from the constructor's fields. The first ack stores its
 * code in Result and stops the task. UnregisterNetworkEvent detaches the same handler.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class SendGuildTradePurchaseOrderCreateNetTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly int m_solarSystemId;
        private readonly StoreItemType m_storeItemType;
        private readonly int m_configId;
        private readonly int m_count;
        private readonly long m_price;

        public SendGuildTradePurchaseOrderCreateNetTask(int solarSystemId, StoreItemType storeItemType, int configId, int count, long price) : base(10f, true, false, false)
        {
            // int.MinValue marks that no ack has arrived; Result returns it until OnGetAck
            // overwrites it.
            this.m_result = -2147483648;
            this.m_solarSystemId = solarSystemId;
            this.m_storeItemType = storeItemType;
            this.m_configId = configId;
            this.m_count = count;
            this.m_price = price;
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
            // If the player context is not a ProjectXPlayerContext, nothing is subscribed and
            // StartNetWorking also returns false.
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildTradePurchaseOrderCreateAck += new Action<int>(this.OnGetAck);
            }
        }

        public int Result =>
            this.m_result;

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The base call's return value is not used; the result is true only when the cast
            // succeeds and the send call returns true.
            return (playerCtx != null) && playerCtx.SendGuildTradePurchaseOrderCreateReq(this.m_solarSystemId, this.m_storeItemType, this.m_configId, this.m_count, this.m_price);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                // A fresh delegate for the same instance and method compares equal, so this
                // removes the one added at registration.
                playerCtx.EventOnGuildTradePurchaseOrderCreateAck -= new Action<int>(this.OnGetAck);
            }
        }
    }
}
