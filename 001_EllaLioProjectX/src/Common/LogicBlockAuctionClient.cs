/*
 * Indexes auction config by store item type and item id when initialized. It then answers whether
 * a store item can be auctioned and which auction config id it has. It also mirrors the player's
 * own listings from server results: shelving deducts the fee from bound money, and recalls or
 * updates with zero count remove entries.
 */
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockAuctionClient : LogicBlockAuctionBase
    {
        /// <summary>
        /// Store item type, then item id, mapped to the auction config ID; filled in Initialize.
        /// </summary>
        private Dictionary<StoreItemType, Dictionary<int, int>> m_mapAuctionItemConf;

        /// <summary>
        /// Starts true and is exposed only through IsFristGetPlayerAuctionItemList, where callers
        /// read or change it.
        /// </summary>
        private bool m_isFristGetPlayerAuctionItemList;

        public LogicBlockAuctionClient() : base()
        {
            m_mapAuctionItemConf = new Dictionary<StoreItemType, Dictionary<int, int>>();
            m_isFristGetPlayerAuctionItemList = true;
        }
        
        public override bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            // If base initialization fails, the method returns before the index is built. When two
            // configs share a type and item id, the one enumerated later overwrites the earlier.
            if (!base.Initialize(lbPlayerCtx))
            {
                return false;
            }

            Dictionary<int, ConfigDataAuctionItemInfo> auctionConf = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataAuctionItemInfo();
            foreach (var pair in auctionConf)
            {
                ConfigDataAuctionItemInfo conf = pair.Value;
                Dictionary<int, int> value;
                if (m_mapAuctionItemConf.TryGetValue(conf.ItemType, out value))
                {
                    value[conf.ItemId] = conf.ID;
                }
                else
                {
                    value = new Dictionary<int, int>();
                    value.Add(conf.ItemId, conf.ID);
                    m_mapAuctionItemConf[conf.ItemType] = value;
                }
            }
            return true;
        }

        public int GetAuctionItemIdByStoreItemInfo(StoreItemType type, int id)
        {
            Dictionary<int, int> value;
            if (m_mapAuctionItemConf.TryGetValue(type, out value))
            {
                int auctionNeedId;
                if (value.TryGetValue(id, out auctionNeedId))
                {
                    return auctionNeedId;
                }
            }

            // 0 means the store item has no auction config.
            return 0;
        }

        public bool IsItemIsAuctionItem(StoreItemType type, int id)
        {
            if(m_mapAuctionItemConf.ContainsKey(type))
            {
                return m_mapAuctionItemConf[type].ContainsKey(id);
            }
            return false;
        }
        
        public void AuctionItemOnShelve(
            ulong auctionItemInsId,
            int itemCount,
            long price,
            int period,
            AuctionItemDetailInfo newAuctionItem)
        {
            // A nonzero id names an existing listing being re-shelved, and that listing is dropped
            // before the new one is added.
            if (auctionItemInsId != 0)
            {
                RemovePlayerAuctionItem(auctionItemInsId);
            }
            var fee = CalcAuctionFee(price, itemCount, period);
            // The fee is negated so that ModifyBindMoney deducts it.
            m_lbPlayerCtx.GetLBCharacter().ModifyBindMoney(-1 * fee, OperatieLogMoneyChangeType.Auction, null);
            AddPlayerAuctionItem(newAuctionItem);
        }
        
        public void AuctionItemCallBack(ulong auctionItemInsId)
        {
            RemovePlayerAuctionItem(auctionItemInsId);
        }
        
        public void PlayerAuctionItemUpdateNtf(ulong auctionItemInsId, AuctionItemState state, int currCount)
        {
            // A count of zero means nothing is left listed, so the entry is removed rather than
            // updated.
            if (currCount == 0)
            {
                RemovePlayerAuctionItem(auctionItemInsId);
            }
            else
            {
                UpdatePlayerAuctionItem(auctionItemInsId, state, currCount);
            }
        }

        public bool IsFristGetPlayerAuctionItemList
        {
            get { return m_isFristGetPlayerAuctionItemList; }
            set { m_isFristGetPlayerAuctionItemList = value; }
        }
    }
}
