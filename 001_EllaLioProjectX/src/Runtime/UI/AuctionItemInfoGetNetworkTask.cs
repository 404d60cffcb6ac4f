/*
 * Sends an auction item info request for one item id through the player context and waits for the
 * matching ack event. RegisterNetworkEvent attaches the ack handler and UnregisterNetworkEvent
 * detaches it from the same event. StartNetWorking sends the request and returns whether the send
 * succeeded, and the handler stores the ack, then calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AuctionItemInfoGetNetworkTask : NetWorkTransactionTask
    {
        public int AuctionItemId;
        /// <summary>
        /// Stays 0, and ackInfo stays null, until an ack arrives, so read Result and ackInfo only
        /// after OnAuctionItemInfoGetAck has run.
        /// </summary>
        private int m_result;
        public AuctionItemInfoAck ackInfo;
        public AuctionItemInfoGetNetworkTask(int AuctionItemId)
            : base(10.0f, true, false, false)
        {
            this.AuctionItemId = AuctionItemId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnAuctionItemInfoAck += OnAuctionItemInfoGetAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnAuctionItemInfoAck -= OnAuctionItemInfoGetAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return pc.SendAuctionItemInfoReq(AuctionItemId);
        }

        private void OnAuctionItemInfoGetAck(AuctionItemInfoAck result)
        {
            m_result = result.Result;
            ackInfo = result;

            Stop();
        }

        public int Result
        {
            get
            {
                return m_result;
            }
        }
    }

}
