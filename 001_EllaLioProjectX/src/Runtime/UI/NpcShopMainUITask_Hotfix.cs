/*
 * Runs the helper logic behind an NPC shop screen. It picks the title from the shop's flags and
 * marks which update-pipeline steps should rerun after a change. It also keeps the player's
 * selected basket (m_currSelectedItemList) in step with the shop list (m_currShopItemList) and
 * sends buy or sell requests. Adding to the basket takes count off the matching shop row, and
 * removing gives it back; both paths redraw the visible scroll row and restart the pipeline.
 * Requests are built from the basket or from m_currShopAutomaticItemList. On an OK result, each
 * request handler adds masks, calls StartUpdatePipeLine, plays a sound, shows a tip and then runs
 * the optional callback.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class NpcShopMainUITask
    {
        /// <summary>
        /// Title comes from the string table. A trade sale shop wins over every flag, and isLegal
        /// chooses between the legal and illegal sell title. Otherwise the flags are tested in a
        /// fixed order (default, faction, guild gala, pan gala, trade buy), so a shop with several
        /// flags set gets the earliest one's title.
        /// </summary>
        private string GetNpcShopName(bool isTradeSaleShop, bool isLegal)
        {
            if (isTradeSaleShop)
            {
                return StringFormatUtil.GetStringInStringTableWithId(isLegal ? StringTableId.StringTableId_NpcShop_Title_Trade_Sell : StringTableId.StringTableId_NpcShop_Title_Trade_Sell_Illegal);
            }
            if (PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_DefaultNpcShop))
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcShop_Title);
            }
            else if (PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_FactionNpcShow))
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcShop_Title_Faction);
            }
            else if (PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_GuildGalaNpcShop))
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcShop_Title_GuildGala_Exchange);
            }
            else if (PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_PanGalaNpcShop))
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcShop_Title_Trade_Exchange);
            }
            else if (PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_TradeBuyNpcShop))
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcShop_Title_Trade_Buy);
            }
            // No listed flag is set, so the title is left empty.
            return string.Empty;
        }

        /// <summary>
        /// True only for shops that are neither trade sale shops nor flagged as faction shops. For
        /// example, a shop with only the default flag gives true, and a faction shop gives false.
        /// </summary>
        private bool NeedShowTechDissatisfyObject(bool isTradeSaleShop)
        {
            return !isTradeSaleShop && !PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_FactionNpcShow);
        }

        /// <summary>
        /// Masks for the first build of the screen: 1, 2, 3, 4, 6 and 7. Mask 5 is not added here
        /// or by any other setter in this file.
        /// </summary>
        private void SetPipeLineMaskForInit()
        {
            m_currPipeLineCtx.AddUpdateMask(1);
            m_currPipeLineCtx.AddUpdateMask(2);
            m_currPipeLineCtx.AddUpdateMask(3);
            m_currPipeLineCtx.AddUpdateMask(4);
            m_currPipeLineCtx.AddUpdateMask(6);
            m_currPipeLineCtx.AddUpdateMask(7);
        }

        /// <summary>
        /// A mode switch reruns the same steps as the first build, except for masks 1 and 3.
        /// </summary>
        private void SetPipeLineMaskForModeChanged()
        {
            m_currPipeLineCtx.AddUpdateMask(2);
            m_currPipeLineCtx.AddUpdateMask(4);
            m_currPipeLineCtx.AddUpdateMask(6);
            m_currPipeLineCtx.AddUpdateMask(7);
        }

        /// <summary>
        /// A change of selected item type reruns only mask 2.
        /// </summary>
        private void SetPipeLineMaskForSelectedItemTypeChanged()
        {
            m_currPipeLineCtx.AddUpdateMask(2);
        }

        /// <summary>
        /// Mask 6 follows basket changes. UpdatePlayerSelectedItemView, RemovePlayerSelectedItem
        /// and AddPlayerSelectedItem use it; AddPlayerSelectedItem does so only when it creates a
        /// new basket entry.
        /// </summary>
        private void SetPipeLineMaskForSelectedItemListChanged()
        {
            m_currPipeLineCtx.AddUpdateMask(6);
        }

        /// <summary>
        /// A category toggle change reruns only mask 4.
        /// </summary>
        private void SetPipelineCategoryTogglesMaskChanged()
        {
            m_currPipeLineCtx.AddUpdateMask(4);
        }

        /// <summary>
        /// Used after a successful buy and after every successful sale, not only buys. It is also
        /// used when a trade sale fails with FailedToTradeNpcShopSale.
        /// </summary>
        private void SetPipeLineMaskForBuyShopItems()
        {
            m_currPipeLineCtx.AddUpdateMask(1);
            m_currPipeLineCtx.AddUpdateMask(6);
            m_currPipeLineCtx.AddUpdateMask(2);
        }

        /// <summary>
        /// Besides the masks, this clears the panel flag and writes false under
        /// ParamKeyIsNeedAutomaticSell into the current intent, so the intent no longer asks for
        /// automatic selling.
        /// </summary>
        private void SetPipeLineMaskForAutoSellEnd()
        {
            m_isShowAutomaticSellPanel = false;
            ((UIIntentCustom)CurrentIntent).SetParam(ParamKeyIsNeedAutomaticSell, false);
            m_currPipeLineCtx.AddUpdateMask(2);
            m_currPipeLineCtx.AddUpdateMask(3);
            m_currPipeLineCtx.AddUpdateMask(6);
        }

        /// <summary>
        /// Basket counts are in units, but the buy request sends order counts. For example, 20
        /// units with DefaultOrderCount 5 are sent as Value 4 for that shop item ID.
        /// </summary>
        private void ExecNetTaskProcessForNpcShopBuyItemReq(Action onBuyItemFinished = null)
        {
            List<ProIdValueInfo> reqList = new List<ProIdValueInfo>();
            foreach (var item in m_currSelectedItemList)
            {
                reqList.Add(new ProIdValueInfo() { Id = item.m_shopItemConfigData.ID, Value = item.m_itemNum / item.m_shopItemConfigData.DefaultOrderCount });
            }
            // Input stays locked while the request is in flight. The stop handler unlocks it
            // first, before any result check, so even a network error leaves the UI usable.
            EnableUIInput(false);
            NpcShopBuyItemReqNetTask task = new NpcShopBuyItemReqNetTask(reqList);
            task.EventOnStop += (Task obj) =>
            {
                EnableUIInput(true);
                var netTask = obj as NpcShopBuyItemReqNetTask;
                // On a network error nothing is refreshed and no tip is shown; the basket is left
                // as it was.
                if (netTask.IsNetworkError)
                {
                    return;
                }

                // Success order: masks, pipeline restart, tip, sound, then the caller's callback.
                // The callback therefore runs after the refresh has been started.
                if (netTask.Result == (int)ErrorCodes.OK)
                {
                    SetPipeLineMaskForBuyShopItems();
                    StartUpdatePipeLine();
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BuyItemSucceed);
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_BuyItemInNpcShopAudioResFullPath);
                    if (onBuyItemFinished != null)
                    {
                        onBuyItemFinished();
                    }
                }
                else if (netTask.Result == (int)ErrorCodes.DisableBuyNpcShopItemByNotEnoughMoney)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CurrencyNotEnough, StringFormatUtil.GetCurrencyTypeName(GetCurrencyTypeForCurrUIState()));
                }
                else
                {
                    // Any other result code is shown through the generic error-code tip.
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result);
                }
            };
            task.Start();
        }

        /// <summary>
        /// In a trade sale shop, every sell path goes through the trade sale request with the
        /// basket. Otherwise the basket is sold from the current ship's store.
        /// </summary>
        private void ExecNetTaskProcessForShipStoreItemSaleReq(Action onSellItemFinished = null)
        {
            if (m_isTradeSaleShop)
            {
                ExceNetTaskProcessForTradeNpcShopSale(onSellItemFinished);
                return;
            }
            ExecNetTaskProcessForShipStoreItemSaleReqImp(m_currSelectedItemList, onSellItemFinished);
        }

        /// <summary>
        /// Builds two parallel lists from the basket: index i of itemList and toSaleNum describe
        /// the same entry. Each entry is looked up in the current ship's item store by type, config
        /// id and bind flag, and its count is sent in units.
        /// </summary>
        private void ExecNetTaskProcessForShipStoreItemSaleReqImp(List<NpcShopItemUIInfo> saleList, Action onSellItemFinished)
        {
            List<LBShipStoreItemClient> itemList = new List<LBShipStoreItemClient>();
            List<int> toSaleNum = new List<int>();
            LogicBlockShipCompItemStoreBase bag = PlayerCtx.GetLBCharacter().GetCurrShip().GetLBShipItemStore();
            foreach (var item in saleList)
            {
                LBShipStoreItemBase dataItem = bag.GetShipStoreItemByConfigId(item.m_itemType, item.m_itemConfigId, item.m_itemIsBind, false);
                itemList.Add(dataItem as LBShipStoreItemClient);
                toSaleNum.Add(item.m_itemNum);
            }
            ShipStoreItemSaleReqNetTask task = new ShipStoreItemSaleReqNetTask(itemList, toSaleNum);
            task.EventOnStop += (Task obj) =>
            {
                var netTask = obj as ShipStoreItemSaleReqNetTask;
                if (netTask.IsNetworkError)
                {
                    return;
                }

                // A successful ship store sale refreshes with the same masks as a buy, then plays
                // the sale sound before the tip.
                if (netTask.Result == (int)ErrorCodes.OK)
                {
                    SetPipeLineMaskForBuyShopItems();
                    StartUpdatePipeLine();
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Shop_ItemSale);
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SaleItemSucceed);
                    if (onSellItemFinished != null)
                    {
                        onSellItemFinished();
                    }
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Same trade sale dispatch as ExecNetTaskProcessForShipStoreItemSaleReq, but the fallback
        /// is the item store batch sale.
        /// </summary>
        private void ExecNetTaskProcessForStoreItemBatchSaleReq(Action onSellItemFinished = null)
        {
            if (m_isTradeSaleShop)
            {
                ExceNetTaskProcessForTradeNpcShopSale(onSellItemFinished);
                return;
            }
            ExecNetTaskProcessForStoreItemBatchSaleReqImp(m_currSelectedItemList, onSellItemFinished);
        }

        /// <summary>
        /// Item store sales are keyed by store slot (m_itemStoreIndex), not by config id. The Value
        /// sent is the unit count, with no order division.
        /// </summary>
        private void ExecNetTaskProcessForStoreItemBatchSaleReqImp(List<NpcShopItemUIInfo> saleList, Action onSellItemFinished)
        {
            List<ProIdValueInfo> reqList = new List<ProIdValueInfo>();
            foreach (var item in saleList)
            {
                reqList.Add(new ProIdValueInfo() { Id = item.m_itemStoreIndex, Value = item.m_itemNum });
            }
            StoreItemBatchSaleReqNetTask task = new StoreItemBatchSaleReqNetTask(reqList);
            task.EventOnStop += (Task obj) =>
            {
                var netTask = obj as StoreItemBatchSaleReqNetTask;
                if (netTask.IsNetworkError)
                {
                    return;
                }

                if (netTask.Result == (int)ErrorCodes.OK)
                {
                    SetPipeLineMaskForBuyShopItems();
                    StartUpdatePipeLine();
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Shop_ItemSale);
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SaleItemSucceed);
                    if (onSellItemFinished != null)
                    {
                        onSellItemFinished();
                    }
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Trade sales are keyed by config id, with the unit count widened to long.
        /// </summary>
        private void ExceNetTaskProcessForTradeNpcShopSale(Action onSellItemFinished)
        {
            List<KeyValuePair<int, long>> req = new List<KeyValuePair<int, long>>();
            foreach (var item in m_currSelectedItemList)
            {
                req.Add(new KeyValuePair<int, long>(item.m_itemConfigId, item.m_itemNum));
            }
            TradeNpcShopSaleItemsReqNetTask task = new TradeNpcShopSaleItemsReqNetTask(req);
            task.EventOnStop += (Task obj) =>
            {
                // Input is unlocked on every stop, including a network error, before the result is
                // read.
                EnableUIInput(true);
                var netTask = obj as TradeNpcShopSaleItemsReqNetTask;
                if (netTask.IsNetworkError)
                {
                    return;
                }

                if (netTask.Result == (int)ErrorCodes.OK)
                {
                    SetPipeLineMaskForBuyShopItems();
                    StartUpdatePipeLine();
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Shop_ItemSale);
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SaleItemSucceed);
                    if (onSellItemFinished != null)
                    {
                        onSellItemFinished();
                    }
                }
                else
                {
                    // FailedToTradeNpcShopSale reloads the shop and basket views before the error
                    // tip, so the screen shows fresh data even though the sale failed. Other error
                    // codes only show the tip.
                    if (netTask.Result == (int)ErrorCodes.FailedToTradeNpcShopSale)
                    {
                        SetPipeLineMaskForBuyShopItems();
                        StartUpdatePipeLine();
                    }
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Sells the automatic list instead of the basket and skips the trade sale dispatch. In any
        /// mode other than the two sell modes nothing is sent, and the callback never runs.
        /// </summary>
        private void ExecNetTaskProcessForItemAutoSaleReq(Action onSellItemFinished)
        {
            if (m_currMode == NpcShopMainUITaskMode_SellFromItemStore)
            {
                ExecNetTaskProcessForStoreItemBatchSaleReqImp(m_currShopAutomaticItemList, onSellItemFinished);
            }
            else if (m_currMode == NpcShopMainUITaskMode_SellFromShipStore)
            {
                ExecNetTaskProcessForShipStoreItemSaleReqImp(m_currShopAutomaticItemList, onSellItemFinished);
            }
        }

        /// <summary>
        /// Linear search matching type, config id and bind flag. Returns the first match, or null
        /// for an empty basket or no match.
        /// </summary>
        private NpcShopItemUIInfo GetPlayerSelectedItem(StoreItemType itemType, int itemId, bool isBind)
        {
            for (int i = 0; i < m_currSelectedItemList.Count; i++)
            {
                var item = m_currSelectedItemList[i];
                if (item.m_itemType == itemType && item.m_itemConfigId == itemId && item.m_itemIsBind == isBind)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Does the same count bookkeeping as AddPlayerSelectedItem, but does not redraw the shop
        /// row and does not restart the pipeline for a new entry. UpdatePlayerSelectedItemView
        /// performs those two steps. An existing entry still gets its selected row and money total
        /// redrawn here.
        /// </summary>
        private void AddPlayerSelectedItemWithoutUpdateView(NpcShopItemUIInfo itemInfo, int itemCount)
        {
            // Both lists are matched through itemInfo.Equals, so the shop row and the basket entry
            // must compare equal to the same itemInfo.
            int index = m_currShopItemList.FindIndex(item => itemInfo.Equals(item));
            if (index != -1)
            {
                // 减少商店道具数量
                var shopListItem = m_currShopItemList[index];
                // The shop row is reduced only while its count is above zero; a row at 0 is left
                // unchanged. With shop config data, itemCount is in units and is converted to
                // orders. For example, 10 units with DefaultOrderCount 5 take 2 off the row.
                // Without config data, the row drops by itemCount directly.
                if (shopListItem.m_itemNum > 0)
                {
                    if (shopListItem.m_shopItemConfigData != null)
                    {
                        shopListItem.m_itemNum -= itemCount / shopListItem.m_shopItemConfigData.DefaultOrderCount;
                    }
                    else
                    {
                        shopListItem.m_itemNum -= itemCount;
                    }
                }
            }

            // An existing entry grows by itemCount. That one selected row is redrawn from a
            // FakeLBStoreItem carrying the new total, and the money display is recomputed from the
            // whole basket.
            int selectedItemIndex = m_currSelectedItemList.FindIndex(item => itemInfo.Equals(item));
            if (selectedItemIndex != -1)
            {
                var selectedItem = m_currSelectedItemList[selectedItemIndex];
                selectedItem.m_itemNum += itemCount;
                var dataItem = new FakeLBStoreItem(selectedItem.m_itemType, selectedItem.m_itemConfigId, selectedItem.m_itemIsBind, false, selectedItem.m_itemNum);
                m_mainCtrl.m_selectedItemListUICtrl.m_itemStoreListUICtrl.UpdateSingleItemInfo(selectedItemIndex, dataItem);
                m_mainCtrl.m_selectedItemListUICtrl.SetCurrMoneyInfo(GetCurrencyTypeForCurrUIState(), GetTotalCostMoneyForSelectedItemList(), m_dynamicResCacheDict);
            }
            else
            {
                // The new entry is a separate object holding itemCount units, so later count
                // changes to it do not alter itemInfo.
                NpcShopItemUIInfo newItem = new NpcShopItemUIInfo()
                {
                    m_itemConfigId = itemInfo.m_itemConfigId,
                    m_itemType = itemInfo.m_itemType,
                    m_itemNum = itemCount,
                    m_itemStoreIndex = itemInfo.m_itemStoreIndex,
                    m_shopItemConfigData = itemInfo.m_shopItemConfigData,
                    m_itemIsBind = itemInfo.m_itemIsBind,
                    m_price = itemInfo.m_price,
                    m_currencyType = itemInfo.m_currencyType,
                };
                m_currSelectedItemList.Add(newItem);
            }
        }

        private void UpdatePlayerSelectedItemView(NpcShopItemUIInfo itemInfo)
        {
            // The shop row index is looked up again so the matching visible scroll item can be
            // found.
            int index = m_currShopItemList.FindIndex(item => itemInfo.Equals(item));
            var actives = m_mainCtrl.m_npcShopItemListCtrl.m_scrollRect.GetActiveGameObjectListInContext();
            foreach (GameObject active in actives)
            {
                ScrollItemBaseUIController item = active.GetComponent<ScrollItemBaseUIController>();
                // Only a scroll item currently on screen with that ItemIndex is refilled. A row
                // outside the visible set is not redrawn here, and an index of -1 matches no item.
                if (item.ItemIndex == index)
                {
                    m_mainCtrl.m_npcShopItemListCtrl.OnShopListItemFill(item);
                    break;
                }
            }
            SetPipeLineMaskForSelectedItemListChanged();
            // Restarts the pipeline with the current intent and true, after mask 6 is added.
            StartUpdatePipeLine(m_currIntent, true);
        }

        /// <summary>
        /// Adds to the basket and refreshes at once. The shop row is redrawn in place, and a new
        /// basket entry also triggers mask 6 and a pipeline restart.
        /// </summary>
        private void AddPlayerSelectedItem(NpcShopItemUIInfo itemInfo, int itemCount)
        {
            int index = m_currShopItemList.FindIndex(item => itemInfo.Equals(item));
            if (index != -1)
            {
                // 减少商店道具数量
                var shopListItem = m_currShopItemList[index];
                if (shopListItem.m_itemNum > 0)
                {
                    if (shopListItem.m_shopItemConfigData != null)
                    {
                        shopListItem.m_itemNum -= itemCount / shopListItem.m_shopItemConfigData.DefaultOrderCount;
                    }
                    else
                    {
                        shopListItem.m_itemNum -= itemCount;
                    }
                }

                var actives = m_mainCtrl.m_npcShopItemListCtrl.m_scrollRect.GetActiveGameObjectListInContext();
                foreach (GameObject active in actives)
                {
                    ScrollItemBaseUIController item = active.GetComponent<ScrollItemBaseUIController>();
                    if (item.ItemIndex == index)
                    {
                        m_mainCtrl.m_npcShopItemListCtrl.OnShopListItemFill(item);
                        break;
                    }
                }
            }

            // An existing entry is updated in place without a pipeline restart; only a newly added
            // entry restarts the pipeline.
            int selectedItemIndex = m_currSelectedItemList.FindIndex(item => itemInfo.Equals(item));
            if (selectedItemIndex != -1)
            {
                var selectedItem = m_currSelectedItemList[selectedItemIndex];
                selectedItem.m_itemNum += itemCount;
                var dataItem = new FakeLBStoreItem(selectedItem.m_itemType, selectedItem.m_itemConfigId, selectedItem.m_itemIsBind, false, selectedItem.m_itemNum);
                m_mainCtrl.m_selectedItemListUICtrl.m_itemStoreListUICtrl.UpdateSingleItemInfo(selectedItemIndex, dataItem);
                m_mainCtrl.m_selectedItemListUICtrl.SetCurrMoneyInfo(GetCurrencyTypeForCurrUIState(), GetTotalCostMoneyForSelectedItemList(), m_dynamicResCacheDict);
            }
            else
            {
                NpcShopItemUIInfo newItem = new NpcShopItemUIInfo()
                {
                    m_itemConfigId = itemInfo.m_itemConfigId,
                    m_itemType = itemInfo.m_itemType,
                    m_itemNum = itemCount,
                    m_itemStoreIndex = itemInfo.m_itemStoreIndex,
                    m_shopItemConfigData = itemInfo.m_shopItemConfigData,
                    m_itemIsBind = itemInfo.m_itemIsBind,
                    m_price = itemInfo.m_price,
                    m_currencyType = itemInfo.m_currencyType,
                };
                m_currSelectedItemList.Add(newItem);
                SetPipeLineMaskForSelectedItemListChanged();
                StartUpdatePipeLine(m_currIntent, true);
            }
        }

        /// <summary>
        /// Moves an entry's whole count back to the shop and drops it from the basket. The amount
        /// returned is itemInfo.m_itemNum.
        /// </summary>
        private void RemovePlayerSelectedItem(NpcShopItemUIInfo itemInfo)
        {
            int index = m_currShopItemList.FindIndex(item => itemInfo.Equals(item));
            if (index != -1)
            {
                // 增加商店道具数量
                var shopListItem = m_currShopItemList[index];
                // Unlike adding, a row at 0 is also restocked because the test is >= 0. For
                // example, 15 units with DefaultOrderCount 5 add 3 back to the row.
                if (shopListItem.m_itemNum >= 0)
                {
                    if (shopListItem.m_shopItemConfigData != null)
                    {
                        shopListItem.m_itemNum += itemInfo.m_itemNum / shopListItem.m_shopItemConfigData.DefaultOrderCount;
                    }
                    else
                    {
                        shopListItem.m_itemNum += itemInfo.m_itemNum;
                    }
                }

                var actives = m_mainCtrl.m_npcShopItemListCtrl.m_scrollRect.GetActiveGameObjectListInContext();
                foreach (GameObject active in actives)
                {
                    ScrollItemBaseUIController item = active.GetComponent<ScrollItemBaseUIController>();
                    if (item.ItemIndex == index)
                    {
                        m_mainCtrl.m_npcShopItemListCtrl.OnShopListItemFill(item);
                        break;
                    }
                }
            }

            // The whole basket entry is removed; there is no partial removal. Mask 6 and a
            // pipeline restart follow only when the entry existed.
            int selectedItemIndex = m_currSelectedItemList.FindIndex(item => itemInfo.Equals(item));
            if (selectedItemIndex != -1)
            {
                m_currSelectedItemList.RemoveAt(selectedItemIndex);
                SetPipeLineMaskForSelectedItemListChanged();
                StartUpdatePipeLine(m_currIntent, true);
            }
        }

        /// <summary>
        /// Buy mode uses the current shop's currency. Both sell modes use the trade sale item
        /// currency in a trade sale shop and bind money otherwise. Any other mode falls back to
        /// bind money.
        /// </summary>
        private CurrencyType GetCurrencyTypeForCurrUIState()
        {
            switch (m_currMode)
            {
                case NpcShopMainUITaskMode_Buy:
                    return LBNpcShopClient.GetCurrNpcShopCurrencyType();
                case NpcShopMainUITaskMode_SellFromItemStore:
                case NpcShopMainUITaskMode_SellFromShipStore:
                    return m_isTradeSaleShop ? CurrencyType.CurrencyType_TradeSellItem : CurrencyType.CurrencyType_BindMoney;
                default:
                    return CurrencyType.CurrencyType_BindMoney;
            }
        }

        /// <summary>
        /// A grand faction is returned only in buy mode when the shop's faction id is positive.
        /// Every other case returns GrandFaction_Invalid.
        /// </summary>
        private GrandFaction GetGrandFactionTypeForCurrUIState()
        {
            GrandFaction grandFaction = GrandFaction.GrandFaction_Invalid;
            if (m_currMode == NpcShopMainUITaskMode_Buy)
            {
                int factionId = LBNpcShopClient.GetCurrNpcShopFactionId();
                if (factionId > 0)
                {
                    grandFaction = PlayerCtx.GetLBCharacterFaction().GetGrandFactionByFactionId(factionId);
                }
            }
            return grandFaction;
        }

        /// <summary>
        /// Buy mode charges price per order times orders. For example, price 100 with 20 units at
        /// DefaultOrderCount 5 gives 400. Sell modes multiply price by units. Other modes return 0.
        /// Each product is cast to ulong before it is added.
        /// </summary>
        private ulong GetTotalCostMoneyForSelectedItemList()
        {
            ulong totalCostMoney = 0;
            switch (m_currMode)
            {
                case NpcShopMainUITaskMode_Buy:
                    foreach (var item in m_currSelectedItemList)
                    {
                        totalCostMoney += (ulong)(item.m_price * (item.m_itemNum / item.m_shopItemConfigData.DefaultOrderCount));
                    }
                    break;
                case NpcShopMainUITaskMode_SellFromItemStore:
                case NpcShopMainUITaskMode_SellFromShipStore:
                    foreach (var item in m_currSelectedItemList)
                    {
                        totalCostMoney += (ulong)(item.m_price * item.m_itemNum);
                    }
                    break;
            }

            return totalCostMoney;
        }

        /// <summary>
        /// The automatic list is priced through LBStoreItem.GetSaleItemPrice per entry, not from
        /// the stored m_price, so its total can differ from the basket formula.
        /// </summary>
        private ulong GetTotalCostMoneyForAutomaticSaleItemList()
        {
            ulong totalCostMoney = 0;
            foreach (var item in m_currShopAutomaticItemList)
            {
                totalCostMoney += (ulong)LBStoreItem.GetSaleItemPrice(item.m_itemConfigId, item.m_itemType, item.m_itemNum);
            }
            return totalCostMoney;
        }

        /// <summary>
        /// Space is counted only in buy mode, from each item's store config and unit count. Other
        /// modes return 0.
        /// </summary>
        private ulong GetTotalOccupySpaceForSelectedItemList()
        {
            ulong totalOccupySpace = 0;
            switch (m_currMode)
            {
                case NpcShopMainUITaskMode_Buy:
                    foreach (NpcShopItemUIInfo item in m_currSelectedItemList)
                    {
                        var config = LBStoreItem.GetStoreItemConfigData(item.m_itemConfigId, item.m_itemType);
                        var occupySize = LBStoreItem.GetStoreItemOccupySize(config, item.m_itemNum);
                        totalOccupySpace += occupySize;
                    }
                    break;
                default:
                    break;
            }

            return totalOccupySpace;
        }

        /// <summary>
        /// Each mode keeps its own selected category, so switching modes restores that mode's last
        /// category. Unknown modes are ignored.
        /// </summary>
        private void SetCurrModeSelectCategory(NpcShopItemCategory category)
        {
            switch (m_currMode)
            {
                case NpcShopMainUITaskMode_Buy:
                    m_selectShopCategoryForBuy = category;
                    break;
                case NpcShopMainUITaskMode_SellFromItemStore:
                    m_selectShopCategoryForItemStore = category;
                    break;
                case NpcShopMainUITaskMode_SellFromShipStore:
                    m_selectShopCategoryForShipStore = category;
                    break;
                default:
                    break;
            }
        }
    }
}
