/*
 * Sends a request to delete a guild-trade purchase order, identified by instance id, solar system
 * id and version, then waits for the delete ack. Subscription in RegisterNetworkEvent, sending in
 * StartNetWorking and removal in UnregisterNetworkEvent follow the same pattern as the create
 * task. The ack's code becomes Result.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class SendGuildTradePurchaseOrderDeleteNetTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly ulong m_instanceId;
        private readonly int m_solarSystemId;
        private readonly ushort m_version;

        public SendGuildTradePurchaseOrderDeleteNetTask(ulong instanceId, int solarSystemId, ushort version) : base(10f, true, false, false)
        {
            // Stays int.MinValue when no delete ack reaches OnGetAck.
            this.m_result = -2147483648;
            this.m_instanceId = instanceId;
            this.m_solarSystemId = solarSystemId;
            this.m_version = version;
        }

        private void OnGetAck(int result)
        {
            this.m_result = result;
            // Stopping here ends the wait as soon as the code is stored, so on an ack Result is
            // set before the task finishes.
            base.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildTradePurchaseOrderDeleteAck += new Action<int>(this.OnGetAck);
            }
        }

        public int Result =>
            this.m_result;

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // False when the context is not a ProjectXPlayerContext or the delete send returns
            // false; the base result is ignored.
            return (playerCtx != null) && playerCtx.SendGuildTradePurchaseOrderDeleteReq(this.m_instanceId, this.m_solarSystemId, this.m_version);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildTradePurchaseOrderDeleteAck -= new Action<int>(this.OnGetAck);
            }
        }
    }
}
