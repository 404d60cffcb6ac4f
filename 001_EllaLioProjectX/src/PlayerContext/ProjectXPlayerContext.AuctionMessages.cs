/*
 * Handles auction server replies and notifications. Each handler logs the message, applies it to
 * m_lbAuction when it succeeds, and then raises its event, so listeners see the updated local
 * state. Type-list, item-info and buy replies are forwarded whole and change nothing locally.
 * Shelve, call-back, take-down and list replies pass only the result code, where 0 means success.
 * A nonzero result leaves local data untouched but is still raised. Convert2AuctionItemDetailInfo
 * turns a proto item into the local detail type that the shelve and list handlers store.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The auction house: item types and orders on sale, buying, and the player's own items on
    /// shelf (putting on, calling back, taking down, their list and its updates).
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<AuctionItemTypeListAck> EventOnAuctionItemTypeListAck;

        public event Action<AuctionItemInfoAck> EventOnAuctionItemInfoAck;

        /// <summary>
        /// Carries only the result code of the list reply, so listeners read the refreshed list
        /// from the auction logic block.
        /// </summary>
        public event Action<int> EventOnPlayerAuctionItemAck;

        public event Action EventOnPlayerAuctionItemUpdateNtf;

        /// <summary>
        /// Copies the fields one to one. The state integer is cast to AuctionItemState without a
        /// range check, so undefined values pass through.
        /// </summary>
        private static AuctionItemDetailInfo Convert2AuctionItemDetailInfo(ProAuctionItemDetailInfo proInfo)
        {
            AuctionItemDetailInfo info = new AuctionItemDetailInfo();
            info.m_auctionItemInsId = proInfo.AuctionItemInsId;
            info.m_auctionItemId = proInfo.AuctionItemId;
            info.m_auctionItemState = (AuctionItemState)proInfo.AuctionItemState;
            info.m_auctionItemCurrCount = proInfo.AuctionItemCurrCount;
            info.m_price = proInfo.Price;
            info.m_marketPrice = proInfo.MarketPrice;
            // ExpireTime is taken as DateTime ticks, so the server must send tick counts and not
            // Unix seconds.
            info.m_expireTime = new DateTime(proInfo.ExpireTime);
            return info;
        }

        public void OnAuctionItemTypeListAck(AuctionItemTypeListAck ack)
        {
            Debug.Log(string.Format("OnAuctionItemTypeListAck Result:{0} count:{1}", ack.Result, ack.ItemList.Count));
            EventOnAuctionItemTypeListAck?.Invoke(ack);
        }

        public void OnAuctionItemInfoAck(AuctionItemInfoAck ack)
        {
            Debug.Log(string.Format("OnAuctionItemInfoAck Result:{0} TotalItemCount:{1}", ack.Result, ack.TotalItemCount));
            EventOnAuctionItemInfoAck?.Invoke(ack);
        }

        public void OnAuctionItemBuyAck(AuctionItemBuyAck ack)
        {
            Debug.Log(string.Format("OnAuctionItemBuyAck Result:{0}", ack.Result));
            EventOnAuctionItemBuyAck?.Invoke(ack);
        }

        /// <summary>
        /// The fee is charged and the new item joins the player's list, replacing the one it was
        /// put on again from.
        /// </summary>
        public void OnAuctionItemOnShelveAck(AuctionItemOnShelveAck ack)
        {
            Debug.Log(string.Format("OnAuctionItemOnShelveAck Result:{0} AuctionItemInsId:{1}", ack.Result, ack.AuctionItemInsId));
            // Success alone is not enough. A result of 0 without NewAuctionItem leaves the local
            // list unchanged, while listeners still receive 0.
            if (ack.Result == 0 && ack.NewAuctionItem != null)
            {
                m_lbAuction.AuctionItemOnShelve(ack.AuctionItemInsId, ack.ItemCount, ack.Price, ack.Period, Convert2AuctionItemDetailInfo(ack.NewAuctionItem));
            }
            EventOnAuctionItemOnShelveAck?.Invoke(ack.Result);
        }

        public void OnAuctionItemCallBackAck(AuctionItemCallBackAck ack)
        {
            Debug.Log(string.Format("OnAuctionItemCallBackAck Result:{0} AuctionItemInsId:{1}", ack.Result, ack.AuctionItemInsId));
            if (ack.Result == 0)
            {
                // Only the instance id is passed, and the logic block decides how the called-back
                // item changes locally.
                m_lbAuction.AuctionItemCallBack(ack.AuctionItemInsId);
            }
            EventOnAuctionItemCallBackAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// A taken-down item leaves the player's list.
        /// </summary>
        public void OnAuctionItemUnShelveAck(AuctionItemUnShelveAck ack)
        {
            Debug.Log(string.Format("OnAuctionItemUnShelveAck Result:{0} AuctionItemInsId:{1}", ack.Result, ack.AuctionItemInsId));
            if (ack.Result == 0)
            {
                m_lbAuction.RemovePlayerAuctionItem(ack.AuctionItemInsId);
            }
            EventOnAuctionItemUnShelveAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The player's items on shelf, replacing the list held so far.
        /// </summary>
        public void OnPlayerAuctionItemAck(PlayerAuctionItemAck ack)
        {
            Debug.Log(string.Format("OnPlayerAuctionItemAck Result:{0} count:{1}", ack.Result, ack.AuctionItemList.Count));
            if (ack.Result == 0)
            {
                // Clearing first makes this a full replacement. A successful reply with an empty
                // list leaves the player with no items, while a failed reply keeps the old list.
                m_lbAuction.ClearPlayerAuctionItem();
                foreach (ProAuctionItemDetailInfo proItem in ack.AuctionItemList)
                {
                    m_lbAuction.AddPlayerAuctionItem(Convert2AuctionItemDetailInfo(proItem));
                }
            }
            EventOnPlayerAuctionItemAck?.Invoke(ack.Result);
        }

        public void OnPlayerAuctionItemUpdateNtf(PlayerAuctionItemUpdateNtf ntf)
        {
            Debug.Log(string.Format("OnPlayerAuctionItemUpdateNtf AuctionItemInsId:{0} CurrCount:{1}", ntf.AuctionItemInsId, ntf.CurrCount));
            // This is applied without any result check. The state integer is cast to the enum
            // unchecked, and CurrCount is the new remaining count.
            m_lbAuction.PlayerAuctionItemUpdateNtf(ntf.AuctionItemInsId, (AuctionItemState)ntf.State, ntf.CurrCount);
            // The event carries no data, so handlers must re-read the updated item from the
            // auction logic block.
            EventOnPlayerAuctionItemUpdateNtf?.Invoke();
        }
    }
}
