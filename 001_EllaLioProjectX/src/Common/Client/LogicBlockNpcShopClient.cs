/*
 * Client-side NPC shop logic over the configured item list m_shopItemList and the sale-limit
 * records in m_dc. It records purchases against per-item sale limits, reports remaining sale
 * counts, and works out how many of an item the player can still buy given currency, free cargo
 * space and the sale limit. The shop's currency and faction are taken from its first item.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockNpcShopClient : LogicBlockNpcShopBase
    {
        public LogicBlockNpcShopClient()
            : base()
        {
        }

        /// <summary>
        /// Checks no currency or space; it only adds buyCount to the record of each item whose
        /// config has a nonzero SaleCountLimit, and always returns true with errCode 0.
        /// </summary>
        public bool NpcShopBuyItem(List<KeyValuePair<int, int>> shopItemList, out int errCode)
        {
            errCode = 0;
            foreach (KeyValuePair<int, int> pair in shopItemList)
            {
                var shopItemId = pair.Key;
                var buyCount = pair.Value;
                var configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemInfo(shopItemId);
                if (configInfo.SaleCountLimit != 0)
                {
                    UpdateSaleCountLimitRecord(shopItemId, buyCount);
                }
            }
            return true;
        }
        
        public void ClearSaleCountLimitRecord()
        {
            m_dc.ClearSaleCountLimitRecord();
        }

        public List<KeyValuePair<int, int>> GetCurrSaleItemList(int shopItemType)
        {
            var result = new List<KeyValuePair<int, int>>();
            foreach (var shopItem in m_shopItemList)
            {
                if (shopItem.ShopItemType == shopItemType)
                {
                    result.Add(new KeyValuePair<int, int>(shopItem.ID, GetItemSaleCount(shopItem)));
                }
            }
            return result;
        }

        public List<KeyValuePair<int, int>> GetAllCurrSaleItemList()
        {
            var result = new List<KeyValuePair<int, int>>();
            foreach (var shopItem in m_shopItemList)
            {
                result.Add(new KeyValuePair<int, int>(shopItem.ID, GetItemSaleCount(shopItem)));
            }
            return result;        
        }

        /// <summary>
        /// Returns the limit minus the recorded sold count, e.g. limit 5 with 3 sold gives 2, or -1
        /// when SaleCountLimit is not positive.
        /// </summary>
        public int GetItemSaleCount(ConfigDataNpcShopItemInfo itemConfInfo)
        {
            if (itemConfInfo.SaleCountLimit > 0)
            {
                var soldCountInToday = m_dc.GetSaleCountLimitRecordByShopItemId(itemConfInfo.ID);
                return itemConfInfo.SaleCountLimit - soldCountInToday;
            }
            else 
            {
                return -1;
            }
        }

        /// <summary>
        /// The result is the smallest of three caps, money, space and sale limit, each reduced by
        /// what the caller has already committed in currCostMoney and currCostSpace. errCode is
        /// first set by currency type, then replaced when the space cap or the sale limit cuts the
        /// count.
        /// </summary>
        public int GetItemBuyCountMax(ConfigDataNpcShopItemInfo shopItemInfo
            , ulong currCostMoney, ulong currCostSpace, out int errCode)
        {
            object itemConfInfo = LBStoreItem.GetStoreItemConfigData(shopItemInfo.ConfigID, 
                shopItemInfo.Type);

            double maxBuyCount = Int32.MaxValue;

            var currencyType = shopItemInfo.CurrencyType;
            if (currencyType == CurrencyType.CurrencyType_BindMoney)
            {
                errCode = -1037;
            }
            else 
            {
                errCode = -1038;
            }
            var userOwn = m_lbCharacter.GetCurrencyByType(currencyType);
            // Clamped at zero instead of subtracting below it.
            userOwn = userOwn > currCostMoney ? userOwn - currCostMoney : 0;

            // E.g. 250 owned at price 100 gives 2.5; below 1 the method returns 0 with the
            // currency errCode.
            var buyCountMaxByMoney = userOwn * 1.0 / shopItemInfo.Price;
            if (buyCountMaxByMoney < 1d)
            {
                return 0;
            }
            else
            {
                maxBuyCount = Math.Min(maxBuyCount, buyCountMaxByMoney);
            }

            var oneItemSize = LBStoreItem.GetOneSingleStoreItemOccupySize(itemConfInfo);
            var spaceFree = m_lbPlayerCtx.GetLBItemStore().GetStoreSpaceFree();
            // Free space comes from the item store by default, or from the current ship's store
            // when shop items are not filled into the mothership store.
            if (!IsNpcShopItemFillToMSStore())
            {
                var currSolarSystemInfo = m_lbCharacter.GetCurrShip();
                spaceFree = currSolarSystemInfo.GetLBShipItemStore().GetSpaceFree();
            }
            if (spaceFree < currCostSpace)
            {
                spaceFree = 0;
            }
            else 
            {
                spaceFree -= currCostSpace;
            }

            // Near-zero item size means space sets no cap. One purchase takes oneItemSize times
            // DefaultOrderCount, e.g. 100 free, size 2, order count 5 gives 10.
            var buyCountMaxByStore = oneItemSize < 0.00001 ? Int32.MaxValue : spaceFree / (oneItemSize * shopItemInfo.DefaultOrderCount);
            if (buyCountMaxByStore < 1d) 
            {
                errCode = -1036;
                return 0;
            }

            if (maxBuyCount > buyCountMaxByStore)
            {
                errCode = -1036;
                maxBuyCount = buyCountMaxByStore;
            }          
           
            // A sold-out item returns 0; otherwise the cap drops to the remaining count.
            if (shopItemInfo.SaleCountLimit != 0)
            {
                var soldCountInToday = m_dc.GetSaleCountLimitRecordByShopItemId(shopItemInfo.ID);
                if (soldCountInToday >= shopItemInfo.SaleCountLimit)
                {
                    errCode = -1034;
                    return 0;
                }
                else if (maxBuyCount > shopItemInfo.SaleCountLimit - soldCountInToday)
                {
                    errCode = -1034;
                    maxBuyCount = shopItemInfo.SaleCountLimit - soldCountInToday;
                }
            }

            // The cast truncates toward zero, so 2.5 becomes 2.
            return (int)Math.Max(maxBuyCount, 0);
        }

        /// <summary>
        /// An empty shop falls back to bind money; otherwise the first item's currency stands for
        /// the whole shop.
        /// </summary>
        public CurrencyType GetCurrNpcShopCurrencyType()
        {
            if (m_shopItemList.Count == 0)
            {
                return CurrencyType.CurrencyType_BindMoney;
            }
            return m_shopItemList[0].CurrencyType;
        }

        public int GetCurrNpcShopFactionId()
        {
            if (m_shopItemList.Count == 0)
            {
                return 0;
            }
            return m_shopItemList[0].DependFactionId;
        }
    }
}
