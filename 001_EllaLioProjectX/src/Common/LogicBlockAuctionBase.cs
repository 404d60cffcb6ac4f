/*
 * Manages a player's listed auction items and checks listing and recall requests against the
 * player's auction data, item stores and bind money. Initialize must run first, because it caches
 * the player context, auction data container and item store that every other instance method
 * reads. The list, get, add, update, remove and clear methods pass straight through to the data
 * container. CheckAuctionItemOnShelve uses CalcAuctionFee to price a listing and check the
 * player's bind money.
 */
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockAuctionBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected IAuctionDataContainer m_dc;
        protected LogicBlockItemStoreBase m_lbItemStore;

        public LogicBlockAuctionBase()
        {

        }

        /// <summary>
        /// Until this runs, the three fields stay null and the other instance methods would fail on
        /// them; it always returns true.
        /// </summary>
        virtual public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_dc = m_lbPlayerCtx.GetAuctionDC();
            m_lbItemStore = m_lbPlayerCtx.GetLBItemStore();
            return true;
        }

        virtual public bool PostInitialize()
        {
            return true;
        }

        public List<AuctionItemDetailInfo> GetPlayerAuctionItemList()
        {
            return m_dc.GetPlayerAuctionItemList();
        }

        public AuctionItemDetailInfo GetPlayerAuctionItemByInsId(ulong insId)
        {
            return m_dc.GetPlayerAuctionItemByInsId(insId);
        }

        public void AddPlayerAuctionItem(AuctionItemDetailInfo info)
        {
            m_dc.AddPlayerAuctionItem(info);
        }

        public void UpdatePlayerAuctionItem(ulong insId, AuctionItemState state, int currCount)
        {
            m_dc.UpdatePlayerAuctionItem(insId, state, currCount);
        }

        public void RemovePlayerAuctionItem(ulong insId)
        {
            m_dc.RemovePlayerAuctionItem(insId);
        }

        public void ClearPlayerAuctionItem()
        {
            m_dc.ClearPlayerAuctionItem();
        }

        /// <summary>
        /// Returns false with errCode left at int.MinValue for negative inputs, overflow, a missing
        /// config entry or a missing ship store; other failures set a negative code, and success
        /// sets errCode to 0.
        /// </summary>
        public bool CheckAuctionItemOnShelve(int auctionItemId, ulong auctionItemInsId,
            int itemCount, int period, long price, out int errCode, out int alreadyOnOrderItemCount, out long auctionFee)
        {
            errCode = int.MinValue;
            alreadyOnOrderItemCount = 0;
            auctionFee = 0;

            if (price < 0 || itemCount < 0 || period < 0)
            {
                return false;
            }

            // Keeps price * itemCount * period within long for CalcAuctionFee: with itemCount 10
            // and period 24, price may be at most long.MaxValue / 240.
            if (itemCount > 0 && period > 0 && price > long.MaxValue / ((long)itemCount * period))
            {
                return false;
            }

            var auctionItemCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(auctionItemId);
            if (auctionItemCfg == null)
            {
                //物品配置错误
                return false;
            }


            // A nonzero instance id means adding to an existing listing, which must have a
            // positive current count and the same item id.
            if (auctionItemInsId > 0)
            {
                var currInfo = GetPlayerAuctionItemByInsId(auctionItemInsId);
                if (currInfo == null || currInfo.m_auctionItemCurrCount <= 0)
                {
                    errCode = -1754;
                    return false;
                }
                else
                {
                    if (currInfo.m_auctionItemId != auctionItemId)
                    {
                        errCode = -1754;
                        return false;
                    }
                    alreadyOnOrderItemCount = currInfo.m_auctionItemCurrCount;
                }
            }

            // Only the shortfall must be in stock: listing 5 over an existing 3 needs 2 in the
            // store, and listing 3 or fewer needs no store check.
            if (itemCount > alreadyOnOrderItemCount)
            {
                //物品数量不足
                int needItemCount = itemCount - alreadyOnOrderItemCount;

                // The stock is looked up in the mothership store when docked with it, otherwise in
                // the current ship's store.
                if (m_lbPlayerCtx.GetLBCharacter().IsStayWithMotherShip())
                {
                    //主线飞船停靠
                    LBStoreItem itemStoreItem = m_lbItemStore.GetMSStoreItemById(auctionItemCfg.ItemType, auctionItemCfg.ItemId, false, false);
                    if (itemStoreItem == null || itemStoreItem.GetItemCount() < needItemCount)
                    {
                        errCode = -1756;
                        return false;
                    }
                }
                else
                {
                    //支线飞船
                    ILBStaticPlayerShip currShip = m_lbPlayerCtx.GetLBCharacter().GetCurrShip();
                    LogicBlockShipCompItemStoreBase shipStore = (currShip != null ? currShip.GetLBShipItemStore() : null);
                    if (shipStore == null)
                    {
                        return false;
                    }

                    var shipStoreItem = shipStore.GetShipStoreItemByConfigId(auctionItemCfg.ItemType, auctionItemCfg.ItemId, false, false);
                    if (shipStoreItem == null || shipStoreItem.GetItemCount() < needItemCount)
                    {
                        errCode = -1756;
                        return false;
                    }
                }
            }

            // 寄售金额

            auctionFee = CalcAuctionFee(price, itemCount, period);

            // The cast cannot go negative, since the inputs are non-negative by this point and the
            // fee is at least 2000.
            ulong needBindMoney = (ulong)auctionFee;
            if (m_lbPlayerCtx.GetLBCharacter().GetBindMoney() < needBindMoney)
            {
                errCode = -1757;
                return false;
            }

            errCode = 0;
            return true;

        }

        /// <summary>
        /// Only checks that the instance id is among the player's listed items, handing back that
        /// entry.
        /// </summary>
        public bool CheckAuctionItemCallBack(ulong auctionItemInsId, out int errCode, out AuctionItemDetailInfo auctionItemDetailInfo)
        {
            errCode = int.MinValue;

            auctionItemDetailInfo = GetPlayerAuctionItemByInsId(auctionItemInsId);
            if (auctionItemDetailInfo == null)
            {
                errCode = -1759;
                return false;
            }

            errCode = 0;
            return true;
        }

        /// <summary>
        /// Integer division truncates: price 100, count 10, period 24 gives 24000 / 2400 = 10, plus
        /// 2000 = 2010.
        /// </summary>
        public static long CalcAuctionFee(long price, int count, int period)
        {
            return ((price * count * period) / 2400) + 2000;
        }

    }

}
