/*
 * Requests the auction listing for one item type through the player context and keeps the returned
 * AuctionItemTypeListAck. RegisterNetworkEvent hooks OnAuctionItemTypeList to the context's
 * list-ack event, and StartNetWorking sends the type. The handler stores the ack and stops the
 * task, and UnregisterNetworkEvent unhooks it.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.ProjectX.Protocol;
    using System;

    public class AuctionItemTypeListReqNetTask : NetWorkTransactionTask
    {
        protected int m_itemType;
        protected AuctionItemTypeListAck m_ack;

        public AuctionItemTypeListReqNetTask(NpcShopItemType itemType) : base(10f, true, false, false)
        {
            // The type is kept as the enum's underlying integer, which is the form passed to
            // SendAuctionItemTypeListReq.
            this.m_itemType = (int) itemType;
        }

        protected void OnAuctionItemTypeList(AuctionItemTypeListAck ack)
        {
            this.m_ack = ack;
            // Any list ack raised while the handler is hooked ends the task, even one for another
            // item type.
            base.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnAuctionItemTypeListAck += new Action<AuctionItemTypeListAck>(this.OnAuctionItemTypeList);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false without sending if the context is not a ProjectXPlayerContext.
            return ((playerContext != null) && playerContext.SendAuctionItemTypeListReq(this.m_itemType));
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnAuctionItemTypeListAck -= new Action<AuctionItemTypeListAck>(this.OnAuctionItemTypeList);
            }
        }

        public AuctionItemTypeListAck Ack =>
            this.m_ack;
    }
}
