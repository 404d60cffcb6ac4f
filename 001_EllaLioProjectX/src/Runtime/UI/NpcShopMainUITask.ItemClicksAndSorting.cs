/*
 * Handles the NPC shop screen's item clicks and prepares its item list. Clicks on shop items, the
 * selected list and the auto-sale list open an item info popup or a detail view, change the
 * selected list, or send buy and sale requests; which request is sent depends on m_currMode. The
 * list is cut down to the chosen rank filters and ordered by the comparator that m_sortState
 * picks. Most handlers do nothing while IsUIInputEnable is false. Before leaving for another task,
 * the code clears m_isNeedClearCacheOnPause, calls Pause and adds update mask 8 to the current
 * pipeline context.
 */
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class NpcShopMainUITask : ZendaNex.Runtime.UI.UITaskBase
    {
        /// <summary>
        /// Toggles the item info popup for a shop item: clicking the item already shown closes the
        /// popup, and any other item opens it beside the row.
        /// </summary>
        private void OnNpcShopItemList_NpcShopItemIconClick(NpcShopListItemUIController ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // IsTheSameItem matches on item type and config id, so another row holding the same
            // item also closes the popup instead of reopening it.
            if (m_itemSimpleInfoUITask != null &&
                m_itemSimpleInfoUITask.IsTheSameItem(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId))
            {
                CloseItemSimpleInfoPanel();
                return;
            }

            // Builds a temporary store item from the row's UI info so the shared item helpers and
            // popup can use it; the fourth argument is always false here.
            FakeLBStoreItem item = new FakeLBStoreItem(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId,
                ctrl.m_itemUIInfo.m_itemIsBind, false, ctrl.m_itemUIInfo.m_itemNum);
            string buttonType = "OnlyDetail";
            // Items without detail info get a popup with no buttons, so the detail button is
            // offered only when there is something to show.
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(item))
            {
                buttonType = "NoButton";
            }

            int itemIndex = ctrl.m_scrollItemCtrl.ItemIndex;
            // Even and odd row indexes use different dummy anchors, e.g. index 4 passes true and
            // index 5 passes false; apart from that, both branches make the same call.
            if(itemIndex % 2 == 0)
            {
                UnityEngine.Vector3 position = m_mainCtrl.GetItemSimpleInfoDummyPosition(true);
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, m_currIntent, true, position, buttonType, ItemSimpleInfoUITask.PositionType.UseInput);
            }
            else
            {
                UnityEngine.Vector3 position = m_mainCtrl.GetItemSimpleInfoDummyPosition(false);
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, m_currIntent, true, position, buttonType, ItemSimpleInfoUITask.PositionType.UseInput);
            }

            // Clearing all events before subscribing means the popup task carries only this
            // handler, even if StartItemSimpleInfoUITask hands back an instance that already had
            // listeners.
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnNpcShipItemList_OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// A 3D-touch press skips the popup and goes straight to the item detail view, pausing this
        /// task so it can be returned to.
        /// </summary>
        private void OnNpcShopItemList_NpcShopItemIcon3DTouch(NpcShopListItemUIController ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            m_currPipeLineCtx.AddUpdateMask(8);

            // The flag is cleared before Pause() so that it is already false when this task
            // pauses.
            m_isNeedClearCacheOnPause = false;
            Pause();
            FakeLBStoreItem item = new FakeLBStoreItem(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId,
                ctrl.m_itemUIInfo.m_itemIsBind, false, ctrl.m_itemUIInfo.m_itemNum);
            ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(item, m_currIntent, null, false);
        }

        /// <summary>
        /// Runs when the item info popup moves on to another task: this shop pauses without
        /// clearing its cache, marks its pipeline for an update and turns on the 3D layer blur.
        /// </summary>
        private void OnNpcShipItemList_OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            m_isNeedClearCacheOnPause = false;
            Pause();

            m_currPipeLineCtx.AddUpdateMask(8);

            ZendaNex.Runtime.Scene.SceneManager.Instance.Enable3DLayerBlur(true);
        }

        private void OnNpcShopItemList_NpcShopItemDoubleClick(NpcShopListItemUIController ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
        }
        
        private void OnNpcShopItemList_ScrollViewClick()
        {
        }
        
        /// <summary>
        /// Removing an entry from the selected list takes effect at once, with a tip naming the
        /// item and count; the index must be valid for m_currSelectedItemList.
        /// </summary>
        private void OnSelectedItemList_ItemIconClick(int index)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            NpcShopItemUIInfo itemInfo = m_currSelectedItemList[index];
            RemovePlayerSelectedItem(itemInfo);

            // The name and count are read from itemInfo, which this method still holds as a local
            // after the removal.
            string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(itemInfo.m_itemType, itemInfo.m_itemConfigId);
            string itemName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
            TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RemoveItemFromBuyOrSaleList),
                itemName, itemInfo.m_itemNum));
        }

        /// <summary>
        /// Submits the whole selected list: an empty or null list shows a tip, otherwise the
        /// request for the current mode is sent.
        /// </summary>
        private void OnSelectedItemList_BuyOrSellButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if(m_currSelectedItemList == null || m_currSelectedItemList.Count == 0)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcShop_BuyOrSaleListNull));
                return;
            }

            // Modes other than these three send nothing.
            switch(m_currMode)
            {
                case NpcShopMainUITaskMode_Buy:
                    ExecNetTaskProcessForNpcShopBuyItemReq();
                    break;
                case NpcShopMainUITaskMode_SellFromItemStore:
                    ExecNetTaskProcessForStoreItemBatchSaleReq();
                    break;
                case NpcShopMainUITaskMode_SellFromShipStore:
                    ExecNetTaskProcessForShipStoreItemSaleReq();
                    break;
            }
        }

        private void OnSelectedItemList_ScrollViewClick()
        {
        }

        /// <summary>
        /// Closes the buy confirm window with its UI process, and only after that process finishes
        /// pauses this task and starts SpaceStationUITask.
        /// </summary>
        private void OnBuyItemConfirmWnd_CancelButtonClick()
        {
            PlayUIProcess(m_mainCtrl.m_npcShopBuyItemConfirmWndCtrl.GreatNpcShopBuyItemConfirmWindowUIProcess(false, false, true), true,
                (p, r) =>
                {
                    Pause();
                    ZendaNex.Runtime.UI.UIManager.Instance.StartUITask(new ZendaNex.Runtime.UI.UIIntent("SpaceStationUITask"));
                });
        }

        /// <summary>
        /// Closes the confirm window, then sends the request for the current mode; the jump to
        /// SpaceStationUITask happens in each request's completion callback, so it runs only after
        /// that request's completion callback fires.
        /// </summary>
        private void OnBuyItemConfirmWnd_ConfirmButtonClick()
        {
            PlayUIProcess(m_mainCtrl.m_npcShopBuyItemConfirmWndCtrl.GreatNpcShopBuyItemConfirmWindowUIProcess(false, false, true), true,
               (p, r) =>
               {
                   // If the mode is not one of these three, the window closes and nothing else
                   // happens.
                   switch (m_currMode)
                   {
                       case NpcShopMainUITaskMode_Buy:
                           ExecNetTaskProcessForNpcShopBuyItemReq(
                           () =>
                           {
                               Pause();
                               ZendaNex.Runtime.UI.UIManager.Instance.StartUITask(new ZendaNex.Runtime.UI.UIIntent("SpaceStationUITask"));
                           });
                           break;
                       case NpcShopMainUITaskMode_SellFromItemStore:
                           ExecNetTaskProcessForStoreItemBatchSaleReq(
                           () =>
                           {
                               Pause();
                               ZendaNex.Runtime.UI.UIManager.Instance.StartUITask(new ZendaNex.Runtime.UI.UIIntent("SpaceStationUITask"));
                           });
                           break;
                       case NpcShopMainUITaskMode_SellFromShipStore:
                           ExecNetTaskProcessForShipStoreItemSaleReq(
                           () =>
                           {
                               Pause();
                               ZendaNex.Runtime.UI.UIManager.Instance.StartUITask(new ZendaNex.Runtime.UI.UIIntent("SpaceStationUITask"));
                           });
                           break;
                   }
               });
        }

        /// <summary>
        /// Confirms a quantity from the buy/sell window and adds the item to the selected list with
        /// a tip.
        /// </summary>
        private void OnNpcShopBuyOrSellWnd_ConfirmButtonClick(NpcShopBuyOrSellWndUIController wndCtrl)
        {
            NpcShopItemUIInfo itemInfo;
            int itemCount;
            wndCtrl.GetCurrBuyOrSellItemInfo(out itemInfo, out itemCount);

            string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(itemInfo.m_itemType, itemInfo.m_itemConfigId);
            string itemName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);

            bool isBuyWithDoubleConfirm = false;
            switch (m_currMode)
            {
                case NpcShopMainUITaskMode_Buy:
                    // In buy mode the chosen count is in orders, so it becomes units: 3 picked
                    // with DefaultOrderCount 10 gives 30.
                    itemCount *= itemInfo.m_shopItemConfigData.DefaultOrderCount;
                    // When CheckShowBuyShipConfirmBox returns true the method returns early and
                    // the item is added only by its callback, which captures the multiplied count
                    // and marks the tip as double-confirmed.
                    if (CheckShowBuyShipConfirmBox(itemInfo.m_itemType, itemInfo.m_itemConfigId, () =>
                                                        {
                                                            AddPlayerSelectedItem(itemInfo, itemCount);
                                                            ShowAddItemTipWindow(itemName, itemCount, true);
                                                        }, null, out isBuyWithDoubleConfirm))
                    {
                        return;
                    }
                    break;

                default:
                    break;
            }

            // Reached in sell modes, where the count is not multiplied and the flag stays false,
            // or in buy mode when no confirm box was shown, where the flag comes from the out
            // parameter.
            AddPlayerSelectedItem(itemInfo, itemCount);
            ShowAddItemTipWindow(itemName, itemCount, isBuyWithDoubleConfirm);
        }

        /// <summary>
        /// Reacts to the add-money button according to the currency the current UI state uses: some
        /// currencies only show how-to-get tips, while the money types open the add-currency flow.
        /// </summary>
        private void OnAddMoneyClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            CurrencyType currencyType = GetCurrencyTypeForCurrUIState();
            switch (currencyType)
            {
                case CurrencyType.CurrencyType_PanGala:
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_PanGalaGetTips);
                    break;
                case CurrencyType.CurrencyType_GuildGala:
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildGalaGetTips);
                    break;
                case CurrencyType.CurrencyType_BindMoney:
                case CurrencyType.CurrencyType_TradeMoney:
                case CurrencyType.CurrencyType_RealMoney:
                    // The task pauses only when ToAddCurrency reports true in its callback; on
                    // false the shop stays active.
                    CommonUITaskHelper.ToAddCurrency(currencyType, CurrentIntent, (ret) =>
                    {
                        if (ret)
                        {
                            Pause();
                        }
                    });
                    break;

                case CurrencyType.CurrencyType_CreditCurrency_One:
                case CurrencyType.CurrencyType_CreditCurrency_ECD:
                case CurrencyType.CurrencyType_CreditCurrency_NEF:
                case CurrencyType.CurrencyType_CreditCurrency_RS:
                case CurrencyType.CurrencyType_CreditCurrency_OE:
                case CurrencyType.CurrencyType_CreditCurrency_USG:
                case CurrencyType.CurrencyType_CreditCurrency_CIV:
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_HornorGetTips);
                    break;

                // Any currency not listed above gets no tip or jump; an error naming the currency
                // type is logged.
                default:
                    Debug.LogError("货币类型没有对应提示或者跳转，请联系程序: " + currencyType);
                    break;
            }
        }

        /// <summary>
        /// Sends the auto-sale request; once it completes, the auto-sale list is emptied, its UI
        /// state is turned off and the pipeline restarts.
        /// </summary>
        private void OnAutoSaleComfimClick()
        {
            ExecNetTaskProcessForItemAutoSaleReq(() =>
            {
                m_currShopAutomaticItemList.Clear();
                m_mainCtrl.SetAutomaticItemUIState(false);
                // The mask is set before StartUpdatePipeLine so the restarted pipeline runs with
                // it.
                SetPipeLineMaskForAutoSellEnd();
                StartUpdatePipeLine();
            });
        }

        /// <summary>
        /// Opens the item info popup for an auto-sale entry; unlike the shop list, it skips the
        /// input check and the same-item close toggle, and the parity of the list index picks the
        /// anchor.
        /// </summary>
        private void OnAutoSaleItemClick(int index)
        {
            NpcShopItemUIInfo itemInfo = m_currShopAutomaticItemList[index];
            FakeLBStoreItem item = new FakeLBStoreItem(itemInfo.m_itemType, itemInfo.m_itemConfigId,
                                            itemInfo.m_itemIsBind, false, itemInfo.m_itemNum);
            string buttonType = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(item))
            {
                buttonType = "NoButton";
            }

            if (index % 2 == 0)
            {
                UnityEngine.Vector3 position = m_mainCtrl.GetItemSimpleInfoDummyPosition(true);
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, m_currIntent, true, position, buttonType, ItemSimpleInfoUITask.PositionType.UseInput);
            }
            else
            {
                UnityEngine.Vector3 position = m_mainCtrl.GetItemSimpleInfoDummyPosition(false);
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, m_currIntent, true, position, buttonType, ItemSimpleInfoUITask.PositionType.UseInput);
            }

            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnNpcShipItemList_OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// Exposes the layer description array kept by this task to the UI task base.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// Exposes the UI controller description array kept by this task to the UI task base.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Applies a shop category and type passed in the intent, then writes Invalid back into the
        /// intent so each value is applied only once.
        /// </summary>
        private void SetSelectShopTypeFromIntent()
        {
            // If the current intent is not a UIIntentCustom, no selection is changed.
            ZendaNex.Runtime.UI.UIIntentCustom intent = CurrentIntent as ZendaNex.Runtime.UI.UIIntentCustom;
            if (intent != null)
            {
                // 大类型
                NpcShopItemCategory shopCatagary = intent.GetStructParam<NpcShopItemCategory>(ParamKeyNpcShopCatagary);
                // Invalid and Max are treated as "not set", so only real categories select a tab.
                if (shopCatagary != NpcShopItemCategory.NpcShopItemCategory_Invalid &&
                    shopCatagary != NpcShopItemCategory.NpcShopItemCategory_Max)
                {
                    SetCurrModeSelectCategory(shopCatagary);

                    intent.SetParam(ParamKeyNpcShopCatagary, NpcShopItemCategory.NpcShopItemCategory_Invalid);
                }

                // 小类型
                NpcShopItemType shopType = intent.GetStructParam<NpcShopItemType>(ParamKeyNpcShopType);
                // The type goes through the same checks as the category and is applied after it,
                // passed on as an int.
                if (shopType != NpcShopItemType.NpcShopItemType_Invalid &&
                    shopType != NpcShopItemType.NpcShopItemType_Max)
                {
                    SetCurrModeSelectType((int)shopType);
                    intent.SetParam(ParamKeyNpcShopType, NpcShopItemType.NpcShopItemType_Invalid);
                }
            }
        }

        /// <summary>
        /// An item priced in bind money always counts as bound; otherwise the helper looks up the
        /// bind flag for its type and config id.
        /// </summary>
        private bool GetNpcShopItemBindInfo(ConfigData.ConfigDataNpcShopItemInfo itemInfo)
        {
            if (itemInfo.CurrencyType == ConfigData.CurrencyType.CurrencyType_BindMoney)
            {
                return true;
            }
            return ClientStoreItemBaseHelper.GetStoreItemBindInfo(itemInfo.Type, itemInfo.ConfigID);
        }

        /// <summary>
        /// Narrows m_currShopItemList to the selected rank filters, first making sure at least one
        /// available rank is selected.
        /// </summary>
        private void NpcShopItemListFilter()
        {
            // The toggle array is sized once, to the number of NpcShopItemFilter values, and
            // reused on later calls.
            if (m_allfilterToggleStateList == null)
            {
                m_allfilterToggleStateList = new bool[System.Enum.GetValues(typeof(NpcShopItemFilter)).GetLength(0)];
            }
            m_canSelectFilterList.Clear();

            for (int i = 0; i < m_allfilterToggleStateList.Length; i++)
            {
                m_allfilterToggleStateList[i] = false;
            }

            // Marks which ranks occur in the list: T1, T2 and T3 set toggle slots 0, 1 and 2 and
            // join m_canSelectFilterList once each, in order of first appearance; items with no
            // rank mark nothing.
            foreach (NpcShopItemUIInfo itemInfo in m_currShopItemList)
            {
                switch (GetNpcShopItemFilterType(itemInfo))
                {
                    case NpcShopItemFilter.RankFilter_T1:
                        m_allfilterToggleStateList[0] = true;
                        if (!m_canSelectFilterList.Exists(e => e == NpcShopItemFilter.RankFilter_T1))
                        {
                            m_canSelectFilterList.Add(NpcShopItemFilter.RankFilter_T1);
                        }
                        break;
                    case NpcShopItemFilter.RankFilter_T2:
                        m_allfilterToggleStateList[1] = true;
                        if (!m_canSelectFilterList.Exists(e => e == NpcShopItemFilter.RankFilter_T2))
                        {
                            m_canSelectFilterList.Add(NpcShopItemFilter.RankFilter_T2);
                        }
                        break;
                    case NpcShopItemFilter.RankFilter_T3:
                        m_allfilterToggleStateList[2] = true;
                        if (!m_canSelectFilterList.Exists(e => e == NpcShopItemFilter.RankFilter_T3))
                        {
                            m_canSelectFilterList.Add(NpcShopItemFilter.RankFilter_T3);
                        }
                        break;
                }
            }

            // Counts how many available ranks are already in m_filterList; if none are, the first
            // available rank is added and shown as selected. Example: items ranked T2, T3, T2 with
            // m_filterList holding only T1 gives available {T2, T3}, no match, so T2 is added.
            if (m_canSelectFilterList.Count != 0)
            {
                bool isNeedResetFilter = false;
                m_selectFilterCount = 0;
                foreach (NpcShopItemFilter canSelect in m_canSelectFilterList)
                {
                    foreach (NpcShopItemFilter selected in m_filterList)
                    {
                        if (selected == canSelect)
                        {
                            m_selectFilterCount++;
                            isNeedResetFilter = true;
                            break;
                        }
                    }
                }

                if (!isNeedResetFilter)
                {
                    m_filterList.Add(m_canSelectFilterList[0]);
                    m_selectFilterCount = 1;
                    m_mainCtrl.SetFilterSelectState(m_canSelectFilterList[0], true);
                }
            }

            // 过滤掉不在 m_filterList 中的物品
            List<NpcShopItemUIInfo> filterList = new List<NpcShopItemUIInfo>();
            foreach (NpcShopItemUIInfo itemInfo in m_currShopItemList)
            {
                NpcShopItemFilter filter = GetNpcShopItemFilterType(itemInfo);
                if (m_filterList.Exists(e => e == filter))
                {
                    filterList.Add(itemInfo);
                }
            }
            // The field now points to a new list; the old list object is not changed.
            m_currShopItemList = filterList;
        }

        /// <summary>
        /// Maps an item's config rank to a filter value; every rank other than T1, T2 and T3 maps
        /// to RankFilter_None.
        /// </summary>
        private NpcShopItemFilter GetNpcShopItemFilterType(NpcShopItemUIInfo itemInfo)
        {
            object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_itemType, itemInfo.m_itemConfigId);
            ConfigData.RankType rankLevel = ClientStoreItemBaseHelper.GetItemRankLevel(itemConfigData);
            switch (rankLevel)
            {
                case ConfigData.RankType.RankType_T1:
                    return NpcShopItemFilter.RankFilter_T1;
                case ConfigData.RankType.RankType_T2:
                    return NpcShopItemFilter.RankFilter_T2;
                case ConfigData.RankType.RankType_T3:
                    return NpcShopItemFilter.RankFilter_T3;

                default:
                    return NpcShopItemFilter.RankFilter_None;
            }
        }

        /// <summary>
        /// Comparator for sorting the shop list, chosen by m_sortState. The Down states negate the
        /// Up result, which also reverses the ID tie-break; any other state returns 0 and so treats
        /// all items as equal.
        /// </summary>
        private int NpcShopItemListSortCompare(NpcShopItemUIInfo itemA, NpcShopItemUIInfo itemB)
        {
            switch (m_sortState)
            {
                case NpcShopSortType.DefaultIdUp:
                    return NpcShopItemSortById(itemA, itemB);
                case NpcShopSortType.SubRankTypeUp:
                    return NpcShopItemSortBySubRanktype(itemA, itemB);
                case NpcShopSortType.SubRankTypeDown:
                    return -NpcShopItemSortBySubRanktype(itemA, itemB);
                case NpcShopSortType.PickSizeUp:
                    return NpcShopItemSortByPickSize(itemA, itemB);
                case NpcShopSortType.PickSizeDown:
                    return -NpcShopItemSortByPickSize(itemA, itemB);
                case NpcShopSortType.PriceUp:
                    return NpcShopItemSortByPrice(itemA, itemB);
                case NpcShopSortType.PriceDown:
                    return -NpcShopItemSortByPrice(itemA, itemB);
            }

            return 0;
        }
        
        /// <summary>
        /// Orders by shop config ID, e.g. IDs 5 and 9 give -1. When either side has no shop config
        /// data the pair is treated as equal.
        /// </summary>
        private int NpcShopItemSortById(NpcShopItemUIInfo itemA, NpcShopItemUIInfo itemB)
        {
            if (itemA.m_shopItemConfigData == null || itemB.m_shopItemConfigData == null)
            {
                return 0;
            }

            return itemA.m_shopItemConfigData.ID < itemB.m_shopItemConfigData.ID ? -1 : itemA.m_shopItemConfigData.ID == itemB.m_shopItemConfigData.ID ? 0 : 1;
        }

        /// <summary>
        /// Orders by sub rank, taken from each item's config data, and falls back to ID order when
        /// the sub ranks match.
        /// </summary>
        private int NpcShopItemSortBySubRanktype(NpcShopItemUIInfo itemA, NpcShopItemUIInfo itemB)
        {
            object itemConfigDataA = ClientStoreItemBaseHelper.GetItemConfigData(itemA.m_itemType, itemA.m_itemConfigId);
            ConfigData.SubRankType subRankTypeA = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfigDataA);

            object itemConfigDataB = ClientStoreItemBaseHelper.GetItemConfigData(itemB.m_itemType, itemB.m_itemConfigId);
            ConfigData.SubRankType subRankTypeB = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfigDataB);

            if (subRankTypeA != subRankTypeB)
            {
                return subRankTypeA < subRankTypeB ? -1 : 1;
            }

            return NpcShopItemSortById(itemA, itemB);
        }

        /// <summary>
        /// Orders by size type, looked up from each item's type and config data, with ID order as
        /// the tie-break.
        /// </summary>
        private int NpcShopItemSortByPickSize(NpcShopItemUIInfo itemA, NpcShopItemUIInfo itemB)
        {
            object itemConfigDataA = ClientStoreItemBaseHelper.GetItemConfigData(itemA.m_itemType, itemA.m_itemConfigId);
            object itemConfigDataB = ClientStoreItemBaseHelper.GetItemConfigData(itemB.m_itemType, itemB.m_itemConfigId);

            ConfigData.ShipSizeType sizeA = ClientStoreItemBaseHelper.GetItemSizeType(itemA.m_itemType, itemConfigDataA);
            ConfigData.ShipSizeType sizeB = ClientStoreItemBaseHelper.GetItemSizeType(itemB.m_itemType, itemConfigDataB);

            if (sizeA != sizeB)
            {
                return sizeA < sizeB ? -1 : 1;
            }

            return NpcShopItemSortById(itemA, itemB);
        }

        /// <summary>
        /// In buy mode the price comes from the shop item config; in both sell modes it is the
        /// item's own m_price. Equal prices, or any other mode, fall through to ID order.
        /// </summary>
        private int NpcShopItemSortByPrice(NpcShopItemUIInfo itemA, NpcShopItemUIInfo itemB)
        {
            int aPrice;
            int bPrice;

            switch (m_currMode)
            {
                case NpcShopMainUITaskMode_Buy:
                    aPrice = itemA.m_shopItemConfigData.Price;
                    bPrice = itemB.m_shopItemConfigData.Price;
                    if (aPrice != bPrice)
                    {
                        return aPrice < bPrice ? -1 : 1;
                    }
                    break;

                case NpcShopMainUITaskMode_SellFromShipStore:
                case NpcShopMainUITaskMode_SellFromItemStore:
                    if (itemA.m_price != itemB.m_price)
                    {
                        return itemA.m_price < itemB.m_price ? -1 : 1;
                    }
                    break;
            }
            return NpcShopItemSortById(itemA, itemB);
        }

        /// <summary>
        /// Maps the item to its NPC shop item type and returns that type's default sale count from
        /// config.
        /// </summary>
        private int GetDefaultSellCount(NpcShopItemUIInfo itemInfo)
        {
            int type = ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(itemInfo.m_itemType, itemInfo.m_itemConfigId);
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemSaleCountInfo(type).DefaultSaleCount;
        }
    }
}
