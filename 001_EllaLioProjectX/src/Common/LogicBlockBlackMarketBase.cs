/*
 * Validates a black-market purchase for the current player before anything is spent. Initialize
 * caches the station context, character and player context, and must run before
 * CheckBlackMarketBuyItem, which reads the character and the item store. The check walks the
 * requested shop items once. It rejects bad counts, repeated ids, missing config and unsupported
 * item types, while totalling the price per currency and the storage each item will take. It then
 * compares that storage with free space, and each currency total with the character's balance.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
	public class LogicBlockBlackMarketBase
	{
		protected ILBPlayerContext m_lbPlayerCtx;
		protected LogicBlockStationContextBase m_lbStationContext;
        protected LogicBlockCharacterBase m_lbCharacter;

        /// <summary>
        /// Set by SetupBlackMarketContext to the NPC of the current black-market session.
        /// </summary>
        protected NpcDNId m_currNpcId;

		public LogicBlockBlackMarketBase()
		{
		}

		/// <summary>
		/// Caches the station context, the character and the player context; the base version
		/// always returns true.
		/// </summary>
		public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
		{
            m_lbStationContext = lbPlayerCtx.GetLBStationContext();
            m_lbCharacter = lbPlayerCtx.GetLBCharacter();
            m_lbPlayerCtx = lbPlayerCtx;
			return true;
		}

		public void SetupBlackMarketContext(NpcDNId npcId, List<int> itemList)
		{
            m_currNpcId = npcId;
		}

        /// <summary>
        /// Takes (shop item id, buy count) pairs and returns true only when every pair is valid,
        /// fits in storage and is affordable. needCurrencyCountMap holds the summed price per
        /// currency, and errCode holds the first failure found. The loop stops at the first bad
        /// pair, so later pairs are not checked and the map may be partly filled.
        /// </summary>
        public bool CheckBlackMarketBuyItem(List<KeyValuePair<int, int>> shopItemList, out Dictionary<CurrencyType, long> needCurrencyCountMap, out int errCode)
        {
            errCode = (int)ErrorCodes.OK;
            needCurrencyCountMap = new Dictionary<CurrencyType, long>();
            // Summed storage size of all mineral and normal items, compared after the loop against
            // the free space available to the character.
            ulong needStoreFreeSpace = 0;
            List<int> checkedShopItemIdList = new List<int>();
            foreach (var pair in shopItemList)
            {
                int shopItemId = pair.Key;
                int buyCount = pair.Value;
                if (shopItemId <= 0 || buyCount <= 0)
                {
                    errCode = (int)ErrorCodes.BlackMarketBuyCountCheckErr;
                    break;
                }

                // Each shop item id may appear only once; a second entry for the same id fails
                // with the count error instead of being merged.
                if (checkedShopItemIdList.Contains(shopItemId))
                {
                    errCode = (int)ErrorCodes.BlackMarketBuyCountCheckErr;
                    break;
                }
                checkedShopItemIdList.Add(shopItemId);

                var configDataShopItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBlackMarketShopItemInfo(shopItemId);
                if (configDataShopItemInfo == null)
                {
                    errCode = (int)ErrorCodes.BlackMarketBuyItemIdErr;
                    break;
                }

                // Total units ordered is the buy count times the config's per-order quantity,
                // computed in double so the product cannot wrap; for example, 3 orders of 1000
                // units give 3000. Passing this check also keeps the int product used for the
                // storage size below in range.
                double increaseOrderCount = 1.0 * buyCount * configDataShopItemInfo.DefaultOrderCount;
                if (increaseOrderCount > int.MaxValue)
                {
                    errCode = (int)ErrorCodes.BlackMarketBuyCountTooBig;
                    break;
                }

                object storeItemData = null;
                if (configDataShopItemInfo.ItemType == BlackMarketShopItemType.BlackMarketShopItemType_GuildMineral
                    || configDataShopItemInfo.ItemType == BlackMarketShopItemType.BlackMarketShopItemType_PlayerMineral
                    || configDataShopItemInfo.ItemType == BlackMarketShopItemType.BlackMarketShopItemType_NormalItem)
                {
                    if (configDataShopItemInfo.ItemType == BlackMarketShopItemType.BlackMarketShopItemType_GuildMineral)
                    {
						// Guild minerals log an error and fail with a type mismatch.
						CommonLogHelper.LogImp.ErrorLog(true, "Buying GuildMineral is not implemented");
                        errCode = (int)ErrorCodes.BlackMarketItemTypeMismatch;
                        break;
                    }
                    else if (configDataShopItemInfo.ItemType == BlackMarketShopItemType.BlackMarketShopItemType_PlayerMineral)
                    {
                        storeItemData = LBStoreItem.GetStoreItemConfigData(configDataShopItemInfo.MineralConfigID, StoreItemType.StoreItemType_Mineral);
                    }
                    else if (configDataShopItemInfo.ItemType == BlackMarketShopItemType.BlackMarketShopItemType_NormalItem)
                    {
                        storeItemData = LBStoreItem.GetStoreItemConfigData(configDataShopItemInfo.NormalItemID, StoreItemType.StoreItemType_Normal);
                    }
                    // A mineral or normal item whose store config cannot be found fails here.
                    if (storeItemData == null)
                    {
                        errCode = (int)ErrorCodes.BlackMarketBuyMineralConfigIdErr;
                        break;
                    }
                }

                // The cast to long before multiplying keeps count times unit price from wrapping
                // in int; a zero or negative price rejects the whole request.
                long needPrice = (long)buyCount * configDataShopItemInfo.Price;
                if (1.0 * needPrice > long.MaxValue || needPrice <= 0)
                {
                    errCode = (int)ErrorCodes.BlackMarketItemPriceTooBig;
                    break;
                }

                // Pay types without a mapping, such as guild trade money, come back as
                // CurrencyType_Max and fail the check.
                CurrencyType currencyType = RemapBlackMarketShopPayTypeToCurrencyType(configDataShopItemInfo.PayType);
                if (currencyType == CurrencyType.CurrencyType_Max)
                {
                    errCode = (int)ErrorCodes.BlackMarketShopDataError;
                    break;
                }
                // Prices in the same currency accumulate. For example, id 5 (2 at 100) and id 7 (1
                // at 50), both paid in trade money, give TradeMoney = 250.
                if (needCurrencyCountMap.ContainsKey(currencyType))
                {
                    needCurrencyCountMap[currencyType] += needPrice;
                }
                else
                {
                    needCurrencyCountMap.Add(currencyType, needPrice);
                }

                // Only minerals and normal items set storeItemData, so other item types never
                // count against storage.
                if (storeItemData != null)
                {
                    //add to storespace
                    needStoreFreeSpace += LBStoreItem.GetStoreItemOccupySize(storeItemData, buyCount * configDataShopItemInfo.DefaultOrderCount);
                }
            }

            if (errCode != (int)ErrorCodes.OK)
            {
                return false;
            }

            // check storespace
            ulong currFreeSpace = m_lbPlayerCtx.GetLBItemStore().GetStoreSpaceFree();
            // When the character is away from the mother ship, the current ship's hold is added to
            // the store's free space, and the combined amount must cover needStoreFreeSpace.
            if (!m_lbCharacter.IsStayWithMotherShip())
            {   
                var currShip = m_lbCharacter.GetCurrShip();
                currFreeSpace += currShip.GetLBShipItemStore().GetSpaceFree();
            }
            if (needStoreFreeSpace > currFreeSpace)
            {
                errCode = (int)ErrorCodes.BlackMarketBuyItemFailedStoreSpace;
                return false;
            }

            //check counts
            foreach (var pair in needCurrencyCountMap)
            {
                // needPrice is always positive here, so the cast to ulong keeps its value; a
                // shortfall in any one currency fails the whole purchase.
                if ((ulong)pair.Value > m_lbCharacter.GetCurrencyByType(pair.Key))
                {
                    errCode = (int)ErrorCodes.BlackMarketBuyItemFailedCountNotEnough;
                    break;
                }
            }
            if (errCode != (int)ErrorCodes.OK)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps the shop item types that are themselves currencies to a CurrencyType; every other
        /// type yields CurrencyType_Max.
        /// </summary>
        protected CurrencyType RemapBlackMarketShopItemTypeToCurrencyType(BlackMarketShopItemType shopItemType)
        {
            CurrencyType currencyType = CurrencyType.CurrencyType_Max;
            switch (shopItemType)
            {
                case BlackMarketShopItemType.BlackMarketShopItemType_PlayerTradeMoney:
                    currencyType = CurrencyType.CurrencyType_TradeMoney;
                    break;
                case BlackMarketShopItemType.BlackMarketShopItemType_PlayerBindMoney:
                    currencyType = CurrencyType.CurrencyType_BindMoney;
                    break;
                case BlackMarketShopItemType.BlackMarketShopItemType_PlayerMineral:
                case BlackMarketShopItemType.BlackMarketShopItemType_GuildTacticalPoint:
                case BlackMarketShopItemType.BlackMarketShopItemType_GuildMineral:
                case BlackMarketShopItemType.BlackMarketShopItemType_NormalItem:
                case BlackMarketShopItemType.BlackMarketShopItemType_Max:
                default:
                    break;
            }
            return currencyType;
        }

        /// <summary>
        /// Maps a pay type to the character currency it draws from; unmapped pay types return
        /// CurrencyType_Max, which CheckBlackMarketBuyItem treats as a data error.
        /// </summary>
        protected CurrencyType RemapBlackMarketShopPayTypeToCurrencyType(BlackMarketShopPayType ePayType)
        {
            CurrencyType currencyType = CurrencyType.CurrencyType_Max;
            switch (ePayType)
            {
                case BlackMarketShopPayType.BlackMarketShopPayType_PlayerTradeMoney:
                    currencyType = CurrencyType.CurrencyType_TradeMoney;
                    break;
                case BlackMarketShopPayType.BlackMarketShopPayType_PlayerRealMoney:
                    currencyType = CurrencyType.CurrencyType_RealMoney;
                    break;
                case BlackMarketShopPayType.BlackMarketShopPayType_GuildTradeMoney:
                case BlackMarketShopPayType.BlackMarketShopPayType_Max:
                default:
                    break;
            }
            return currencyType;
        }
	}
}
