/*
 * Validates purchases from an NPC shop for one player. SetupNpcShopContext records the current
 * NPC, a flag bitmask and the item configs expanded from its item lists. CheckNpcShopBuyItem then
 * checks an order against that state, the NPC's function and faction, sale limits, free storage
 * volume and currency, and returns the total cost per currency. The check changes nothing itself,
 * while UpdateSaleCountLimitRecord adds bought counts to the per-item sale record in the data
 * container. Initialize must run first to cache the context pieces these methods use.
 */
using EllaLio.ZendaNex.Runtime.PureArk;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// NpcShop中实现与分公司Npc商店无关的功能
    /// 比如未考虑缓存Npc商店降低难度
    /// </summary>
    [PureArkObject(typeof(ILBPlayerContext))]
    public class LogicBlockNpcShopBase
    {
        public LogicBlockNpcShopBase()
        {
            // Created here so the Count checks work before any shop context is set up.
            m_shopItemList = new List<ConfigDataNpcShopItemInfo>();
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_dc = lbPlayerCtx.GetNpcShopDC();
            m_lbStationContext = lbPlayerCtx.GetLBStationContext();
            m_lbFaction = lbPlayerCtx.GetLBCharacterFaction();
            m_lbCharacter = lbPlayerCtx.GetLBCharacter();
            m_lbPlayerCtx = lbPlayerCtx;
            return true;
        }

        public void SetupNpcShopContext(NpcDNId npcId,
            List<int> shopItemList, int npcShopFlag)
        {
            // A null or empty list leaves the previous NPC, flag and items untouched.
            if (shopItemList == null || shopItemList.Count == 0)
            {
                return;
            }

            m_currNpcId = npcId;
            m_npcShopFlag = npcShopFlag;
            m_shopItemList.Clear();
            // Item lists missing from config are skipped. Items are appended without
            // de-duplication, so an item found in several lists appears more than once.
            foreach (var shopItemListId in shopItemList)
            {
                var confShopItemList =
                  ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemListInfo(shopItemListId);
                if (confShopItemList == null)
                {
                    continue;
                }

                foreach (var shopItemId in confShopItemList.NPCShopItemList)
                {
                    m_shopItemList.Add(ConfigDataHelper.ConfigDataLoader.
                      GetConfigDataNpcShopItemInfo(shopItemId));
                }
            }
        }

        /// <summary>
        /// 这里需要查找关联表对比历史购买记录
        /// </summary>
        /// <param name="shopItemList"></param>
        /// <param name="needCurrencyCountMap"></param>
        /// <param name="errCode"></param>
        /// <returns></returns>
        public bool CheckNpcShopBuyItem(List<KeyValuePair<int, int>> shopItemList,
          out Dictionary<CurrencyType, Int64> needCurrencyCountMap,
          out int errCode)
        {
            // errCode stays Int32.MinValue when no shop context has been set up, and it becomes 0
            // only on success.
            errCode = Int32.MinValue;
            needCurrencyCountMap = null;
            if (m_currNpcId == null || m_shopItemList.Count == 0)
            {
                return false;
            }

            var npcTalker = m_lbStationContext.GetNpcTalker(m_currNpcId.NpcId);
            // Only NPCs with one of these five function types may sell.
            if (npcTalker == null || (npcTalker.GetNpcFunctionType() !=
              NpcFunctionType.NpcFunctionType_SystemShop &&
              npcTalker.GetNpcFunctionType() != NpcFunctionType.NpcFunctionType_FactionShop &&
              npcTalker.GetNpcFunctionType() != NpcFunctionType.NpcFunctionType_PanGalaNpcShop &&
              npcTalker.GetNpcFunctionType() != NpcFunctionType.NpcFunctionType_GuildBaseSolarSystemSet &&
              npcTalker.GetNpcFunctionType() != NpcFunctionType.NpcFunctionType_Custom))
            {
                errCode = (int)ErrorCodes.NPCShop_NpcFuncMismatch;
                return false;
            }

            UInt64 orderVolume = 0;
            List<int> orderedShopItemList = new List<int>();
            needCurrencyCountMap = new Dictionary<CurrencyType, long>();
            foreach (var orderPair in shopItemList)
            {
                int shopItemId = orderPair.Key;
                int orderCount = orderPair.Value;
                if (shopItemId <= 0 || orderCount <= 0)
                {
                    errCode = (int)ErrorCodes.NPCShop_BuyItemArgs;
                    return false;
                }

                // Each shop item may appear only once per order.
                if (orderedShopItemList.Contains(shopItemId))
                {
                    errCode = (int)ErrorCodes.NPCShop_BuyItemArgs;
                    return false;
                }

                orderedShopItemList.Add(shopItemId);
                var shopItemInfo = ConfigDataHelper.ConfigDataLoader.
                    GetConfigDataNpcShopItemInfo(shopItemId);
                // The item must belong to the list built by SetupNpcShopContext.
                if (shopItemInfo == null || !m_shopItemList.Contains(shopItemInfo))
                {
                    errCode = (int)ErrorCodes.NPCShop_BuyItemArgs;
                    return false;
                }

                // The product is computed in double so that 32-bit wrap cannot undo the bound
                // test. For example, 50000 orders of a 50000-unit item give 2.5e9, which is above
                // Int32.MaxValue, so the order is rejected.
                if (1.0 * orderCount * shopItemInfo.DefaultOrderCount
                    > Int32.MaxValue)
                {
                    errCode = (int)ErrorCodes.NPCShop_BuyItemArgs;
                    return false;
                }

                var itemConf = LBStoreItem.GetStoreItemConfigData(shopItemInfo.ConfigID,
                  shopItemInfo.Type);
                if (itemConf == null)
                {
                    errCode = (int)ErrorCodes.NPCShop_BuyItemArgs;
                    return false;
                }

                int factionId = npcTalker.GetFactionId();
                // A non-zero DependFactionId must equal the talking NPC's faction. A non-zero
                // DependFactionCredit must not exceed the player's credit with that faction.
                if (shopItemInfo.DependFactionId != 0 && shopItemInfo.DependFactionId !=
                  factionId)
                {
                    errCode = -1032;
                    return false;
                }
                if (shopItemInfo.DependFactionCredit != 0 && shopItemInfo.DependFactionCredit >
                  m_lbFaction.GetCreditByFactionId(factionId))
                {
                    errCode = (int)ErrorCodes.Buy_NPCShop_Faction_RelationNotEnough;
                    return false;
                }

                // A zero SaleCountLimit means unlimited. Otherwise, for example, a limit of 5 with
                // 3 already bought rejects an order of 3.
                if (shopItemInfo.SaleCountLimit != 0)
                {
                    int saleCountLimit = m_dc.GetSaleCountLimitRecordByShopItemId(shopItemId);
                    if ((saleCountLimit + orderCount) > shopItemInfo.SaleCountLimit)
                    {
                        errCode = (int)ErrorCodes.Buy_NPCShop_RelierCountLimited;
                        return false;
                    }
                }

                var currencyType = shopItemInfo.CurrencyType;
                // Casting Price to Int64 makes the product 64-bit.
                Int64 needCost = orderCount * (Int64)shopItemInfo.Price;
                if (1d * needCost > Int64.MaxValue || needCost <= 0)
                {
                    errCode = (int)ErrorCodes.NPCShop_BuyItemArgs;
                    // A non-positive or overflowing cost rejects the whole order.
                    return false;
                }

                // Costs are summed per currency, so two lines of 100 and 250 in the same currency
                // give 350.
                if (needCurrencyCountMap.ContainsKey(currencyType))
                {
                    needCurrencyCountMap[currencyType] += needCost;
                }
                else
                {
                    needCurrencyCountMap.Add(currencyType, needCost);
                }

                // Volume is measured in stored units: order count times DefaultOrderCount.
                orderVolume += LBStoreItem.GetStoreItemOccupySize(itemConf,
                  orderCount * shopItemInfo.DefaultOrderCount);
            }

            UInt64 totalCanStoreVolume = 0;
            // Free space comes from either the mothership store or the current ship's cargo, as
            // IsNpcShopItemFillToMSStore decides.
            if (IsNpcShopItemFillToMSStore())
            {
                totalCanStoreVolume = m_lbPlayerCtx.GetLBItemStore().GetStoreSpaceFree();
            }
            else
            {
                ILBStaticPlayerShip currShip = m_lbCharacter.GetCurrShip();
                totalCanStoreVolume = currShip.GetLBShipItemStore().GetSpaceFree();
            }

            if (orderVolume > totalCanStoreVolume)
            {
                errCode = (int)ErrorCodes.NPCShop_VolumeCapacityLimitationReached;
                return false;
            }

            // Each currency total must be covered. Bind money has its own error code, and all
            // other currencies share Money_NotEnough.
            foreach (var currencyPair in needCurrencyCountMap)
            {
                if ((ulong)currencyPair.Value > m_lbCharacter.GetCurrencyByType(currencyPair.Key))
                {
                    if (currencyPair.Key == CurrencyType.CurrencyType_BindMoney)
                    {
                        errCode = (int)ErrorCodes.NPCShop_BindMoneyNotEnough;
                    }
                    else
                    {
                        errCode = (int)ErrorCodes.Money_NotEnough;
                    }

                    return false;
                }
            }

            errCode = 0;
            return true;
        }

        public int GetNpcShopFlag()
        {
            return m_npcShopFlag;
        }

        public LBNpcTalkerBase GetCurrNpcTalker()
        {
            if (m_currNpcId == null)
            {
                return null;
            }

            return m_lbStationContext.GetNpcTalker(m_currNpcId.NpcId);
        }

        public bool CheckNpcShipFlag(NpcShopFlag flag)
        {
            // Flags are a bitmask, and any overlapping bit counts as set.
            return (m_npcShopFlag & (int)flag) != 0;
        }

        public List<ConfigDataNpcShopItemInfo> GetShopItemConfList()
        {
            // Returns the live list, which the next SetupNpcShopContext call clears and refills.
            return m_shopItemList;
        }

        public bool IsNpcShopItemFillToMSStore()
        {
            // Staying with the mothership always fills its store. Otherwise trade-buy and faction
            // shops fill the ship's cargo, and the rest go to the mothership store.
            if (m_lbCharacter.IsStayWithMotherShip())
            {
                return true;
            }

            if (CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_TradeBuyNpcShop) ||
              CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_FactionNpcShow))
            {
                return false;
            }

            return true;
        }

        public void UpdateSaleCountLimitRecord(int shopItemId, int addCount)
        {
            int saleCountLimit = m_dc.GetSaleCountLimitRecordByShopItemId(shopItemId);
            // Adds to the existing record instead of replacing it, so repeated purchases
            // accumulate.
            m_dc.UpdateSaleCountLimitRecord(shopItemId, saleCountLimit + addCount);
        }

        protected INpcShopDataContainer m_dc;
        protected ILBPlayerContext m_lbPlayerCtx;
        protected LogicBlockStationContextBase m_lbStationContext;
        protected LogicBlockCharacterFactionBase m_lbFaction;
        protected LogicBlockCharacterBase m_lbCharacter;

        /// <summary>
        /// Null until SetupNpcShopContext first runs with a non-empty list.
        /// </summary>
        protected NpcDNId m_currNpcId;
        protected int m_npcShopFlag;
        protected List<ConfigDataNpcShopItemInfo> m_shopItemList;
    }
}
