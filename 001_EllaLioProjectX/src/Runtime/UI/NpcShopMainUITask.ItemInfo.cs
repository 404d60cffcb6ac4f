/*
 * Provides the item-side helpers for an NPC shop screen that has a buy mode and two sell modes,
 * one selling from the item store and one from the ship store. The chosen category and type are
 * kept in separate fields for each mode and are read or written through the current mode string,
 * so each mode keeps its own selection. A sale check decides whether an item can be sold and at
 * what price, taking one path for trade-goods shops and another for ordinary shops. The Create
 * methods then build NpcShopItemUIInfo rows whose count is the amount held minus the amount
 * already in the matching entry from GetPlayerSelectedItem.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public partial class NpcShopMainUITask : UITaskBase
	{
		public enum NpcShopItemFilter
		{
			RankFilter_T1 = 0,
			RankFilter_T2 = 1,
			RankFilter_T3 = 2,
			RankFilter_None = 3
		}

		public enum NpcShopSortType
		{
			DefaultIdUp,
			SubRankTypeUp,
			SubRankTypeDown,
			PickSizeUp,
			PickSizeDown,
			PriceUp,
			PriceDown
		}

		/// <summary>
		/// One row of the shop list. It holds the item's identity, the count shown, the price, the
		/// currency and how many of the item the player already holds.
		/// </summary>
		public class NpcShopItemUIInfo
		{
			/// <summary>
			/// Every factory method in this file leaves this null, so sell rows compare null to
			/// null by reference in Equals.
			/// </summary>
			public ConfigDataNpcShopItemInfo m_shopItemConfigData;

			public StoreItemType m_itemType;

			public int m_itemConfigId;

			/// <summary>
			/// In the sell rows built here, this is the count still available to add: the amount
			/// held minus the amount already selected. For example, 10 held with 3 selected gives
			/// 7.
			/// </summary>
			public int m_itemNum;

			/// <summary>
			/// Item-store slot index. It is -1 for ship-store rows and for item-store rows whose
			/// store entry cannot be found.
			/// </summary>
			public int m_itemStoreIndex;

			public bool m_itemIsBind;

			public float m_price;

			public CurrencyType m_currencyType;

			public int m_itemAlreadyHaveCount;

			/// <summary>
			/// Identity is the config id, item type, config-data reference and bind flag. Count,
			/// price and store index are ignored, so two rows for the same item with different
			/// remaining counts are equal.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}
				NpcShopItemUIInfo other = obj as NpcShopItemUIInfo;
				if (other == null)
				{
					return false;
				}
				return m_itemConfigId == other.m_itemConfigId && m_itemType == other.m_itemType && ReferenceEquals(m_shopItemConfigData, other.m_shopItemConfigData) && m_itemIsBind == other.m_itemIsBind;
			}

			public bool Equals(NpcShopItemUIInfo p)
			{
				if (p == null)
				{
					return false;
				}
				return m_itemConfigId == p.m_itemConfigId && m_itemType == p.m_itemType && ReferenceEquals(m_shopItemConfigData, p.m_shopItemConfigData) && m_itemIsBind == p.m_itemIsBind;
			}

			public override int GetHashCode()
			{
				// unchecked lets the multiply-add wrap on overflow instead of throwing when the
				// build has overflow checking turned on.
				unchecked
				{
					int hash = 10909910;
					hash = hash * -1521134295 + EqualityComparer<ConfigDataNpcShopItemInfo>.Default.GetHashCode(m_shopItemConfigData);
					hash = hash * -1521134295 + m_itemType.GetHashCode();
					hash = hash * -1521134295 + m_itemConfigId.GetHashCode();
					hash = hash * -1521134295 + m_itemNum.GetHashCode();
					hash = hash * -1521134295 + m_itemStoreIndex.GetHashCode();
					hash = hash * -1521134295 + m_itemIsBind.GetHashCode();
					hash = hash * -1521134295 + m_itemAlreadyHaveCount.GetHashCode();
					return hash;
				}
			}
		}

		/// <summary>
		/// Any mode string other than the three listed returns NpcShopItemCategory_Invalid.
		/// </summary>
		private NpcShopItemCategory GetCurrModeSelectCategory()
		{
			switch (m_currMode)
			{
			case "NpcShopMainUITaskMode_Buy":
				return m_selectShopCategoryForBuy;
			case "NpcShopMainUITaskMode_SellFromItemStore":
				return m_selectShopCategoryForItemStore;
			case "NpcShopMainUITaskMode_SellFromShipStore":
				return m_selectShopCategoryForShipStore;
			default:
				return NpcShopItemCategory.NpcShopItemCategory_Invalid;
			}
		}

		/// <summary>
		/// The int is cast straight to NpcShopItemType and stored for the current mode. An
		/// unrecognised mode string changes none of the three fields.
		/// </summary>
		private void SetCurrModeSelectType(int type)
		{
			switch (m_currMode)
			{
			case "NpcShopMainUITaskMode_Buy":
				m_selectShopTypeForBuy = (NpcShopItemType)type;
				break;
			case "NpcShopMainUITaskMode_SellFromItemStore":
				m_selectShopTypeForItemStore = (NpcShopItemType)type;
				break;
			case "NpcShopMainUITaskMode_SellFromShipStore":
				m_selectShopTypeForShipStore = (NpcShopItemType)type;
				break;
			}
		}

		private NpcShopItemType GetCurrModeSelectType()
		{
			switch (m_currMode)
			{
			case "NpcShopMainUITaskMode_Buy":
				return m_selectShopTypeForBuy;
			case "NpcShopMainUITaskMode_SellFromItemStore":
				return m_selectShopTypeForItemStore;
			case "NpcShopMainUITaskMode_SellFromShipStore":
				return m_selectShopTypeForShipStore;
			default:
				return NpcShopItemType.NpcShopItemType_Invalid;
			}
		}

		/// <summary>
		/// The flag only picks which string-table format to use. Both formats are filled with name
		/// and then itemCount.
		/// </summary>
		private void ShowAddItemTipWindow(string name, int itemCount, bool withNoDrvingLicensePostfix = false)
		{
			if (withNoDrvingLicensePostfix)
			{
				TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AddShipToBuyOrSaleListWithoutDrivingLicense), name, itemCount));
			}
			else
			{
				TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AddItemToBuyOrSaleList), name, itemCount));
			}
		}

		/// <summary>
		/// Returns true only when a confirm box was shown. That needs a ship, a failed
		/// driving-licence check and a character level below 20. The out flag is set for any ship
		/// that fails the licence check, whatever the level. For example, at level 25 without the
		/// licence the method returns false with the flag true, so the caller can add the
		/// no-licence postfix to its tip. onConfirm and onCancel are only handed on when the box is
		/// shown.
		/// </summary>
		private bool CheckShowBuyShipConfirmBox(StoreItemType itemType, int itemId, Action onConfirm, Action onCancel, out bool needShowNoDrvingLicensePostfix)
		{
			needShowNoDrvingLicensePostfix = false;
			if (itemType == StoreItemType.StoreItemType_Ship)
			{
				ConfigDataSpaceShipInfo configDataSpaceShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(itemId);
				int drivingLisceneTypeId;
				needShowNoDrvingLicensePostfix = !CommonUIUtil.CheckShipDrivingLicenseRequest(configDataSpaceShipInfo, out drivingLisceneTypeId);
				if (needShowNoDrvingLicensePostfix && PlayerCtx.GetLBCharacter().GetLevel() < 20)
				{
					string format = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ConfirmBuyShipWithoutDrivingLicense);
					string itemSubRankLevelColorStr = ClientStoreItemBaseHelper.GetItemSubRankLevelColorStr(configDataSpaceShipInfo.SubRank);
					string stringInDefaultStringTable = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemRankLevelStrFKey(configDataSpaceShipInfo.Rank));
					string stringInDefaultStringTable2 = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ConfigDataHelper.ConfigDataLoader.GetConfigDataDrivingLicenseInfo(drivingLisceneTypeId).NameStrKey);
					string stringInDefaultStringTable3 = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, itemId));
					// Format arguments, in order: the sub-rank colour string, the rank name, the
					// ship's name and the licence name.
					MsgBoxUITask.ShowMsgBox(string.Format(format, itemSubRankLevelColorStr, stringInDefaultStringTable, stringInDefaultStringTable3, stringInDefaultStringTable2), onConfirm, onCancel);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// There are two paths. A trade-sale shop accepts only the two trade-good normal item
		/// types, and the price comes from the current trade NPC shop list. Any other shop needs a
		/// sellable item type and a non-zero configured sale price. When checkItemShopType is set,
		/// the item's shop type must also match currSelectedShopItemType.
		/// </summary>
		private bool CheckItemCanSaleInNpcShop(StoreItemType itemType, object configInfo, int itemId, out float itemPrice, bool checkItemShopType = false, NpcShopItemType currSelectedShopItemType = NpcShopItemType.NpcShopItemType_Invalid)
		{
			itemPrice = 0f;
			if (configInfo == null)
			{
				return false;
			}
			if (m_isTradeSaleShop)
			{
				ConfigDataNormalItemInfo configDataNormalItemInfo = configInfo as ConfigDataNormalItemInfo;
				if (configDataNormalItemInfo == null)
				{
					return false;
				}
				if (configDataNormalItemInfo.NormalItemType != NormalItemType.NormalItemType_TradeIllegalGood && configDataNormalItemInfo.NormalItemType != NormalItemType.NormalItemType_TradeLegalGood_ECD)
				{
					return false;
				}
				if (checkItemShopType && ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(itemType, itemId) != (int)currSelectedShopItemType)
				{
					return false;
				}
				// Looks up the first trade entry whose m_tradeItemId matches. If there is none,
				// the method returns false and itemPrice stays 0.
				TradeNpcShopItemInfo tradeNpcShopItemInfo = ((LogicBlockTradeClient)PlayerCtx.GetLBTrade()).GetCurrTradeNpcShopItemInfos().Find((TradeNpcShopItemInfo item) => itemId == item.m_tradeItemId);
				if (tradeNpcShopItemInfo != null)
				{
					itemPrice = tradeNpcShopItemInfo.m_price;
				}
				return tradeNpcShopItemInfo != null;
			}
			if (!ClientStoreItemBaseHelper.CanSale(itemType))
			{
				return false;
			}
			itemPrice = ClientStoreItemBaseHelper.GetItemSalePrice(itemType, configInfo);
			// A configured sale price of zero counts as not sellable.
			if (itemPrice == 0f)
			{
				return false;
			}
			// If this rejects the item, itemPrice still holds the configured price, so callers
			// must rely on the return value rather than the price.
			if (checkItemShopType && ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(itemType, itemId) != (int)currSelectedShopItemType)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds an item-store sell row that keeps the item's real store index and bind flag. The
		/// count is reduced by any amount already selected for the same type, config id and bind
		/// flag.
		/// </summary>
		private NpcShopItemUIInfo CreateNpcShopItemFromItemStore(LBStoreItemClient itemInfo, float itemPrice)
		{
			NpcShopMainUITask nsm = this;
			NpcShopItemUIInfo playerSelectedItem = GetPlayerSelectedItem(itemInfo.GetItemType(), itemInfo.GetConfId(), itemInfo.IsBind());
			int remainCount = itemInfo.GetItemCount();
			if (playerSelectedItem != null)
			{
				remainCount = itemInfo.GetItemCount() - playerSelectedItem.m_itemNum;
			}
			return new NpcShopItemUIInfo
			{
				m_shopItemConfigData = null,
				m_itemConfigId = itemInfo.GetConfId(),
				m_itemType = itemInfo.GetItemType(),
				m_itemNum = remainCount,
				m_itemStoreIndex = itemInfo.GetStoreItemIndex(),
				m_itemIsBind = itemInfo.IsBind(),
				m_price = itemPrice,
				m_currencyType = nsm.GetCurrencyTypeForCurrUIState(),
				m_itemAlreadyHaveCount = GetStoreItemAlreadyHaveCount(itemInfo.GetItemType(), itemInfo.GetConfId())
			};
		}

		/// <summary>
		/// Builds a ship-store row the same way, but the store index is always -1. The held count
		/// comes from GetShipItemAlreadyHaveCount, which is also passed the item's freezing state.
		/// </summary>
		private NpcShopItemUIInfo CreateNpcShopItemFromShipStore(LBShipStoreItemBase itemInfo, float itemPrice)
		{
			NpcShopMainUITask nsm = this;
			NpcShopItemUIInfo playerSelectedItem = GetPlayerSelectedItem(itemInfo.GetItemType(), itemInfo.GetConfigId(), itemInfo.IsBind());
			int remainCount = itemInfo.GetItemCount();
			if (playerSelectedItem != null)
			{
				remainCount = itemInfo.GetItemCount() - playerSelectedItem.m_itemNum;
			}
			return new NpcShopItemUIInfo
			{
				m_shopItemConfigData = null,
				m_itemConfigId = itemInfo.GetConfigId(),
				m_itemType = itemInfo.GetItemType(),
				m_itemNum = remainCount,
				m_itemStoreIndex = -1,
				m_itemIsBind = itemInfo.IsBind(),
				m_price = itemPrice,
				m_currencyType = nsm.GetCurrencyTypeForCurrUIState(),
				m_itemAlreadyHaveCount = GetShipItemAlreadyHaveCount(itemInfo.GetItemType(), itemInfo.GetConfigId(), itemInfo.IsBind(), itemInfo.IsFreezing(), false)
			};
		}

		/// <summary>
		/// Builds a bound normal-item row from an id alone. The held count from
		/// GetShipItemAlreadyHaveCount serves as both the already-have value and the starting
		/// count, before the selected amount is taken off.
		/// </summary>
		private NpcShopItemUIInfo CreateNpcShopItemFromShipStoreWithID(int itemID, float price)
		{
			NpcShopMainUITask nsm = this;
			StoreItemType itemType = StoreItemType.StoreItemType_Normal;
			int itemId = itemID;
			NpcShopItemUIInfo playerSelectedItem = GetPlayerSelectedItem(itemType, itemId, true);
			int shipItemAlreadyHaveCount = GetShipItemAlreadyHaveCount(StoreItemType.StoreItemType_Normal, itemID, true, false, true);
			int remainCount = shipItemAlreadyHaveCount;
			if (playerSelectedItem != null)
			{
				remainCount -= playerSelectedItem.m_itemNum;
			}
			return new NpcShopItemUIInfo
			{
				m_shopItemConfigData = null,
				m_itemConfigId = itemID,
				m_itemType = StoreItemType.StoreItemType_Normal,
				m_itemNum = remainCount,
				m_itemStoreIndex = -1,
				m_itemIsBind = true,
				m_price = price,
				m_currencyType = nsm.GetCurrencyTypeForCurrUIState(),
				m_itemAlreadyHaveCount = shipItemAlreadyHaveCount
			};
		}

		/// <summary>
		/// Works like the ship-store id variant but uses the item-store count. It also looks up the
		/// store entry so the row gets a real slot index.
		/// </summary>
		private NpcShopItemUIInfo CreateNpcShopItemFromItemStoreWithID(int itemID, float itemPrice)
		{
			NpcShopMainUITask nsm = this;
			StoreItemType itemType = StoreItemType.StoreItemType_Normal;
			int itemId = itemID;
			NpcShopItemUIInfo playerSelectedItem = GetPlayerSelectedItem(itemType, itemId, true);
			int storeItemAlreadyHaveCount = GetStoreItemAlreadyHaveCount(StoreItemType.StoreItemType_Normal, itemID);
			int remainCount = storeItemAlreadyHaveCount;
			if (playerSelectedItem != null)
			{
				remainCount -= playerSelectedItem.m_itemNum;
			}
			LBStoreItem mSStoreItemById = PlayerCtx.GetLBItemStore().GetMSStoreItemById(StoreItemType.StoreItemType_Normal, itemID, true, false);
			return new NpcShopItemUIInfo
			{
				m_shopItemConfigData = null,
				m_itemConfigId = itemID,
				m_itemType = StoreItemType.StoreItemType_Normal,
				m_itemNum = remainCount,
				m_itemStoreIndex = ((mSStoreItemById != null) ? mSStoreItemById.GetStoreItemIndex() : (-1)),
				m_itemIsBind = true,
				m_price = itemPrice,
				m_currencyType = nsm.GetCurrencyTypeForCurrUIState(),
				m_itemAlreadyHaveCount = storeItemAlreadyHaveCount
			};
		}

		/// <summary>
		/// Re-read on every access. Because of the as cast, this is null if the current context is
		/// not a ProjectXPlayerContext, and any member call through it would then throw.
		/// </summary>
		private ProjectXPlayerContext PlayerCtx
		{
			
			get
			{
				return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			}
		}

		/// <summary>
		/// Likewise re-read on every access, and null when the NPC shop block is not a
		/// LogicBlockNpcShopClient.
		/// </summary>
		private LogicBlockNpcShopClient LBNpcShopClient
		{
			
			get
			{
				return PlayerCtx.GetLBNpcShop() as LogicBlockNpcShopClient;
			}
		}
	}
}
