/*
 * Sends a callback request for one auction item instance id through the player context and waits
 * for an integer result code. RegisterNetworkEvent hooks the handler to
 * EventOnAuctionItemCallBackAck and UnregisterNetworkEvent unhooks it. An arriving ack stores the
 * code and stops the task.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class AuctionItemCallBackReqNetTask : NetWorkTransactionTask
    {
        protected ulong m_instanceId;
        protected int m_result;

        public AuctionItemCallBackReqNetTask(ulong instanceId) : base(10f, true, false, false)
        {
            this.m_instanceId = instanceId;
        }

        protected void OnAuctionItemCallBackAck(int result)
        {
            this.m_result = result;
            base.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnAuctionItemCallBackAck += new Action<int>(this.OnAuctionItemCallBackAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The && short-circuits, so no request is sent and false is returned when the context
            // cast yields null.
            return ((playerContext != null) && playerContext.SendAuctionItemCallBackReq(this.m_instanceId));
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // Removing a freshly built delegate works because delegates compare equal by
                // target and method.
                playerContext.EventOnAuctionItemCallBackAck -= new Action<int>(this.OnAuctionItemCallBackAck);
            }
        }

        /// <summary>
        /// Stays 0 until an ack arrives.
        /// </summary>
        public int Result =>
            this.m_result;
    }
}
