/*
 * Sends an unshelve request for one auction item instance id through the player context and waits
 * for an integer result code. The register and unregister overrides hook and unhook the handler on
 * EventOnAuctionItemUnShelveAck. An ack received by the handler sets the code and stops the task.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class AuctionItemUnShelveReqNetTask : NetWorkTransactionTask
    {
        protected ulong m_instanceId;
        protected int m_result;

        public AuctionItemUnShelveReqNetTask(ulong instanceId) : base(10f, true, false, false)
        {
            this.m_instanceId = instanceId;
        }

        protected void OnAuctionItemUnShelveAck(int result)
        {
            this.m_result = result;
            // The event carries only the result code, so nothing here is compared with
            // m_instanceId.
            base.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnAuctionItemUnShelveAck += new Action<int>(this.OnAuctionItemUnShelveAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false, with nothing sent, when no ProjectXPlayerContext is available.
            return ((playerContext != null) && playerContext.SendAuctionItemUnShelveReq(this.m_instanceId));
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnAuctionItemUnShelveAck -= new Action<int>(this.OnAuctionItemUnShelveAck);
            }
        }

        /// <summary>
        /// Stays 0 until the ack handler runs.
        /// </summary>
        public int Result =>
            this.m_result;
    }
}
