/*
 * Sends an auction buy request through the player context and waits for its ack as one network
 * transaction. RegisterNetworkEvent hooks OnAuctionItemBuyAck to the context's event, and
 * StartNetWorking sends the stored item id, count and cost. The handler keeps the reply and stops
 * the task, and UnregisterNetworkEvent unhooks it again.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.ProjectX.Protocol;
    using System;

    public class AuctionItemBuyReqNetTask : NetWorkTransactionTask
    {
        protected int m_itemId;
        protected int m_itemCount;
        protected long m_cost;
        protected AuctionItemBuyAck m_ack;

        public AuctionItemBuyReqNetTask(int itemId, int itemCount, long cost) : base(10f, true, false, false)
        {
            this.m_itemId = itemId;
            this.m_itemCount = itemCount;
            this.m_cost = cost;
        }

        protected void OnAuctionItemBuyAck(AuctionItemBuyAck ack)
        {
            this.m_ack = ack;
            // Any buy ack raised while the handler is hooked ends this task; the ack is not
            // matched against m_itemId.
            base.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnAuctionItemBuyAck += new Action<AuctionItemBuyAck>(this.OnAuctionItemBuyAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false when the context is not a ProjectXPlayerContext; otherwise it returns
            // the send call's own result.
            return ((playerContext != null) && playerContext.SendAuctionItemBuyReq(this.m_itemId, this.m_itemCount, this.m_cost));
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnAuctionItemBuyAck -= new Action<AuctionItemBuyAck>(this.OnAuctionItemBuyAck);
            }
        }

        /// <summary>
        /// Holds its default value until OnAuctionItemBuyAck runs, so read it after the task stops.
        /// </summary>
        public AuctionItemBuyAck Ack =>
            this.m_ack;
    }
}
