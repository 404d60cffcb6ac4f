/*
 * Runs a UI task that lets the player choose a ship from a list and put it into a hangar slot,
 * either a personal hangar or a guild flagship hangar. The two static starters pack their
 * arguments into a returnable intent, and InitDataFromUIIntent unpacks them on start and resume
 * into fields and pipeline masks. The inherited update pipeline then calls IsNeedUpdateDataCache,
 * UpdateDataCache, CollectAllDynamicResForLoad and UpdateView, and the masks decide how much of
 * the view is redrawn. A confirm click sends a network request; on success the task pauses and
 * returns to the previous intent with refresh parameters. A step-based repeatable guide can
 * highlight a suitable ship and then the choose button.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The constructor passes the class name, which is the same string as TaskName, so the
    /// starters' intents that target TaskName reach this task.
    /// </summary>
    public class ShipHangarAssignUITask : UITaskBase
    {
        /// <summary>
        /// These intent parameter keys are shared by the two starters and InitDataFromUIIntent, so
        /// a key renamed in one place must change in all of them.
        /// </summary>
        public static String ParamKey_IsRefreshAll = "IsRefreshAll";
        public static String ParamKey_ShipHangerIndex = "ShipHangerIndex";
        public static String ParamKey_BackgroundManager = "BackgroundManager";
        public static String ParamKey_ShipHangarAssignMode = "ShipHangarAssignModeType";
        public static String ParamKey_GuildShipHangarInstanceId = "GuildShipHangarInstanceId";
        public static String ParamKey_WantedShipRankType = "WantedShipRankType";
        public static String ParamKey_IsRepeatableGuide = "IsRepeatableGuide";
        public static String ParamKey_WantedShipType = "WantedShipType";

        /// <summary>
        /// Each value is cast to int and used as a flag in the pipeline context through
        /// EnablePipelineStateMask and IsPipelineStateMaskNeedUpdate, so the order of values
        /// matters only for those int codes.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsRefreshItemList,
            IsRefreshSingleItem,
            IsUpdateSelectItemSimpleInfo,
            IsNeedLoadDynamicRes,
            IsResetTypeFilter,
        }

        /// <summary>
        /// Chooses the data source and the confirm action: the player's own item store with
        /// HangarUnpackShipReqNetTask, or the guild store with the guild unpack confirmation and
        /// request.
        /// </summary>
        public enum ShipHangarAssignModeType
        {
            CustomShipHangar,
            GuildShipHangar
        }

        /// <summary>
        ///     构造函数
        /// </summary>
        /// <param name="name">名称</param>
        public ShipHangarAssignUITask(String name)
            : base(typeof(ShipHangarAssignUITask).Name)
        {
        }

        /// <summary>
        /// Opens the task for a personal hangar. The assign-mode key is left unset here, unlike the
        /// guild starter. IsRefreshAll is true so the first InitDataFromUIIntent clears the
        /// selection and rebuilds the list; a null task result is logged and still returned.
        /// </summary>
        public static ShipHangarAssignUITask StartShipHangarAssignUITask(UIIntent returnIntent, int hangarIndex,
            bool isInRepeatUserGuide, ShipType wantedShipType,
            IUIBackgroundManager backGroudManager = null, Action<bool> onPipeLineEnd = null)
        {
            UIIntentReturnable uiIntent = new UIIntentReturnable(returnIntent, TaskName);
            uiIntent.SetParam(ParamKey_IsRefreshAll, true);
            uiIntent.SetParam(ParamKey_ShipHangerIndex, hangarIndex);
            uiIntent.SetParam(ParamKey_IsRepeatableGuide, isInRepeatUserGuide);
            uiIntent.SetParam(ParamKey_WantedShipType, wantedShipType);
            uiIntent.SetParam(ParamKey_BackgroundManager, backGroudManager);
            // The result is cast with "as", so any other task type comes back as null and goes to
            // the error log below.
            ShipHangarAssignUITask task = UIManager.Instance.StartUITask(uiIntent, true, false, null, onPipeLineEnd) as ShipHangarAssignUITask;
            if (task == null)
            {
                Debug.LogError("start ShipHangarAssignUITask task fail");
            }

            return task;
        }

        /// <summary>
        /// Opens the task for a guild flagship hangar, identified by instanceId and slot
        /// hangarIndex. wantedRankType is stored as the hangar's rank and is later checked by
        /// CheckRankType when an item is clicked.
        /// </summary>
        public static UITaskBase StartShipHangarAssignGuildUITask(UIIntent cusIntent, ulong instanceId, int hangarIndex,
            bool isInRepeatUserGuide, RankType wantedRankType, IUIBackgroundManager backGroudManager = null)
        {
            UIIntentReturnable uiIntent = new UIIntentReturnable(cusIntent, TaskName);
            uiIntent.SetParam(ParamKey_IsRefreshAll, true);
            uiIntent.SetParam(ParamKey_GuildShipHangarInstanceId, instanceId);
            uiIntent.SetParam(ParamKey_ShipHangerIndex, hangarIndex);
            uiIntent.SetParam(ParamKey_IsRepeatableGuide, isInRepeatUserGuide);
            // The guide's wanted ship type is fixed to flagship in guild mode, which matches the
            // guild store filter in UpdateDataCache.
            uiIntent.SetParam(ParamKey_WantedShipType, ShipType.ShipType_Flagship);
            uiIntent.SetParam(ParamKey_WantedShipRankType, wantedRankType);
            uiIntent.SetParam(ParamKey_ShipHangarAssignMode, ShipHangarAssignModeType.GuildShipHangar);
            uiIntent.SetParam(ParamKey_BackgroundManager, backGroudManager);

            return UIManager.Instance.StartUITask(uiIntent, true, false, null, null);
        }

        /// <summary>
        /// The item filter is locked to the space-ship tab before any start, so its filters and
        /// dropdown menu only deal with ships.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            m_itemStoreFilter.SetFixedItemType(ItemStoreListUIController.ItemStoreTabType.SpaceShip);
        }

        /// <summary>
        /// Removes the three controller events that InitAllUIControllers subscribed, before the
        /// base stop runs.
        /// </summary>
        protected override void OnStop()
        {
            m_mainCtrl.EventOnFilterPanelBackGroundButtonClick -= OnFilterBackGroundButtonClick;
            m_mainCtrl.EventOnFilterChange -= OnFilterChange;
            m_mainCtrl.EventOnTypeDropDownValueChanged -= OnItemListUIDropdownChanged;

            base.OnStop();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The pipeline context must exist before InitDataFromUIIntent, because that method
            // writes update masks into m_currPipeLineCtx.
            m_currPipeLineCtx = GetPipeLineCtx();
            InitDataFromUIIntent(intent);
            InitFilterState();

            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Input is re-enabled here because back, detail and confirm actions turn it off before
        /// pausing. The intent is then re-read, and with IsRefreshAll cleared it keeps the earlier
        /// selection and hangar slot.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            EnableUIInput(true);
            //暂时只支持单流程处理
            InitDataFromUIIntent(intent);

            // The layer may have left the stack while paused, so it is pushed again only when it
            // isn't already in it.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            // The auction rank filter is reset on every resume, so a resumed list shows no rank
            // filtering even if one was chosen before pausing.
            InitFilterState();
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void ClearContextOnPause()
        {
            base.ClearContextOnPause();
        }

        /// <summary>
        /// The first controller in m_uiCtrlArray is taken as the main controller, and its buttons,
        /// list and sub-panels are bound to this task's handlers.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ShipHangarAssignUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("BackGroundButton", OnBackButtonClick);
                m_mainCtrl.SetButtonClickListener("ChooseButton", OnItemAssembleButtonClick);
                m_mainCtrl.SetButtonClickListener("FilterButton", OnFilterButtonClick);
                m_mainCtrl.EventOnFilterPanelBackGroundButtonClick += OnFilterBackGroundButtonClick;
                m_mainCtrl.EventOnFilterChange += OnFilterChange;
                m_mainCtrl.EventOnTypeDropDownValueChanged += OnItemListUIDropdownChanged;
            }

            // The list, info and guild confirm sub-controllers are reached through m_mainCtrl, so
            // each binding runs only when that sub-controller is present.
            if (m_mainCtrl.m_itemStoreListUICtrl != null)
            {
                m_mainCtrl.m_itemStoreListUICtrl.EventOnItemClicked += OnItemListClick;
            }

            if (m_mainCtrl.m_itemSimpleInfoCtrl != null)
            {
                m_mainCtrl.m_itemSimpleInfoCtrl.SetButtonClickListener("DetailButton", OnItemWatchButtonClick);
                m_mainCtrl.m_itemSimpleInfoCtrl.SetButtonClickListener("ShareButton", OnShareButtonClick);
            }

            if (m_mainCtrl.m_GuildUnpackComfirmUICtrl != null)
            {
                m_mainCtrl.m_GuildUnpackComfirmUICtrl.SetButtonClickListener("StopButton", OnGuildUnpackStopButtonClick);
                m_mainCtrl.m_GuildUnpackComfirmUICtrl.SetButtonClickListener("GoOnButton",
                    OnGuildUnpackGoOnButtonClick);
            }
        }

        /// <summary>
        /// Same push-if-missing check as in OnResume, run once all resources have loaded.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        /// <summary>
        /// The cache is rebuilt when a list refresh was asked for, or when the player's item store
        /// reports a newer update time than the last rebuild. The second case also turns on dynamic
        /// resource loading so new icons are fetched.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshItemList))
            {
                return true;
            }

            ProjectXPlayerContext playerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockItemStoreClient itemStore = playerContext.GetLBItemStore() as LogicBlockItemStoreClient;
            // Only the personal-hangar branch of UpdateDataCache records
            // m_lastItemStoreUpdateTime, so this comparison follows the player's own store.
            if (m_lastItemStoreUpdateTime < itemStore.LastItemStoreUpdateTime)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
                return true;
            }

            return false;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedLoadDynamicRes);
        }

        /// <summary>
        /// Rebuilds m_cachedStoreItemList from the store that the mode selects, sorts it, and
        /// always marks dynamic resources for loading, because the new list can hold items whose
        /// icons aren't loaded.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if (m_CurShipHangarAssignModeType == ShipHangarAssignModeType.GuildShipHangar)
            {
                // A single predicate keeps only ship items whose config type is flagship; the
                // guild helper applies it to the guild store.
                List<Func<ILBStoreItemClient, bool>> filters = new List<Func<ILBStoreItemClient, bool>>
                    {storeItem =>
                    {
                        if (storeItem.GetItemType() != StoreItemType.StoreItemType_Ship)
                        {
                            return false;
                        }

                        var spaceConf = storeItem.GetConfigInfo<ConfigDataSpaceShipInfo>();
                        return spaceConf.Type == ShipType.ShipType_Flagship;
                    }
                    };
                m_cachedStoreItemList = GuildUIHelper.GetGuildFilteredItemList(filters);
                m_cachedStoreItemList.Sort(StoreItemUIHelper.StoreItemComparerByGuildFlagShip);
            }
            else if (m_CurShipHangarAssignModeType == ShipHangarAssignModeType.CustomShipHangar)
            {
                ProjectXPlayerContext playerContext =
                    GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockItemStoreClient itemStore = playerContext.GetLBItemStore() as LogicBlockItemStoreClient;
                // The default filters come from the ship-tab filter and its current dropdown
                // value. The auction rank predicate is appended only while a rank filter is
                // chosen.
                List<Func<ILBStoreItemClient, bool>> tmpFilter = m_itemStoreFilter.GetItemFilters();
                if (IsAuctionFilterConditionOpen()) // 拍卖行筛选
                {
                    tmpFilter.Add(GetAuctionConditionFilter);
                }

                m_cachedStoreItemList = itemStore.GetFilteredItemList(tmpFilter);
                m_cachedStoreItemList.Sort(StoreItemUIHelper.StoreItemComparer);
                // The store timestamp is saved after the rebuild so IsNeedUpdateDataCache won't
                // report this same change again.
                m_lastItemStoreUpdateTime = itemStore.LastItemStoreUpdateTime;
            }

            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
        }

        /// <summary>
        /// Collects the icon path of every non-null cached item. The shared icon and info resources
        /// are added only on the first pipeline run, since later runs reuse them.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPath = new List<string>();
            foreach (ILBStoreItemClient item in m_cachedStoreItemList)
            {
                if (item != null)
                {
                    ILBStoreItemClient tmp = item;
                    string icon = tmp.GetItemIconResFullPath();
                    resPath.Add(icon);
                }
            }

            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPath);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resPath);
            }


            return resPath;
        }

        /// <summary>
        /// Redraws the parts that the current masks and pipeline flags ask for, in this order:
        /// dropdown setup, dropdown reset, filter label, item list, mode, selected-item info, then
        /// the guides.
        /// </summary>
        protected override void UpdateView()
        {
            // The dropdown entries are built once on the first pipeline run, and IsResetTypeFilter
            // then only resets the selected value.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_mainCtrl.InitTypeFilterDropDownList(m_itemStoreFilter.GetDropDownMenuList());
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsResetTypeFilter))
            {
                m_mainCtrl.ResetSetTypeFilterDropDownValue();
            }

            m_mainCtrl.SetItemStoreFilterName(
                StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_ShipHangarSetFilterName));

            UpdateItemListUI();
            m_mainCtrl.SetUIMode(m_CurShipHangarAssignModeType == ShipHangarAssignModeType.GuildShipHangar); //如果是公会仓库的话，开启筛选功能
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo))
            {
                ShowSelectedItemInfo();
            }

            // On first entry or resume the guide trigger point runs, and the repeatable guide is
            // started 5 ticks later through ExecAfterTicks rather than at once.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterShipAssignUI);
                ExecAfterTicks(() =>
                {
                    StartReaptableGuide();
                }, 5);
            }
        }

        /// <summary>
        /// The auction filter counts as active for any value other than Invalid, which
        /// InitFilterState sets on start and resume.
        /// </summary>
        bool IsAuctionFilterConditionOpen()
        {
            return m_currAuctionFilter != AuctionBuyItemFilterType.Invalid;
        }

        /// <summary>
        /// A full list redraw happens only under IsRefreshItemList. A click that sets just
        /// IsRefreshSingleItem updates the selected entry only, which keeps a plain selection
        /// change cheap.
        /// </summary>
        void UpdateItemListUI()
        {
            // The list's show animation plays only when the task first starts or resumes, not on
            // refreshes inside the task.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_mainCtrl.m_itemStoreListUICtrl.CreateUIShowOrHideProcess(true, false), true);
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshItemList))
            {
                m_mainCtrl.m_itemStoreListUICtrl.UpdateItemStoreList(m_cachedStoreItemList, m_dynamicResCacheDict,
                    0, m_selectedItemIndex);

                // In guild mode the list is told the hangar's rank after each full redraw, because
                // the redraw doesn't carry it.
                if (m_CurShipHangarAssignModeType == ShipHangarAssignModeType.GuildShipHangar)
                {
                    m_mainCtrl.m_itemStoreListUICtrl.SetRankTypeByGuildShipHangar(m_GuildHangarRankType);
                }

                // An empty or null list shows the no-item panel; any other list hides it.
                if (m_cachedStoreItemList == null || m_cachedStoreItemList.Count == 0)
                {
                    m_mainCtrl.SetNoItemPanelState(true);
                }
                else
                {
                    m_mainCtrl.SetNoItemPanelState(false);
                }
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshSingleItem))
            {
                // Only the entry at m_selectedItemIndex is updated here, so other entries keep
                // their last drawn state.
                m_mainCtrl.m_itemStoreListUICtrl.UpdateSingleSelectItem(m_selectedItemIndex);
            }
        }

        /// <summary>
        /// Shows the info panel for the selected item, or hides it when the selection is -1, as set
        /// by filter changes and full refreshes.
        /// </summary>
        void ShowSelectedItemInfo()
        {
            if (m_selectedItemIndex != -1)
            {
                m_mainCtrl.ShowItemSimpleInfoPanel(true);
                m_mainCtrl.m_itemSimpleInfoCtrl.gameObject.SetActive(true);
                m_mainCtrl.m_itemSimpleInfoCtrl.ShowBlackBackGround(false);
                m_mainCtrl.m_itemSimpleInfoCtrl.SetItemInfoUIMode(
                    ItemSimpleInfoUIController.ItemInfoUIMode.OnlyDetail,
                    ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                // The index is used without its own range check. It stays in range because
                // OnItemListClickImp stores only indexes below the list count, and list rebuilds
                // reset it to -1.
                m_mainCtrl.m_itemSimpleInfoCtrl.UpdateItemInfo(m_cachedStoreItemList[m_selectedItemIndex],
                    m_dynamicResCacheDict,
                    true, true, true);
            }
            else
            {
                m_mainCtrl.ShowItemSimpleInfoPanel(false);
                m_mainCtrl.m_itemSimpleInfoCtrl.gameObject.SetActive(false);
            }

            // Without a full list refresh this is a selection change, so the guide is retried 2
            // ticks later. For example, after the step-0 highlight is clicked and m_currStep
            // becomes 1, this call highlights the choose button.
            if (!IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshItemList))
            {
                ExecAfterTicks(() =>
                {
                    StartReaptableGuide();
                }, 2);
            }
        }

        protected override void ClearContextOnUpdateViewEnd()
        {
            base.ClearContextOnUpdateViewEnd();
        }

        void OnGoShopButtonClick()
        {
        }

        void OnGoTradingPlaceButton()
        {
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ShipHangarAssign_TradingPlaceNotOpen));
        }

        /// <summary>
        /// Input is turned off before Pause so repeated clicks are ignored until OnResume turns it
        /// back on. The task returns only when the current intent is returnable.
        /// </summary>
        void OnBackButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            EnableUIInput(false);
            Pause();

            UIIntentReturnable returnable = m_currIntent as UIIntentReturnable;
            if (returnable != null)
            {
                UIManager.Instance.ReturnUITask(returnable.PrevTaskIntent);
            }
        }

        /// <summary>
        /// Ignored while input is disabled, and otherwise handled by the same code that
        /// ClickFirstItem uses.
        /// </summary>
        void OnItemListClick(int idx)
        {
            Debug.Log("OnItemListClick idx --  "+idx);
            if (!IsUIInputEnable)
            {
                return;
            }

            OnItemListClickImp(idx, null);
        }

        /// <summary>
        /// onEnd gets false when the click changes nothing: same index, rank rejected, or index out
        /// of range. When the click is accepted, onEnd goes to StartUpdatePipeLine.
        /// </summary>
        void OnItemListClickImp(int idx, Action<bool> onEnd)
        {
            // Clicking the already selected item does nothing, so no pipeline runs for it.
            if (idx == m_selectedItemIndex)
            {
                onEnd?.Invoke(false);
                return;
            }

            // In guild mode an item whose rank does not fit the hangar cannot be selected; the tip
            // is shown and onEnd reports false in this case.
            if (m_CurShipHangarAssignModeType == ShipHangarAssignModeType.GuildShipHangar && idx < m_cachedStoreItemList.Count)
            {
                var item = m_cachedStoreItemList[idx];
                int errorCode;
                if (!CheckRankType(item.GetConfigInfo<ConfigDataSpaceShipInfo>(), out errorCode))
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    onEnd?.Invoke(false);
                    return;
                }
            }

            // The index is stored only after the range check passes, so an index past the end is
            // never selected.
            if (idx < m_cachedStoreItemList.Count)
            {
                m_selectedItemIndex = idx;
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshSingleItem);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                // Only the single item and the info panel are flagged, so UpdateItemListUI takes
                // its single-item branch and ShowSelectedItemInfo schedules the next guide step.
                StartUpdatePipeLine(m_currIntent, true, false, true, onEnd);
            }
            else
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                Debug.LogError("Selected Item index out of range");
            }
        }

        /// <summary>
        /// Opens the filter panel and sets its buttons to the current auction filter, so the panel
        /// shows what is applied.
        /// </summary>
        protected void OnFilterButtonClick(UIControllerBase ctrl)
        {
            m_mainCtrl.SetSortButtonState(true);
            PlayUIProcess(m_mainCtrl.GetFilterPanelUIProcess(true), true);
            m_mainCtrl.SetAllFilterButtonState(m_currAuctionFilter);
        }

        protected void OnFilterBackGroundButtonClick()
        {
            m_mainCtrl.SetSortButtonState(false);
            PlayUIProcess(m_mainCtrl.GetFilterPanelUIProcess(false), true);
        }

        /// <summary>
        /// Invalid means no rank filter, so UpdateDataCache adds no auction predicate.
        /// </summary>
        void InitFilterState()
        {
            m_currAuctionFilter = AuctionBuyItemFilterType.Invalid;
        }

        #region Filter

        /// <summary>
        /// A new rank filter rebuilds the list, so the old selection index could point at a
        /// different item. It is cleared to -1, and the list and info panel are both flagged before
        /// the pipeline reruns.
        /// </summary>
        protected void OnFilterChange(AuctionBuyItemFilterType auctionBuyItemFilter)
        {
            m_currAuctionFilter = auctionBuyItemFilter;
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshItemList);
            m_selectedItemIndex = -1;
            StartUpdatePipeLine(null, false, false, true);
        }

        /// <summary>
        /// Builds the flag for the item's rank level and keeps the item when the current filter
        /// contains that flag. This is the predicate that UpdateDataCache appends while a filter is
        /// active.
        /// </summary>
        protected bool GetAuctionConditionFilter(ILBStoreItemClient item)
        {
            var filterType = AuctionBuyItemFilterType.None;
            var itemRank = item.GetItemRankLevel();
            filterType |= ItemFilterUIController.GetItemRankFilter(itemRank);

            if (ItemFilterUIController.HasItemFilterType(m_currAuctionFilter, filterType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The early return skips a full rebuild when the dropdown reports the value it already
        /// has. Otherwise it works like OnFilterChange: the selection is cleared and the list and
        /// info panel are flagged.
        /// </summary>
        void OnItemListUIDropdownChanged(int dropdownIndex)
        {
            if (m_itemStoreFilter.CurrDropdownValue == dropdownIndex)
            {
                return;
            }

            m_itemStoreFilter.CurrDropdownValue = dropdownIndex;
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshItemList);
            m_selectedItemIndex = -1;
            StartUpdatePipeLine(null, false, false, true);
        }

        #endregion

        #region ItemInfo

        /// <summary>
        /// Input is turned off and the task paused before the detail task opens with CurrentIntent,
        /// so closing the detail view resumes this task with the same selection.
        /// </summary>
        void OnItemWatchButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("ItemStoreUITask -- OnItemWatchButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            EnableUIInput(false);
            ILBStoreItemClient item = m_cachedStoreItemList[m_selectedItemIndex];

            Pause(); //强制消失
            ItemDetailInfoUITask task =
                ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(item, CurrentIntent, m_backgroundManager, true);
            if (task == null)
            {
                Debug.LogError("Start ItemDetailInfoUITask fail");
            }
        }

        /// <summary>
        /// Sends a chat link built from the selected item's type and config id, and does nothing
        /// when input is disabled or the slot is null.
        /// </summary>
        void OnShareButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            ILBStoreItemClient item = m_cachedStoreItemList[m_selectedItemIndex];
            if (item == null)
            {
                return;
            }

            ChatLinkSendUITask.SendItemChatLink(item.GetItemType(),
                ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>()), m_currIntent);
        }

        #endregion

        #region Assemble

        /// <summary>
        /// The confirm button sends a request at once in personal mode. In guild mode it only opens
        /// a confirmation panel first.
        /// </summary>
        void OnItemAssembleButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_CurShipHangarAssignModeType == ShipHangarAssignModeType.CustomShipHangar)
            {
                OnItemAssembleButtonClickImp();
            }
            else if (m_CurShipHangarAssignModeType == ShipHangarAssignModeType.GuildShipHangar)
            {
                GuildShipUnpackMain();
            }
        }

        /// <summary>
        /// Rejects a missing or stale selection with an error tip, and otherwise sends the unpack
        /// request for the selected item's instance id and the hangar slot read from the intent.
        /// </summary>
        void OnItemAssembleButtonClickImp()
        {
            if (m_selectedItemIndex == -1 || m_selectedItemIndex >= m_cachedStoreItemList.Count)
            {
                Debug.LogError("ShipHangarAssignUITask::OnItemAssembleButtonClick selectedItemIndex Error:" +
                               m_selectedItemIndex);
                TipWindowUITask.ShowTipWindowWithErrorCode(-108);
                return;
            }

            ulong selectedItemInsId = m_cachedStoreItemList[m_selectedItemIndex].GetInstanceId();
            StartHangarUnpackShipReq(m_selectedShipHangarIndex, selectedItemInsId);
        }
#endregion

#region 左侧列表接口
        /// <summary>
        /// 选择左侧的项位置 给左侧ItemStorePanelUITask类调用
        /// </summary>
        public void ClickFirstItem(Action<bool> onEnd)
        {
            // Goes through the normal click path with index 0. On an empty list the range check
            // fails, so onEnd gets false and an error is logged.
            OnItemListClickImp(0, onEnd);
        }

        /// <summary>
        /// 给左侧ItemStorePanelUITask类调用 确认
        /// </summary>
        public void ClickShipAssignConfirmButton()
        {
            // Skips the input and mode checks of OnItemAssembleButtonClick and always takes the
            // personal-hangar request path.
            OnItemAssembleButtonClickImp();
        }
        #endregion
        #region test
        /// <summary>
        /// Checks the ship's rank against m_GuildHangarRankType. A T2 ship is rejected for a T1
        /// hangar, a T3 ship is always rejected and logged, and any other rank passes with OK. For
        /// example, a T2 ship with a T2 hangar passes, and with a T1 hangar it yields -3004.
        /// </summary>
        bool CheckRankType(ConfigDataSpaceShipInfo flagShipConfInfo, out int errCode)
        {
            if (flagShipConfInfo.Rank == RankType.RankType_T2)
            {
                if (m_GuildHangarRankType == RankType.RankType_T1)
                {
                    errCode = -3004;
                    return false;
                }
            }
            else if (flagShipConfInfo.Rank == RankType.RankType_T3)
            {
                CommonLogHelper.LogImp.ErrorLog(false,
                    "GuildCompFlagShipBase.IsHangarSlotAvailableForUnpackFlagShip check failed, flagShip id = {0} is T3 rank!",
                    flagShipConfInfo.ID);
                errCode = -3004;
                return false;
            }

            errCode = (int)ErrorCodes.OK;
            return true;
        }

        /// <summary>
        /// Validates the selection, then looks up the flagship's related config through
        /// RelativeFlagShipDataId and shows its unpack preparation time as a formatted string in
        /// the confirmation panel. No request is sent yet.
        /// </summary>
        void GuildShipUnpackMain()
        {
            if (m_selectedItemIndex == -1 || m_selectedItemIndex >= m_cachedStoreItemList.Count)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-108);
                return;
            }

            var item = m_cachedStoreItemList[m_selectedItemIndex];

            int flagshipRelativeDataId = item.GetConfigInfo<ConfigDataSpaceShipInfo>().RelativeFlagShipDataId;
            ConfigDataFlagShipRelativeData config =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataFlagShipRelativeData(flagshipRelativeDataId);

            var preTime = StringFormatUtil.GetStringFromTimeSecond(config.UnpackPrepareTime);

            m_mainCtrl.m_GuildUnpackComfirmUICtrl.Show(preTime);
        }

        /// <summary>
        /// Runs after the player confirms. The guild client first checks the unpack for this
        /// hangar, slot and item; only when the check passes is the hangar locked, and the request
        /// is sent only if the lock callback reports true.
        /// </summary>
        void GuildShipUnpackCheck()
        {
            var item = m_cachedStoreItemList[m_selectedItemIndex];
            ulong selectedItemInsId = item.GetInstanceId();
            ProjectXPlayerContext plyCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lbClientGuild = plyCtx.GetLBGuild();

            int errCode;
            if (lbClientGuild.CheckForGuildFlagShipUnpack(m_GuildShipHangarInstanceId, m_selectedShipHangarIndex,
                selectedItemInsId, out errCode))
            {
                GuildUIHelper.TryLockingGuildFlagShipHangar(true, end =>
                {
                    if (end)
                    {
                        // The request carries the item's store index, not the instance id used by
                        // the local check.
                        SendGuildFlagShipHangarUnpackShipReq(item.GetStoreItemIndex());
                    }
                });
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errCode);
            }
        }

        /// <summary>
        /// On success it pauses and returns to the previous task with a full refresh and the slot
        /// selected; failures go to OnGuildFlagShipUnPackError. A null or network-error result ends
        /// the handler silently, and the task stays open.
        /// </summary>
        void SendGuildFlagShipHangarUnpackShipReq(int storeItemIndex)
        {
            GuildFlagShipHangarUnpackShipReqNetTask req = new GuildFlagShipHangarUnpackShipReqNetTask(
                m_GuildShipHangarInstanceId, m_selectedShipHangarIndex, storeItemIndex);
            req.EventOnStop += task =>
            {
                GuildFlagShipHangarUnpackShipReqNetTask rsp = task as GuildFlagShipHangarUnpackShipReqNetTask;
                if (rsp == null || rsp.IsNetworkError)
                {
                    return;
                }

                if (rsp.Result == (int)ErrorCodes.OK)
                {
                    Pause();
                    PlayLogicalSoundUtil.PlaySoundIndependently(
                        LogicalSoundResTableID.LogicalSoundResTableID_ShipHangar_PutInDock);

                    // return to previous-preserve-ui-status intent
                    var prevIntent = m_currIntent as UIIntentReturnable;
                    // The previous task's intent is cast directly to UIIntentReturnable before its
                    // parameters are set.
                    if (prevIntent != null)
                    {
                        ((UIIntentReturnable)prevIntent.PrevTaskIntent)
                            .SetParam("ShipListRefreshMode", "RefreshAll");
                        ((UIIntentReturnable)prevIntent.PrevTaskIntent).SetParam("SelectHangarShipIndex", m_selectedShipHangarIndex);
                        UIManager.Instance.ReturnUITask(prevIntent.PrevTaskIntent);
                    }
                }
                else
                {
                    OnGuildFlagShipUnPackError(rsp.Result);
                }
            };
            req.Start();
        }

        /// <summary>
        /// Closes the confirmation panel without sending anything.
        /// </summary>
        void OnGuildUnpackStopButtonClick(UIControllerBase ctr)
        {
            m_mainCtrl.m_GuildUnpackComfirmUICtrl.Hide();
        }
        /// <summary>
        /// The check and the request start before the panel is hidden; the request result arrives
        /// later through callbacks.
        /// </summary>
        void OnGuildUnpackGoOnButtonClick(UIControllerBase ctr)
        {
            GuildShipUnpackCheck();
            m_mainCtrl.m_GuildUnpackComfirmUICtrl.Hide();
        }
        

        /// <summary>
        /// The error tip is always shown first. The listed codes trigger a guild store reload and
        /// an in-place refresh, and any other code pauses the task and returns to the previous
        /// task.
        /// </summary>
        private void OnGuildFlagShipUnPackError(int errorCode)
        {
            TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
            switch (errorCode)
            {
                case -3020:
                case -3016:
                    {
                        // 更新多个旗舰库由于guild store item数据更新了而出错, 需要重新更新数据(guildstore item 和 Hangar)
                        GuildItemStoreInfoReqNetTask storeInfoReq = new GuildItemStoreInfoReqNetTask(false);
                        // After a successful reload the selection is cleared and the list rebuilt,
                        // because the guild item indexes may have changed. A failed reload only
                        // shows its error code.
                        storeInfoReq.EventOnStop += (storeInfoTask) =>
                        {
                            GuildItemStoreInfoReqNetTask task = storeInfoTask as GuildItemStoreInfoReqNetTask;
                            if (task == null)
                            {
                                return;
                            }

                            if (task.m_result != (int)ErrorCodes.OK)
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(task.m_result);
                                return;
                            }
                            else
                            {
                                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshItemList);
                                m_selectedItemIndex = -1;
                                StartUpdatePipeLine(null, false, false, true);
                            }
                        };
                        storeInfoReq.Start();
                        break;
                    }
                default:
                    {
                        // The previous task is asked to refresh its ship list, clear its hangar
                        // selection with -1, and request both hangar info and guild store info
                        // again before this task returns to it.
                        Pause();
                        var prevIntent = m_currIntent as UIIntentReturnable;
                        if (prevIntent != null)
                        {
                            ((UIIntentReturnable)prevIntent.PrevTaskIntent).SetParam("ShipListRefreshMode", "RefreshAll");
                            ((UIIntentReturnable)prevIntent.PrevTaskIntent).SetParam("SelectHangarShipIndex", -1);
                            ((UIIntentReturnable)prevIntent.PrevTaskIntent).SetParam("NeedRequsetShipHangarInfo", true);
                            ((UIIntentReturnable)prevIntent.PrevTaskIntent).SetParam("NeedRequsetGuildStoreInfo", true);
                            UIManager.Instance.ReturnUITask(prevIntent.PrevTaskIntent);
                        }

                        break;
                    }
            }
        }

        #endregion Assemble

        #region PipeLineState

        /// <summary>
        /// Reads one flag from the current pipeline context. The context comes from OnStart, so no
        /// flag check may run before OnStart.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }
        
        /// <summary>
        /// Adds one flag to the current pipeline context's update mask, to be read during the next
        /// pipeline run.
        /// </summary>
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        #endregion PipeLineState

        #region UICtrlLoadHelper

        /// <summary>
        /// Reads the mode, the guild hangar data, the refresh flag and the guide settings from the
        /// intent. It then overwrites the one-shot parameters so a later resume with the same
        /// intent won't redo them.
        /// </summary>
        protected void InitDataFromUIIntent(UIIntent uiIntent)
        {
            UIIntentCustom intent = uiIntent as UIIntentCustom;
            // The cast to UIIntentCustom is used without a null check, so the intent must be a
            // custom intent such as the returnable ones built by the starters.
            m_CurShipHangarAssignModeType = intent.GetStructParam<ShipHangarAssignModeType>(ParamKey_ShipHangarAssignMode);
            if (m_CurShipHangarAssignModeType == ShipHangarAssignModeType.GuildShipHangar)
            {
                m_GuildShipHangarInstanceId = intent.GetStructParam<ulong>(ParamKey_GuildShipHangarInstanceId);
                m_GuildHangarRankType = intent.GetStructParam<RankType>(ParamKey_WantedShipRankType);
            }

            // With a refresh-all intent the dropdown goes back to its first entry, the selection
            // is cleared, and the hangar slot is read. On a resume without it, the earlier slot
            // and selection are kept.
            bool isRefreshAll = intent.GetStructParam<bool>(ParamKey_IsRefreshAll);
            if (isRefreshAll)
            {
                m_itemStoreFilter.CurrDropdownValue = 0;

                EnablePipelineStateMask(PipeLineStateMaskType.IsResetTypeFilter);
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshItemList);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                m_selectedItemIndex = -1;
                m_selectedShipHangarIndex = intent.GetStructParam<int>(ParamKey_ShipHangerIndex);
            }

            // The guide step is reset before the new guide flag is read, so every start or resume
            // begins the guide from step 0.
            StopReaptableGuide();
            m_isInRepeatableGuide = intent.GetStructParam<bool>(ParamKey_IsRepeatableGuide);
            m_wantedShipType = intent.GetStructParam<ShipType>(ParamKey_WantedShipType);
            m_backgroundManager = intent.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);

            // For example, after a start with hangarIndex 3 the intent holds -1, but
            // m_selectedShipHangarIndex stays 3, because the index is read only when refresh-all
            // is true.
            intent.SetParam(ParamKey_IsRefreshAll, false);
            intent.SetParam(ParamKey_ShipHangerIndex, -1);
            intent.SetParam(ParamKey_IsRepeatableGuide, false);
            intent.SetParam(ParamKey_WantedShipType, ShipType.ShipType_Invalid);
        }

        #endregion UICtrlLoadHelper

        /// <summary>
        /// Sends the personal-hangar unpack request. A network error ends the handler silently; any
        /// other non-OK result logs the code and shows its tip, and input stays enabled.
        /// </summary>
        private void StartHangarUnpackShipReq(int hangarIndex, ulong selectedItemInsId)
        {
            HangarUnpackShipReqNetTask req = new HangarUnpackShipReqNetTask(hangarIndex, selectedItemInsId);
            req.EventOnStop += task =>
            {
                if (req.IsNetworkError)
                {
                    return;
                }

                if (req.Result == (int)ErrorCodes.OK)
                {
                    // On success input is disabled and the task paused before returning, so no
                    // further clicks reach this task.
                    EnableUIInput(false);
                    Pause();
                    // play sound
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_ShipHangar_PutInDock);

                    // return to previous-preserve-ui-status intent
                    var prevIntent = m_currIntent as UIIntentReturnable;
                    // The previous task is asked to refresh all ships, select this hangar slot and
                    // check ship state, using the keys that ShipHangarUITask defines.
                    if (prevIntent != null)
                    {
                        (prevIntent.PrevTaskIntent as UIIntentReturnable).SetParam(
                            ShipHangarUITask.ParamKey_ShipListRefreshMode,
                            ShipHangarUITask.ShipListRefreshMode_RefreshAll);
                        (prevIntent.PrevTaskIntent as UIIntentReturnable).SetParam(
                            ShipHangarUITask.ParamKey_SelectHangarShipIndex, m_selectedShipHangarIndex);
                        (prevIntent.PrevTaskIntent as UIIntentReturnable).SetParam(
                            ShipHangarUITask.ParamKey_CheckShipState, true);
                        UIManager.Instance.ReturnUITask(prevIntent.PrevTaskIntent);
                    }
                }
                else
                {
                    Debug.LogError("ShipHangarAssignUITask:: StartHangarUnpackShipReq      failed code:" +
                                   req.Result);
                    TipWindowUITask.ShowTipWindowWithErrorCode(req.Result);
                }
            };

            req.Start();
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// The main layer's camera, passed to the repeatable guide so it can place its highlight
        /// over this layer's UI.
        /// </summary>
        public UnityEngine.Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// Delegates to the main controller for the rect of the first ship entry in the list.
        /// </summary>
        public RectTransform GetFirstShipItemRect()
        {
            return m_mainCtrl.GetFirstItemRect();
        }

        /// <summary>
        /// Highlights the target for the current guide step. Step 0 is the best matching ship and
        /// step 1 is the choose button; any higher step finds no rect, so StartReaptableUserGuide
        /// stops the guide.
        /// </summary>
        void StartReaptableGuide()
        {
            if (!m_isInRepeatableGuide)
            {
                return;
            }

            // A normal user guide takes priority, so the repeatable guide is ended instead of
            // overlapping it.
            if (UserGuideUITask.IsInUserGuide())
            {
                StopReaptableGuide();
                return;
            }

            bool startSub = true;
            RectTransform operateRect = null;
            UnityEngine.Camera camera = GetLayerCamera();
            switch (m_currStep)
            {
                case 0:
                    {
                        // Step 0 collects the cached ships whose config type equals the wanted
                        // type. When none match, the guide returns silently and stays at step 0.
                        m_suitableItemList.Clear();
                        foreach (var item in m_cachedStoreItemList)
                        {
                            ConfigDataSpaceShipInfo configInfo = item.GetConfigInfo<ConfigDataSpaceShipInfo>();
                            if (configInfo.Type == m_wantedShipType)
                            {
                                m_suitableItemList.Add(item);
                            }
                        }

                        if (m_suitableItemList.Count == 0)
                        {
                            return;
                        }

                        // After sorting with ShipComparer, the first entry is the ship that gets
                        // highlighted.
                        m_suitableItemList.Sort(ShipComparer);

                        int idx = m_cachedStoreItemList.IndexOf(m_suitableItemList[0]);
                        var selectedCtrl = m_mainCtrl.m_itemStoreListUICtrl.GetActiveItemByIndex(idx);
                        // A null controller means the ship's entry isn't active in the list. The
                        // list is redrawn with idx where UpdateItemListUI passes 0, and the lookup
                        // is retried 3 ticks later.
                        if (selectedCtrl == null)
                        {
                            m_mainCtrl.m_itemStoreListUICtrl.UpdateItemStoreList(m_cachedStoreItemList,
                                m_dynamicResCacheDict,
                                idx, m_selectedItemIndex);
                            // startSub is cleared so the delayed callback starts the guide instead
                            // of the code below.
                            startSub = false;
                            ExecAfterTicks(() =>
                            {
                                selectedCtrl = m_mainCtrl.m_itemStoreListUICtrl.GetActiveItemByIndex(idx);
                                StartReaptableUserGuide(selectedCtrl.transform as RectTransform, camera);
                            }, 3);
                        }
                        else
                        {
                            operateRect = selectedCtrl.transform as RectTransform;
                        }

                        break;
                    }
                case 1:
                    {
                        operateRect = m_mainCtrl.ChooseButton.transform as RectTransform;
                        break;
                    }
            }

            if (startSub)
            {
                StartReaptableUserGuide(operateRect, camera);
            }
        }

        /// <summary>
        /// A null rect stops the guide. Otherwise the guide task runs, and its callback stops the
        /// guide when isClick is false or advances m_currStep when it is true.
        /// </summary>
        void StartReaptableUserGuide(RectTransform operateRect, UnityEngine.Camera camera)
        {
            if (operateRect == null)
            {
                StopReaptableGuide();
                return;
            }

            RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(camera, operateRect,
                isClick =>
                {
                    if (!isClick)
                    {
                        StopReaptableGuide();
                    }
                    else
                    {
                        m_currStep++;
                    }
                });
        }

        /// <summary>
        /// Clears all guide state. The wanted type becomes Invalid, so a later step 0 would match
        /// no ships until the intent supplies a type again.
        /// </summary>
        void StopReaptableGuide()
        {
            m_isInRepeatableGuide = false;
            m_wantedShipType = ShipType.ShipType_Invalid;
            m_currStep = 0;
        }

        /// <summary>
        /// Returns 0 for the same object, and 1 (A after B) only when B's faction is the player's
        /// mother land and A's is not; every other pair returns -1.
        /// </summary>
        int ShipComparer(ILBStoreItemClient itemA, ILBStoreItemClient itemB)
        {

            if (ReferenceEquals(itemA, itemB))
            {
                return 0;
            }

            ConfigDataSpaceShipInfo shipInfoA = itemA.GetConfigInfo<ConfigDataSpaceShipInfo>();
            ConfigDataSpaceShipInfo shipInfoB = itemB.GetConfigInfo<ConfigDataSpaceShipInfo>();

            // The mother land is read from the player's character block on each comparison.
            GrandFaction motherLand = m_playerCtx.GetLBCharacter().GetMotherLand();
            if (shipInfoB.GrandFaction == motherLand &&
                shipInfoA.GrandFaction != motherLand)
            {
                return 1;
            }

            return -1;
        }

        #region FromMemebervariables

        /// <summary>
        /// Read from GameManager on every access rather than cached, so it always reflects the
        /// current player context.
        /// </summary>
        private EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext m_playerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        IUIBackgroundManager m_backgroundManager; //normal item store info   ui task use

        ShipHangarAssignUIController m_mainCtrl;
        ItemStoreDefaultUIFilter m_itemStoreFilter = new ItemStoreDefaultUIFilter();
        /// <summary>
        /// The sorted list shown in the UI; every selection index and guide index refers to
        /// positions in it, and it is replaced on each UpdateDataCache.
        /// </summary>
        List<ILBStoreItemClient> m_cachedStoreItemList = new List<ILBStoreItemClient>();
        /// <summary>
        /// The item store's update time at the last personal-mode rebuild, compared in
        /// IsNeedUpdateDataCache.
        /// </summary>
        DateTime m_lastItemStoreUpdateTime;

        /// <summary>
        /// -1 means no selection; otherwise it is an index into m_cachedStoreItemList.
        /// </summary>
        int m_selectedItemIndex = -1;
        /// <summary>
        /// The hangar slot that the unpack requests target, read from the intent only on a
        /// refresh-all.
        /// </summary>
        int m_selectedShipHangarIndex = -1;
        /// <summary>
        /// The current auction rank filter; Invalid means none.
        /// </summary>
        AuctionBuyItemFilterType m_currAuctionFilter;

        /// <summary>
        /// Set from the intent on every start and resume; the guild instance id and rank below are
        /// read only in guild mode.
        /// </summary>
        ShipHangarAssignModeType m_CurShipHangarAssignModeType = ShipHangarAssignModeType.CustomShipHangar;
        ulong m_GuildShipHangarInstanceId;
        RankType m_GuildHangarRankType;

        /// <summary>
        /// The task's single UI layer, loaded from the assign prefab path.
        /// </summary>
        private LayerDesc[] m_layerDescArray =
        {
            new LayerDesc { m_layerName = "ShipHangarAssignUILayer", m_isUILayer = true,
                m_layerResPath = AssetPathUtility.GetUITaskResPath("DataVisualUI/ShipHangarAssign/ShipHangarAssignUIPrefab") },
        };

        /// <summary>
        /// The main controller is created on layer 10 from the same prefab as the layer.
        /// InitAllUIControllers takes the first array entry as m_mainCtrl.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray =
        {
            new UIControllerDesc
            {
                m_isLoadFromPrefab = false,
                m_layerIndex = 10,
                m_controllerTypeFullName = typeof (ShipHangarAssignUIController).FullName,
                m_uiPrefabResPath = AssetPathUtility.GetUITaskResPath("DataVisualUI/ShipHangarAssign/ShipHangarAssignUIPrefab")
            },
        };

#endregion FromMemebervariables

#region repeatable guide

        /// <summary>
        /// The task name that the starters target, matching the name the constructor passes.
        /// </summary>
        public const String TaskName = "ShipHangarAssignUITask";
        /// <summary>
        /// Guide state set by InitDataFromUIIntent and reset by StopReaptableGuide. m_currStep
        /// advances by one for each click the guide reports.
        /// </summary>
        bool m_isInRepeatableGuide;
        ShipType m_wantedShipType;
        int m_currStep;

        /// <summary>
        /// Reused scratch list for step 0 of the guide, cleared before each fill.
        /// </summary>
        List<ILBStoreItemClient> m_suitableItemList = new List<ILBStoreItemClient>();

#endregion repeatable guide
    }
}
