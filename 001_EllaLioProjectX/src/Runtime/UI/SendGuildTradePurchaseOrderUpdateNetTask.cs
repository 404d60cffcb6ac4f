/*
 * Sends a request that changes the count and price of an existing guild-trade purchase order,
 * keyed by instance id, solar system id and version, and waits for the update ack. OnGetAck is
 * attached by RegisterNetworkEvent and detached by UnregisterNetworkEvent; it records the returned
 * code and stops the task.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class SendGuildTradePurchaseOrderUpdateNetTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly ulong m_instanceId;
        private readonly int m_solarSystemId;
        private readonly int m_count;
        private readonly long m_price;
        /// <summary>
        /// Passed through unchanged with the request; the task never compares or increments it.
        /// </summary>
        private readonly ushort m_version;

        public SendGuildTradePurchaseOrderUpdateNetTask(ulong instanceId, int solarSystemId, int count, long price, ushort version) : base(10f, true, false, false)
        {
            // int.MinValue means no update ack has been recorded yet.
            this.m_result = -2147483648;
            this.m_instanceId = instanceId;
            this.m_solarSystemId = solarSystemId;
            this.m_count = count;
            this.m_price = price;
            this.m_version = version;
        }

        private void OnGetAck(int result)
        {
            this.m_result = result;
            base.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // Without a ProjectXPlayerContext, the handler is not attached and the send in
            // StartNetWorking returns false, so Result stays at its initial value.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildTradePurchaseOrderUpdateAck += new Action<int>(this.OnGetAck);
            }
        }

        public int Result =>
            this.m_result;

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Fields go out in the constructor's order: instance id, solar system id, count,
            // price, version.
            return (playerCtx != null) && playerCtx.SendGuildTradePurchaseOrderUpdateReq(this.m_instanceId, this.m_solarSystemId, this.m_count, this.m_price, this.m_version);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildTradePurchaseOrderUpdateAck -= new Action<int>(this.OnGetAck);
            }
        }
    }
}
