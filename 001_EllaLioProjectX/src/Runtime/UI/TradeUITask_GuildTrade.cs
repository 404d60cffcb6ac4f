/*
 * Implements guild mode of the trade screen. The left tree lists guild mineral items, and the
 * purchaser tab lists other guilds' purchase orders for the selected item, each paired with the
 * player's guild's nearest trade port. Preparing the mode sends three server requests at once and
 * succeeds only if all three succeed. Each later cache pass regroups the ports by starfield,
 * filters the orders and computes nearest ports. The view pass then draws the tree, dropdown and
 * order list, or opens the separate port info task. Tab, item and dropdown clicks usually send a
 * request, then restart the pipeline with update bits.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;


namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed partial class TradeUITask : UITaskBase , CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// The flags are reset first so that answers from an earlier prepare cannot complete this
        /// one. The three callbacks may arrive in any order; onPrepareEnd is called once the last
        /// of them has answered.
        /// </summary>
        private void PrepareForStartOrResume_GuildTrade(UIIntent intent, Action<bool> onPrepareEnd)
        {
            m_isTradeItemStoreSuccessPrepareEnd = null;
            m_isGuildOccupyPrepareEnd = null;
            m_isGuildCurrencyPrepareEnd = null;

            SendGuildTradeStoreItemInfoReq(result => {
                m_isTradeItemStoreSuccessPrepareEnd = result;
                OnPrepareStepEnd(onPrepareEnd);
            });
            SendGuildOccupyiedInfoReq(result => {
                m_isGuildOccupyPrepareEnd = result;
                OnPrepareStepEnd(onPrepareEnd);
            });
            SendGuildCurrencyInfoReq(result => {
                m_isGuildCurrencyPrepareEnd = result;
                OnPrepareStepEnd(onPrepareEnd);
            });

        }

        /// <summary>
        /// Saves the guild selection and detaches the handlers from the port info task before
        /// dropping the reference and any pending order.
        /// </summary>
        private void OnStop_GuildTrade()
        {
            RecordInnerData_GuildTrade();

            if(m_guildTradePortInfoUITask != null)
            {
                m_guildTradePortInfoUITask.EventOnAddGuildTradeMoneyBtnClick -= OnAddTradeMoneyBtnClick;
                m_guildTradePortInfoUITask.EventOnGuildTradePortNotFound -= OnGuildTradePortNotFound;
            }
            m_guildTradePortInfoUITask = null;
            m_editOrderInfo = null;
        }

        /// <summary>
        /// The cache step runs when any of these list, tree, dropdown, port info, mode or
        /// item-state bits is set, or while the guild init flag is false.
        /// </summary>
        private bool IsNeedUpdateDataCache_GuildTrade()
        {
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateTradeList) ||
                IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.OpenGuildPortInfo) ||
                IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateAllDropDownItem) ||
                IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateMenuTree) ||
                IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.IsUITaskModeChanged) ||
                IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateItemState))
            {
                return true;
            }
            if (!m_isGuildTradeInited)
            {
                return true;
            }
            return false;
        }
        private void UpdateDataCache_GuildTrade()
        {

            // A mode-change pass loads the mineral configs and menu data, then restores the
            // recorded selection, which also builds the dropdown. Otherwise the dropdown is
            // rebuilt only on the purchaser tab and only when asked.
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.IsUITaskModeChanged))
            {
                InitGuildTradeItemInfoConfigList();
                InitGuildTradeMenuTreeDate();
                TryRecoverContextFromRecord_Guild();
            }
            else if (m_curGuildTradeTabType == TradeUITaskTabType.PurchaserInfo && IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateAllDropDownItem))
            {
                BuildGuildTradeDropDownMenuList(m_curGuildTradeTabType);
            }
            // On the purchaser tab the order list and both port tables are rebuilt on every cache
            // pass from the guild logic block's current data. Ports are grouped first because the
            // nearest-port lookup reads that grouping.
            if (m_curGuildTradeTabType == TradeUITaskTabType.PurchaserInfo)
            {
                m_guildTradePurchaseInfoList.Clear();
                m_tradePortExtraInfosInSameStarField.Clear();
                m_nearestTradePortDic.Clear();
                var purchaseList = m_lbGuildTradeClient.GetGuildTradePurchaseInfoListByItem(m_curGuildTradeItemId, StoreItemType.StoreItemType_Normal);
                var tradePortList = m_lbGuildTradeClient.GetGuildTradePortExtraInfoList();
                foreach (var tradePort in tradePortList)
                {
                    var solarId = tradePort.m_solarSystemId;
                    var starFieldId = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarId).Id;
                    if (!m_tradePortExtraInfosInSameStarField.ContainsKey(starFieldId))
                    {
                        m_tradePortExtraInfosInSameStarField.Add(starFieldId, new List<GuildTradePortExtraInfo>() { tradePort });
                    }
                    else
                    {
                        m_tradePortExtraInfosInSameStarField[starFieldId].Add(tradePort);
                    }
                }
                foreach (var purchaseInfo in purchaseList)
                {
                    // Orders with zero count are dropped, and each distinct order system gets one
                    // nearest-port entry. Example: orders at A (count 5), A (count 0) and B (count
                    // 3) keep two orders and look up A once and B once.
                    if (purchaseInfo.m_count != 0)
                    {
                        m_guildTradePurchaseInfoList.Add(purchaseInfo);
                        if (!m_nearestTradePortDic.ContainsKey(purchaseInfo.m_solarSystemId))
                        {
                            m_nearestTradePortDic.Add(purchaseInfo.m_solarSystemId, GetNearestTradePortInfo(purchaseInfo.m_solarSystemId));
                        }
                    }
                }
                // Sorting runs only when the list or the sort option changed.
                if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateSingleDropdownItem) ||
                    IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateTradeList))
                {
                    SortGuildTradeListItem();
                }
                if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateItemState))
                {
                    UpdateTradeItemState_GuildTrade();
                }
            }
        }
        /// <summary>
        /// Resources are loaded only when the order list is being redrawn.
        /// </summary>
        private bool IsNeedLoadDynamicRes_GuildTrade()
        {
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateTradeList))
            {
                return true;
            }
            return false;
        }
        private List<string> CollectAllDynamicResForLoad_GuildTrade()
        {
            var result = new List<string>();

            // With no item selected nothing is loaded. Otherwise the item icon and every listed
            // order's guild logo resources are collected, so the rows can draw from the resource
            // cache.
            if (m_curGuildTradeItemId != -1)
            {
                //Get Item Icon
                var iconConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(m_curGuildTradeItemId);
                var itemIconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", iconConfig.IconResPath);
                if (!string.IsNullOrEmpty(itemIconResPath))
                { 
                    result.Add(itemIconResPath);
                }
                foreach (var purchaseInfo in m_guildTradePurchaseInfoList)
                {
                    GuildUIHelper.CollectLogoResForLoad(purchaseInfo.m_guildInfo.m_logoInfo, result);
                }
            }

            return result;
        }

        private void UpdateView_GuildTrade()
        {
            // The help button and the tab toggle are synced on every guild view pass.
            SetGuildSystemDescriptionButtonState();
            m_tradeUIController.SetTab(m_curGuildTradeTabType);
            // The tree's initial selection is the leaf for the current item id in the single guild
            // group.
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateMenuTree))
            {
                m_tradeMenuTree.UpdateMenuTree(m_guildTradeItemTypeMenuItemDataList, m_guildTradeItemMenuItemDataDic,m_dynamicResCacheDict);
                m_tradeMenuTree.SetInitState(GetItemDataFromID_GuildTrade(m_curGuildTradeItemId));
            }

            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateItemState))
            {
                m_tradeMenuTree.UpdateMenuTreeItemState(GetItemDataFromID_GuildTrade(m_curGuildTradeItemId));
            }
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.HideDropdownBtn))
            {
                m_tradeUIController.ClearAndHideDropdownMenu();
            }
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.ExpandDropdown))
            {
                m_tradeUIController.UpdateDropdownMenu(m_dropDownInfoDict, m_curGuildTradeDropdownIndex, m_isDropdownExpand);
            }

            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateSingleDropdownItem))
            {
                // Needs the current index to be a key of the dropdown dictionary, which holds keys
                // 0 to 2 once it has been built.
                m_tradeUIController.UpdateSingleDropdownItem(m_dropDownInfoDict[m_curGuildTradeDropdownIndex]);
            }

            // Rows are drawn only on the purchaser tab with an item that has config.
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateTradeList))
            {
                m_tradeUIController.SetTradePanelState(true);
                if (m_curGuildTradeTabType == TradeUITaskTabType.PurchaserInfo && m_curGuildTradeItemId != -1)
                {
                    var configItem = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(m_curGuildTradeItemId);
                    if (configItem != null)
                    {
                        m_tradeUIController.UpdateGuildTradeListForPurchase(configItem, m_guildTradePurchaseInfoList, m_nearestTradePortDic,m_dynamicResCacheDict);
                    }
                }
            }
            // Opening the port info task hides the trade panel, and closing it shows the panel
            // again.
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.OpenGuildPortInfo))
            {
                m_tradeUIController.ClearEmptyGroup();
                m_tradeUIController.SetTradePanelState(false);
                OpenGuildTradePortInfoUITask();
            }
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.CloseGuildPortInfo))
            {
                m_tradeUIController.SetTradePanelState(true);
                CloseGuildTradePortInfoUITask();
            }
        }


        /// <summary>
        /// Only refresh intents change state here. A recorded tab is used once and then cleared;
        /// without one, guild mode opens on the port info tab. That tab hides the dropdown and
        /// opens the port task, while any other tab requests a full rebuild of tree, rows, item
        /// states and dropdown.
        /// </summary>
        private void InitDataFromIntent_GuildTrade(UIIntent intent)
        {
            UIIntentCustom customIntent = intent as UIIntentCustom;
            if (customIntent.GetStructParam<bool>(ParamKey_Refresh))
            {
                var lbClientCustomData = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBClientCustomData();
                if(lbClientCustomData.TryGetTradeData(CurSelectTab_G,out var _tab))
                {
                    m_curGuildTradeTabType = (TradeUITaskTabType)_tab;
                    lbClientCustomData.ClearTradeData(CurSelectTab_G);
                }
                else
                {
                    m_curGuildTradeTabType = TradeUITaskTabType.GuildTradePortInfo;
                }

                if (m_curGuildTradeTabType == TradeUITaskTabType.GuildTradePortInfo)
                {
                    EnablePipelineStateMask(TradeUITaskUpdateMask.HideDropdownBtn);
                    EnablePipelineStateMask(TradeUITaskUpdateMask.OpenGuildPortInfo);
                }
                else
                {
                    EnablePipelineStateMask(TradeUITaskUpdateMask.ExpandDropdown);
                    EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateMenuTree);
                    EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                    EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateItemState);
                    EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateAllDropDownItem);
                }
                EnablePipelineStateMask(TradeUITaskUpdateMask.IsUITaskModeChanged);
            }
        }

        private void TryRecoverEditOrderData()
        {
            if (m_curGuildTradeTabType == TradeUITaskTabType.GuildTradePortInfo && m_editOrderInfo != null)
            {

            }
        }
        /// <summary>
        /// Checks run in this order: the player has a guild, holds the trade manager permission,
        /// and the guild has trade ports; the order is not from the player's own guild; and at
        /// least one port has m_outGoingTransportInstanceId equal to 0. Each failed check shows a
        /// tip and stops.
        /// </summary>
        private void OnTransportButtonClick(GuildTradePurchaseInfo guildTradePurchaseInfo)
        {
            Debug.Log("TradeUITask_GuildTrade:OnTransportButtonClick");

            if (m_lbGuildTradeClient.GetSelfGuild()==null)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1805);
                return;
            }

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            bool res = playerContext.GetLBGuild().
                CheckGuildPermission(GuildPermission.GuildPermission_GuildTradeManager);
            if (!res)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1807);
                return;
            }

            var tradePortList = m_lbGuildTradeClient.GetGuildTradePortExtraInfoList();
            if (tradePortList == null || tradePortList.Count == 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-2903);
                return;
            }
            if (m_lbGuildTradeClient.GetSelfGuild().GuildId == guildTradePurchaseInfo.m_guildInfo.m_guild)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-2909);
                return;
            }

            var hasTransportRoute = tradePortList.IsAny(info => 
            {
                return info.m_outGoingTransportInstanceId == 0;
            });

            if (!hasTransportRoute)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildTradeTransportNoValid);
                return;
            }
            Pause();
            // The ports in the order's starfield are sorted by jump count to the order's system,
            // nearest first, and handed to the order edit task with the order. The sort works on
            // the cached list itself, so the grouping keeps this order.
            var starFieldID = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(guildTradePurchaseInfo.m_solarSystemId).Id;
            var sameStarTradePortInfo = m_tradePortExtraInfosInSameStarField[starFieldID];
            sameStarTradePortInfo.InsertionSort(
                    (item1, item2) => TradeUIHelper.GetJumpNum(item1.m_solarSystemId, guildTradePurchaseInfo.m_solarSystemId) -
                    TradeUIHelper.GetJumpNum(item2.m_solarSystemId, guildTradePurchaseInfo.m_solarSystemId));
            GuildTradeOrderEditUITask.StartGuildTradeOrderEditUITaskForCreateTransportOrder(m_currIntent,
                guildTradePurchaseInfo,
                sameStarTradePortInfo,
                null);
        }

        /// <summary>
        /// Only the purchaser tab reacts. The selection moves only after the order list request
        /// returns OK. Result code -2916 and an empty port list both show the same message box,
        /// whose confirm closes the trade screen.
        /// </summary>
        private void OnTradeItemClick_GuildTrade(int tradeItemId)
        {
            Debug.Log("TradeUITask_GuildTrade:OnTradeItemClick_GuildTrade");

            if (m_curGuildTradeTabType == TradeUITaskTabType.PurchaserInfo)
            {
                if (IsNeedSendGuildTradePurchaseOrderListInfoReq(tradeItemId))
                {
                    SendGuildTradePurchaseOrderListInfoReq(tradeItemId, (res, errCode) => {
                        if (res)
                        {
                            if(errCode == -2916)
                            {
                                MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_GuildTradeNoGuildTradePortOffline), false, () => {
                                    OnCloseButtonClick(null);
                                });
                                return;
                            }
                            else if (errCode != (int)ErrorCodes.OK)
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(errCode);
                                return;
                            }
                            m_curGuildTradeItemId = tradeItemId;
                            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                            StartUpdatePipeLine();
                        }
                    });
                }
                else
                {
                    var tradePortList = m_lbGuildTradeClient.GetGuildTradePortExtraInfoList();
                    if (tradePortList == null || tradePortList.Count == 0)
                    {
                        MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_GuildTradeNoGuildTradePortOffline), false, () => {
                            OnCloseButtonClick(null);
                        });
                        return;
                    }
                    m_curGuildTradeItemId = tradeItemId;
                    EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                    StartUpdatePipeLine();
                }
            }
        }

        private void OnTabChanged_GuildTrade(TradeUITaskTabType tabType)
        {
            // The seller tab is not used in guild mode, and clicking the current tab does nothing.
            if (tabType == TradeUITaskTabType.SellerInfo)
            {
                Debug.LogError("TradeUITask_GuildTrade:OnTabChanged_GuildTrade tabType can't be TradeUITaskTabType.SellerInfo");
                return;
            }
            if (m_curGuildTradeTabType == tabType)
            {
                return;
            }
            // Without a guild the toggle is set back to the stored tab and an error tip is shown.
            var selfGuild = m_lbGuildTradeClient.GetSelfGuild();
            if (selfGuild == null)
            {
                m_tradeUIController.SetTab(m_curGuildTradeTabType);
                TipWindowUITask.ShowTipWindowWithErrorCode(-1805);
                return;
            }
            m_curGuildTradeTabType = tabType;
            if (m_curGuildTradeTabType == TradeUITaskTabType.PurchaserInfo)
            {
                // Falls back to the first mineral item when no item has been selected yet.
                if(m_curGuildTradeItemId == -1)
                {
                    m_curGuildTradeItemId = GetTheFirstGuildTradeItemId();
                }
                SendGuildTradePurchaseOrderListInfoReq(m_curGuildTradeItemId, (result, errCode) => {
                    if (result)
                    {
                        if(errCode == -2916)
                        {
                            MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_GuildTradeNoGuildTradePortOffline), false, () => {
                                OnCloseButtonClick(null);
                            });
                            return; 
                        }
                        else if(errCode != (int)ErrorCodes.OK)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(errCode);
                            return;
                        }
                        // A successful switch to the purchaser tab closes the port info task and
                        // rebuilds dropdown, rows, tree and item states in one pass.
                        EnablePipelineStateMask(TradeUITaskUpdateMask.CloseGuildPortInfo);
                        EnablePipelineStateMask(TradeUITaskUpdateMask.ExpandDropdown);
                        EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                        EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateAllDropDownItem);
                        EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateMenuTree);
                        EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateItemState);
                        StartUpdatePipeLine();
                    }
                });
            }
            else if (m_curGuildTradeTabType == TradeUITaskTabType.GuildTradePortInfo)
            {
                // The port info tab needs no request: it opens the port task and hides the
                // dropdown.
                EnablePipelineStateMask(TradeUITaskUpdateMask.OpenGuildPortInfo);

                EnablePipelineStateMask(TradeUITaskUpdateMask.HideDropdownBtn);
                StartUpdatePipeLine();
            }
            else
            {
                Debug.LogError("TradeUITask_GuildTrade.OnTabChanged_GuildTrade Can't Set This Tab");
                return;
            }
        }

        /// <summary>
        /// Clicking the active option flips its direction; another option becomes active with the
        /// direction it already stores. Example: Price (key 1, descending) clicked again turns
        /// ascending, and clicking Distance (key 0) then sorts with its own IsUp, which defaults to
        /// true.
        /// </summary>
        private void OnDropdownChanged_GuildTrade(int index)
        {
            Debug.Log(string.Format("TradeUITask_GuildTrade OnDropdownChanged: {0}", index));
            if (m_curGuildTradeDropdownIndex == index)
            {
                m_dropDownInfoDict[index].IsUp = !m_dropDownInfoDict[index].IsUp;
            }
            else
            {
                m_curGuildTradeDropdownIndex = index;
            }
            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateSingleDropdownItem);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// A network error reports false without a tip; a server error shows the error tip and
        /// reports false.
        /// </summary>
        private void SendGuildCurrencyInfoReq(Action<bool> onEnd)
        {
            var task = new GuildCurrencyInfoReqNetTask(true);
            task.EventOnStop += (Task task1) =>
            {
                var task2 = task1 as GuildCurrencyInfoReqNetTask;
                if (task2.IsNetworkError)
                {
                    onEnd?.Invoke(false);
                    return;
                }
                if (task2.m_result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task2.m_result);
                    onEnd?.Invoke(false);
                    return;
                }

                onEnd?.Invoke(true);
            };
            task.Start();
        }

        /// <summary>
        /// Same reporting as the currency request: false on network error, otherwise whether the
        /// result is OK, with a tip for any non-OK result.
        /// </summary>
        private void SendGuildOccupyiedInfoReq(Action<bool> onEnd)
        {
            var task = new GuildOccupiedSolarSystemInfoReqNetTask();
            task.EventOnStop += (Task task1) =>
            {
                var task2 = task1 as GuildOccupiedSolarSystemInfoReqNetTask;
                if (task2.IsNetworkError)
                {
                    onEnd?.Invoke(false);
                    return;
                }
                if (task2.m_result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task2.m_result);
                }
                onEnd?.Invoke(task2.m_result == (int)ErrorCodes.OK);
            };
            task.Start();
        }

        /// <summary>
        /// Looks up the leaf in the single guild group; its key must match the one used in
        /// InitGuildTradeMenuTreeDate.
        /// </summary>
        private TradeItemMenuItemData GetItemDataFromID_GuildTrade(int id)
        {
            var tradeItemType = 32;
            var item = m_guildTradeItemMenuItemDataDic[tradeItemType].FindOne(itemData => itemData.m_itemId == id);
            return item;
        }

        /// <summary>
        /// Refreshes the own amount and tab on every guild leaf, so the tree can show stock for the
        /// purchaser tab.
        /// </summary>
        private void UpdateTradeItemState_GuildTrade()
        {
            if (m_curGuildTradeTabType == TradeUITaskTabType.PurchaserInfo)
            {
                var tradeItemType = 32;
                foreach (var pair in m_guildTradeItemMenuItemDataDic)
                {
                    if (tradeItemType == pair.Key)
                    {
                        foreach (var item in pair.Value)
                        {
                            item.m_ownAmount = TradeUIHelper.GetGuildTradeItemOwnNum(StoreItemType.StoreItemType_Normal, item.m_itemId);
                            item.m_curTab = m_curGuildTradeTabType;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is sorted while no option is active; otherwise the order list is sorted in place
        /// with the active option's comparer.
        /// </summary>
        private void SortGuildTradeListItem()
        {
            if (m_curGuildTradeDropdownIndex == -1)
            {
                return;
            }
            var filterInfo = m_dropDownInfoDict[m_curGuildTradeDropdownIndex];
            if (m_curGuildTradeTabType == TradeUITaskTabType.PurchaserInfo)
            {
                var funcSort = GetGuildTradePurchaseInfoBasicSorter(filterInfo.SortType, filterInfo.IsUp);
                m_guildTradePurchaseInfoList.InsertionSort(funcSort);
            }
        }

        /// <summary>
        /// Returns a comparer where a negative result puts item1 first. Example for Price with isUp
        /// true and prices 120 and 80: 120 - 80 = 40 &gt; 0, so 80 comes first. Distance compares
        /// the nearest-port jump counts recorded for each order's system. Unknown sort types get
        /// null.
        /// </summary>
        public Func<GuildTradePurchaseInfo, GuildTradePurchaseInfo, int> GetGuildTradePurchaseInfoBasicSorter(TradeItemSortType sortType, bool isUp)
        {
            switch (sortType)
            {
                case TradeItemSortType.Price:
                    return (item1, item2) => isUp ? (int)(item1.m_price - item2.m_price) : (int)(item2.m_price - item1.m_price);
                case TradeItemSortType.Distance:
                    return (item1, item2) => {
                        var jumpNum1 = m_nearestTradePortDic[item1.m_solarSystemId].JumpNum;
                        var jumpNum2 = m_nearestTradePortDic[item2.m_solarSystemId].JumpNum;
                        return isUp ? jumpNum1 - jumpNum2 : jumpNum2 - jumpNum1;
                    };
                case TradeItemSortType.Num:
                    return (item1, item2) => isUp ? item1.m_count - item2.m_count : item2.m_count - item1.m_count;
            }
            return null;
        }

        private void BuildGuildTradeDropDownMenuList(TradeUITaskTabType curType)
        {
            // Clearing first means that every rebuild resets the three options to their default
            // directions: key 0 Distance ascending, key 1 Price descending, key 2 Number
            // descending.
            m_dropDownInfoDict.Clear();
            TradeFilterInfo guildTradeFilter_Distance = new TradeFilterInfo();
            guildTradeFilter_Distance.Index = 0;
            guildTradeFilter_Distance.SortType = TradeItemSortType.Distance;
            guildTradeFilter_Distance.IsUp = true;
            guildTradeFilter_Distance.ShowText = StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_Distance);
            m_dropDownInfoDict.Add(guildTradeFilter_Distance.Index, guildTradeFilter_Distance);

            TradeFilterInfo guildTradeFilter_Price = new TradeFilterInfo();
            guildTradeFilter_Price.Index = 1;
            guildTradeFilter_Price.SortType = TradeItemSortType.Price;
            guildTradeFilter_Price.IsUp = false;
            guildTradeFilter_Price.ShowText = StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_Price);
            m_dropDownInfoDict.Add(guildTradeFilter_Price.Index, guildTradeFilter_Price);

            TradeFilterInfo guildTradeFilter_Num = new TradeFilterInfo();
            guildTradeFilter_Num.Index = 2;
            guildTradeFilter_Num.SortType = TradeItemSortType.Num;
            guildTradeFilter_Num.IsUp = false;
            guildTradeFilter_Num.ShowText = StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_Number);
            m_dropDownInfoDict.Add(guildTradeFilter_Num.Index, guildTradeFilter_Num);
        }

        /// <summary>
        /// Passes the pending order and clears it at once. When the task starts successfully, it is
        /// found by name and its events are bound again.
        /// </summary>
        private void OpenGuildTradePortInfoUITask()
        {
            GuildTradePortInfoUITask.StartGuildTradePortInfoUITask(m_editOrderInfo,res => {
                if (res)
                {
                    m_guildTradePortInfoUITask = UIManager.Instance.FindUITaskWithName("GuildTradePortInfoUITask", true) as GuildTradePortInfoUITask;
                    RegisterTradePortEvents();
                }
            });
            m_editOrderInfo = null;
        }

        private void CloseGuildTradePortInfoUITask()
        {
            if (m_guildTradePortInfoUITask != null)
            {
                m_guildTradePortInfoUITask.CloseGuildTradePortInfoPanel();
            }
        }

        private void RegisterTradePortEvents()
        {
            // All existing handlers are removed first, so reopening the task does not stack
            // duplicate handlers.
            m_guildTradePortInfoUITask.RemoveAllEvent();
            m_guildTradePortInfoUITask.EventOpenStarmapToTradeCenter += OnOpenStarmapToTradeCenter;
            m_guildTradePortInfoUITask.EventOnGuildTradePortNotFound += OnGuildTradePortNotFound;
            m_guildTradePortInfoUITask.EventOnAddGuildTradeMoneyBtnClick += OnAddTradeMoneyBtnClick;
        }

        private void UnregisterTradePortEvents()
        {
            m_guildTradePortInfoUITask.EventOpenStarmapToTradeCenter -= OnOpenStarmapToTradeCenter;
            m_guildTradePortInfoUITask.EventOnGuildTradePortNotFound -= OnGuildTradePortNotFound;
            m_guildTradePortInfoUITask.EventOnAddGuildTradeMoneyBtnClick -= OnAddTradeMoneyBtnClick;
        }

        /// <summary>
        /// Closes the port info task, pauses and leaves the background, then opens the star map on
        /// the trade ship's current system with this task's intent to return to.
        /// </summary>
        private void OnOpenStarmapToTradeCenter(GuildTradeTransportInfo info)
        {
            CloseGuildTradePortInfoUITask();
            Pause();
            LeaveCurrBackground();
            StarMapManagerUITask.StartStarMapForStarfieldUITaskForTradeShip(m_currIntent, info.m_currSolarSystem, info.m_instanceId, null, false, null);
        }

        /// <summary>
        /// Once the player confirms, the task pauses and returns to the task that opened the trade
        /// screen.
        /// </summary>
        private void OnGuildTradePortNotFound()
        {
            MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_GuildTradeNoGuildTradePortOffline), false, () =>
            {
                Pause();
                var customIntent = m_currIntent as UIIntentReturnable;
                if (customIntent != null)
                {
                    UIManager.Instance.ReturnUITask(customIntent.PrevTaskIntent);
                }
            });
        }

        /// <summary>
        /// onEnd gets false on a network error and true otherwise, each time with the task's result
        /// code, so callers check the code themselves.
        /// </summary>
        private void SendGuildTradePurchaseOrderListInfoReq(int tradeItemId,Action<bool,int> onEnd)
        {
            var task = new GetGuildTradePurchaseOrderListInfoNetTask(tradeItemId);
            task.EventOnStop += (Task task1) => {
                var task2 = (GetGuildTradePurchaseOrderListInfoNetTask)task1;
                if (task2.IsNetworkError)
                {
                    onEnd(false, task2.Result);
                    return;
                }
                onEnd(true, task2.Result);
            };
            task.Start();
        }
        /// <summary>
        /// Reports false on network error, false after a tip for a non-OK result, and true
        /// otherwise.
        /// </summary>
        private void SendGuildTradeStoreItemInfoReq(Action<bool> onEnd)
        {
            var task = new GuildItemStoreInfoReqNetTask(true);
            task.EventOnStop += (Task task1) => {
                var task2 = (GuildItemStoreInfoReqNetTask)task1;
                if (task2.IsNetworkError)
                {
                    onEnd(false);
                    return;
                }
                var errorCode = task2.m_result;
                if (errorCode != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    onEnd(false);
                }
                else
                {
                    onEnd(true);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Does nothing until all three flags are set, then reports true only if all three
        /// succeeded. Example: true, false, true reports false.
        /// </summary>
        private void OnPrepareStepEnd(Action<bool> onPrepareEnd)
        {
            if (OnAllPrepareEnd() && onPrepareEnd!=null)
            {
                onPrepareEnd(m_isTradeItemStoreSuccessPrepareEnd.Value && m_isGuildOccupyPrepareEnd.Value && m_isGuildCurrencyPrepareEnd.Value);
            }
        }
        /// <summary>
        /// True once every prepare request has answered, whatever the outcome.
        /// </summary>
        private bool OnAllPrepareEnd()
        {
            return m_isTradeItemStoreSuccessPrepareEnd != null && m_isGuildOccupyPrepareEnd != null&& m_isGuildCurrencyPrepareEnd!=null;
        }
        private bool IsNeedSendGuildTradePurchaseOrderListInfoReq(int itemId)
        {
            return true;
        }

        /// <summary>
        /// Treats each guild mineral extra info ID as a normal item ID and skips IDs without item
        /// config; order follows the config dictionary's values.
        /// </summary>
        void InitGuildTradeItemInfoConfigList()
        {
            foreach (var info in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildMineralExtraInfo().Values)
            {
                var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(info.ID);
                if (config == null)
                {
                    continue;
                }
                m_guildTradeItemConfigList.Add(config);
            }
        }
        /// <summary>
        /// Finds, among the ports in the target's starfield, the one with the fewest jumps to the
        /// target. Example: jumps 4, 2, 2 pick index 1 with 2 jumps, because ties keep the earlier
        /// port. When that starfield has no ports, it logs and returns null.
        /// </summary>
        private TradePortJumNumInfo GetNearestTradePortInfo(int targetSolarSystemId)
        {
            var starfieldID = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(targetSolarSystemId).Id;
            if (!m_tradePortExtraInfosInSameStarField.ContainsKey(starfieldID))
            {
                Debug.LogError("TradeUITask_GuildTrade Port Info Error");
                return null;
            }
            var portInfos = m_tradePortExtraInfosInSameStarField[starfieldID];
            if (portInfos == null || portInfos.Count == 0)
            {
                Debug.LogError("TradeUITask_GuildTrade Start Ports Not Found");
                return null;
            }
            var result = TradeUIHelper.GetJumpNum(portInfos[0].m_solarSystemId, targetSolarSystemId);
            var index = 0;
            for (var i = 1; i < portInfos.Count; i++)
            {
                var temp = TradeUIHelper.GetJumpNum(portInfos[i].m_solarSystemId, targetSolarSystemId);
                if (temp < result)
                {
                    result = temp;
                    index = i;
                }
            }
            return new TradePortJumNumInfo() { SolarSystemID = portInfos[index].m_solarSystemId, JumpNum = result };
        }

        /// <summary>
        /// Loads the config list if it is empty; returns -1 when no mineral item has config.
        /// </summary>
        int GetTheFirstGuildTradeItemId()
        {
            if (m_guildTradeItemConfigList.Count == 0)
            {
                InitGuildTradeItemInfoConfigList();
            }
            if (m_guildTradeItemConfigList.Count != 0)
            {
                return m_guildTradeItemConfigList[0].ID;
            }
            return -1;
        }

        void InitGuildTradeMenuTreeDate()
        {
            // Builds only once: it returns when both the group list and the leaf dictionary
            // already hold data.
            if(m_guildTradeItemMenuItemDataDic.Count != 0 && m_guildTradeItemTypeMenuItemDataList.Count != 0)
            {
                return;
            }
            // A single group holds every mineral item. Each leaf gets faction credit level 0 and
            // the tab current at build time.
            var tradeItemType = 32;
            var itemTypeData = new TradeItemTypeMenuItemData()
            {
                m_typeId = tradeItemType,
                m_str = StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_GuildMineral)
            };
            m_guildTradeItemTypeMenuItemDataList.Add(itemTypeData);
            m_guildTradeItemMenuItemDataDic.Add(tradeItemType, new List<TradeItemMenuItemData>());
            foreach (var config in m_guildTradeItemConfigList)
            {
                var itemData = new TradeItemMenuItemData()
                {
                    m_typeId = tradeItemType,
                    m_itemId = config.ID,
                    m_str = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(config.NameStrKey),
                    m_isPersonal = false,
                    m_curTab = m_curGuildTradeTabType,
                    m_factionCreditLevel = 0,
                };
                m_guildTradeItemMenuItemDataDic[tradeItemType].Add(itemData);
            }
        }

        /// <summary>
        /// The help button shows the description for the purchaser or port info tab; any other tab
        /// hides it.
        /// </summary>
        private void SetGuildSystemDescriptionButtonState()
        {
            switch (m_curGuildTradeTabType)
            {
                case TradeUITaskTabType.PurchaserInfo:
                    m_tradeUIController.m_guildSystemDescriptionCtrl.ShowOrHideButton(true);
                    m_tradeUIController.m_guildSystemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_TradeGuildSale);
                    break;
                case TradeUITaskTabType.GuildTradePortInfo:
                    m_tradeUIController.m_guildSystemDescriptionCtrl.ShowOrHideButton(true);
                    m_tradeUIController.m_guildSystemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_TradeGuildTradePort);
                    break;
                default:
                    m_tradeUIController.m_guildSystemDescriptionCtrl.ShowOrHideButton(false);
                    m_tradeUIController.m_guildSystemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_Invalid);
                    break;
            }
        }

        /// <summary>
        /// Tab and item are always written; the dropdown index and direction are written only once
        /// the dropdown has been built.
        /// </summary>
        private void RecordInnerData_GuildTrade()
        {
            var lbClientCustomData = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBClientCustomData();
            lbClientCustomData.SetOrUpdateTradeData(CurSelectTab_G, (int)m_curGuildTradeTabType);
            lbClientCustomData.SetOrUpdateTradeData(CurSelectItemKey_G, m_curGuildTradeItemId);
            if (m_dropDownInfoDict != null && m_dropDownInfoDict.Count !=0)
            {
                lbClientCustomData.SetOrUpdateTradeData(CurSelectDropdownIndexKey_G, m_curGuildTradeDropdownIndex);
                lbClientCustomData.SetOrUpdateTradeData(CurSelectDropdownIsUpKey_G, m_dropDownInfoDict[m_curGuildTradeDropdownIndex].IsUp ? 1 : 0);
            }
        }

        /// <summary>
        /// Each recorded value is used once and then cleared. Without a recorded item, the first
        /// mineral item is chosen. Without both dropdown keys, Price (key 1) becomes active with
        /// default directions. The dropdown is built here in both branches, so the first pass
        /// always has options.
        /// </summary>
        private void TryRecoverContextFromRecord_Guild()
        {
            var lbClientCustomData = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBClientCustomData();
            var hasItemId = lbClientCustomData.TryGetTradeData(CurSelectItemKey_G, out var selectedItemKey);
            var hasDropdownIndex = lbClientCustomData.TryGetTradeData(CurSelectDropdownIndexKey_G, out var dropdownIndex);
            var hasIsUp = lbClientCustomData.TryGetTradeData(CurSelectDropdownIsUpKey_G, out var dropdownIsUp);
            if (hasItemId)
            {
                m_curGuildTradeItemId = (int)selectedItemKey;
                lbClientCustomData.ClearTradeData(CurSelectItemKey_G);
            }
            //不存就选第一个
            else
            {
                m_curGuildTradeItemId = GetTheFirstGuildTradeItemId();
            }
            if (hasDropdownIndex && hasIsUp)
            {
                m_curGuildTradeDropdownIndex = (int)dropdownIndex;
                BuildGuildTradeDropDownMenuList(m_curGuildTradeTabType);
                m_dropDownInfoDict[m_curGuildTradeDropdownIndex].IsUp = dropdownIsUp == 0 ? false : true;

                lbClientCustomData.ClearTradeData(CurSelectDropdownIndexKey_G);
                lbClientCustomData.ClearTradeData(CurSelectDropdownIsUpKey_G);
            }
            else
            {
                m_curGuildTradeDropdownIndex = 1;
                BuildGuildTradeDropDownMenuList(m_curGuildTradeTabType);
            }
        }
    }
}
