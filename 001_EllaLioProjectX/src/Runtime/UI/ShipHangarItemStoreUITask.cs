/*
 * Runs the hangar item-transfer screen, which shows the mothership store and one hangar ship's
 * store side by side with an info panel for the selected item. Clicks, tab changes and finished
 * network requests set bits in the pipeline context and then restart the update pipeline. The
 * pipeline then runs IsNeedUpdateDataCache, UpdateDataCache, CollectAllDynamicResForLoad and
 * UpdateView. Each panel keeps its filter, filtered list and selected index in its own
 * ItemStoreUIPanelDataCache, and m_currMode records which panel, if either, owns the selection.
 * Transfers are checked locally first, sent as net tasks, and refresh the lists when the server
 * acknowledges them.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common.Client;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipHangarItemStoreUITask : UITaskBase
    {
        /// <summary>
        /// Per-panel state that lasts across pipeline runs. The filter picks what goes into
        /// m_cachedStoreItemList, and m_selectedItemIndex points into that list, with -1 meaning
        /// nothing is selected.
        /// </summary>
        protected class ItemStoreUIPanelDataCache
        {
            public ItemStoreDefaultUIFilter m_itemStoreFilter = new ItemStoreDefaultUIFilter();
            /// <summary>
            /// Replaced, not edited, by UpdateDataCache on each data refresh, so an index kept from
            /// before a refresh points into the new sorted list.
            /// </summary>
            public List<ILBStoreItemClient> m_cachedStoreItemList = new List<ILBStoreItemClient>();

            /// <summary>
            /// A value of -1 or any value past the end of the list counts as no selection; both
            /// lookup methods below return null for it.
            /// </summary>
            public int m_selectedItemIndex = -1;

            /// <summary>
            /// Restores the All tab, the first dropdown entry and no selection. The cached list is
            /// left alone until the next UpdateDataCache rebuilds it with the reset filter.
            /// </summary>
            public void Reset()
            {
                m_itemStoreFilter.CurrItemTabType = ItemStoreListUIController.ItemStoreTabType.All;
                m_itemStoreFilter.CurrDropdownValue = 0;
                m_selectedItemIndex = -1;
            }

            /// <summary>
            /// Bounds-checked read of the selected entry. For example, with 3 cached items an index
            /// of 3 or -1 gives null, and an index of 2 gives the last item.
            /// </summary>
            public ILBStoreItemClient GetCurrSelectItem()
            {
                if (m_selectedItemIndex < 0 || m_selectedItemIndex >= m_cachedStoreItemList.Count)
                {
                    return null;
                }
                else
                {
                    return m_cachedStoreItemList[m_selectedItemIndex];
                }
            }

            /// <summary>
            /// Same bounds check as GetCurrSelectItem but for any index. Double-click handlers use
            /// it so that a stale or out-of-range index does nothing.
            /// </summary>
            public ILBStoreItemClient GetLBItem(int index)
            {
                if (index < 0 || index >= m_cachedStoreItemList.Count)
                {
                    return null;
                }

                return m_cachedStoreItemList[index];
            }
        }

        /// <summary>
        /// Each member's ordinal is cast to int and stored as a bit in the pipeline context by
        /// EnablePipelineStateMask. Members are therefore identified by their position, and
        /// reordering them changes which bit each one uses.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            /// <summary>
            /// Rebuild the whole mothership list view. It is also one trigger for rebuilding the
            /// mothership data cache.
            /// </summary>
            IsMotherShipRefreshAllItem,
            /// <summary>
            /// When combined with a refresh-all, the list keeps
            /// CurrPipeLineCtx.m_motherShipItemListStartIndex and the current selection instead of
            /// jumping back to the top.
            /// </summary>
            IsMotherShipResetStartIndex,
            IsMotherShipRefreshSingleItem,
            /// <summary>
            /// Set by IsNeedUpdateDataCache, and only while the character is with the mothership.
            /// UpdateDataCache and resource collection read it.
            /// </summary>
            IsMotherShipDataCacheChanged,
            IsMotherShipItemFilterChanged,
            IsHangarShipRefreshAllItem,
            IsHangarShipItemFilterChanged,
            IsHangarShipResetStartIndex,
            IsHangarShipRefreshSingleItem,
            IsHangarShipDataCacheChanged,
            /// <summary>
            /// Marks that the info panel needs redrawing. In this class it is only ever enabled;
            /// UpdateView redraws the info panel on every run regardless.
            /// </summary>
            IsUpdateSelectItemSimpleInfo
        }

        /// <summary>
        /// Mode names used with RegisterModesDefine and m_currMode. They decide which panel's
        /// selection the info panel and the buttons act on.
        /// </summary>
        public static string ModeNoSelected = "NoSelected";
        public static string ModeHangarShipSelectedItem = "HangarShipSelected";
        public static string ModeMotherShipSelectedItem = "MotherShipSelected";
        /// <summary>
        /// Intent parameter holding the hangar index of the ship whose store is shown.
        /// UpdateShipInfoDataCache reads it again on each data refresh.
        /// </summary>
        public static string ParamKey_HangarShipIndex = "HangarShipIndex";
        /// <summary>
        /// Intent flag requesting a full reset and refresh. InitDataFromUIIntent clears it after
        /// reading it.
        /// </summary>
        public static string ParamKey_IsRefreshAll = "IsRefreshAll";

        public static string HangarShipItemUIDataStateKey = "HangarShipItemUIData";
        public static string MotherShipItemUIDataStateKey = "MotherShipItemUIData";

        /// <summary>
        /// The same path is used as the layer resource in m_layerDescArray and is reported for
        /// preloading by CollectResPathForReserve.
        /// </summary>
        protected static string ShipHangarItemStoreUIPrefabAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemStore/ShipHangarItemStoreUIPrefab.prefab";

        /// <summary>
        /// Set when a long press starts. While the button stays pressed, the elapsed seconds since
        /// this time decide how fast the count changes.
        /// </summary>
        protected DateTime m_addButtonLongPressStartTime = DateTime.MinValue;
        protected DateTime m_removeButtonLongPressStartTime = DateTime.MinValue;
        protected ItemStoreUIPanelDataCache m_motherShipItemStoreUIData = new ItemStoreUIPanelDataCache();
        protected ItemStoreUIPanelDataCache m_hangarShipItemStoreUIData = new ItemStoreUIPanelDataCache();
        /// <summary>
        /// Refreshed by UpdateShipInfoDataCache from m_currentHangarShipIndex, so it follows the
        /// intent's ship index.
        /// </summary>
        protected LBStaticPlayerShipClient m_currStaticShip;
        protected int m_currentHangarShipIndex;

        protected ShipHangarItemStoreUIController m_mainCtrl;
        protected ItemStoreListUIController m_motherShipItemStoreUICtrl;
        protected ItemStoreListUIController m_hangarShipItemStoreUICtrl;
        protected ItemSimpleInfoUIController m_itemSimpleInfoUICtrl;

        /// <summary>
        /// Picks the destroy variants of the info-panel modes instead of the move variants. This
        /// class only reads it.
        /// </summary>
        protected bool m_isOpenInSpace;
        /// <summary>
        /// Starts at MinValue so the first comparison with the store's LastItemStoreUpdateTime
        /// marks both caches as changed, unless the store's time is also MinValue.
        /// </summary>
        private DateTime m_lastItemStoreUpdateTime = DateTime.MinValue;

        /// <summary>
        /// True from the start of UpdateView until ClearContextOnUpdateViewEnd. Tab-change events
        /// that arrive in that window are ignored so a view refresh does not start a new pipeline
        /// by itself.
        /// </summary>
        private bool m_isDuringUpdateView;

        public ShipHangarItemStoreUITask(string name)
           : base(name)
        {
        }

        /// <summary>
        /// Adds the prefab path so it can be loaded before the task starts.
        /// </summary>
        public static void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(ShipHangarItemStoreUIPrefabAssetPath);
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            // Registers ModeNoSelected together with the two selection modes, which are the only
            // values m_currMode takes in this class.
            RegisterModesDefine(ModeNoSelected, new string[] { ModeHangarShipSelectedItem, ModeMotherShipSelectedItem });
        }

        protected override UITaskPipeLineCtx CreatePipeLineCtx()
        {
            // Uses the subclass that carries the two list start indices read through
            // CurrPipeLineCtx.
            return new ShipHangarItemStoreUITaskPipeLineCtx();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Only one controller is described in m_uiCtrlArray's source, so index 0 is the main
            // controller. The three child controllers are taken from its fields. If the array is
            // empty they stay null, and each Init method below does nothing because of its null
            // check.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ShipHangarItemStoreUIController;
                m_motherShipItemStoreUICtrl = m_mainCtrl.m_motherShipItemStoreUICtrl;
                m_hangarShipItemStoreUICtrl = m_mainCtrl.m_hangarShipItemStoreUICtrl;
                m_itemSimpleInfoUICtrl = m_mainCtrl.m_itemSimpleInfoUICtrl;
            }

            // Order among these calls does not matter: each one only wires listeners on its own
            // controller.
            InitMainUICtrl();
            InitMotherShipItemStoreUICtrl();
            InitSpaceShipItemStoreUICtrl();
            InitSelectItemInfoUICtrl();
        }

        protected virtual void InitMainUICtrl()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("CloseButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("UnloadAllButton", OnUnloadAllButtonClick);
            }
        }

        protected virtual void InitMotherShipItemStoreUICtrl()
        {
            if (m_motherShipItemStoreUICtrl != null)
            {
                // Only the mothership list listens for tab changes; the handler applies the chosen
                // tab to both panels.
                m_motherShipItemStoreUICtrl.EventOnActiveTabChanged += OnMotherShipItemListUITabChanged;
                m_motherShipItemStoreUICtrl.EventOnItemClicked += OnMotherShipItemListClick;
                m_motherShipItemStoreUICtrl.EventOnItemDoubleClicked += OnMotherShipItemListDoubleClick;
                m_motherShipItemStoreUICtrl.SetItemStoreName(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MotherShipItemStoreName));
            }
        }

        protected virtual void InitSpaceShipItemStoreUICtrl()
        {
            if (m_hangarShipItemStoreUICtrl != null)
            {
                m_hangarShipItemStoreUICtrl.EventOnItemClicked += OnHangarShipItemListClick;
                m_hangarShipItemStoreUICtrl.EventOnItemDoubleClicked += OnHangarShipItemListDoubleClick;
                // The hangar list gets no tab listener, so its filter only changes through
                // OnMotherShipItemListUITabChanged.
                m_hangarShipItemStoreUICtrl.SetItemStoreName(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_HangarShipItemStoreName));
            }
        }

        protected virtual void InitSelectItemInfoUICtrl()
        {
            if (m_itemSimpleInfoUICtrl != null)
            {
                // The same Add and Remove buttons receive both click listeners and long-press
                // listeners. A click changes the count by one, while a long press changes it by a
                // rate that grows with the time held.
                m_itemSimpleInfoUICtrl.SetButtonClickListener("AddButton", OnItemInfoAddButtonClick);
                m_itemSimpleInfoUICtrl.SetButtonClickListener("RemoveButton", OnItemInfoRemoveButtonClick);
                m_itemSimpleInfoUICtrl.SetButtonClickListener("ShareButton", OnShareButtonClick);
                m_itemSimpleInfoUICtrl.SetButtonClickListener("PutInShipButton", OnLoadToHangarShipButtonClick);
                m_itemSimpleInfoUICtrl.SetButtonClickListener("PutInStoreButton", OnUnLoadToMotherShipButtonClick);
                m_itemSimpleInfoUICtrl.SetButtonClickListener("DetailButton", OnSelectItemDetailButtonClick);

                m_itemSimpleInfoUICtrl.SetButtonLongPressStartListener("AddButton", OnItemInfoAddButtonLongPressStart);
                m_itemSimpleInfoUICtrl.SetButtonLongPressingListener("AddButton", OnItemInfoAddButtonLongPressing);
                m_itemSimpleInfoUICtrl.SetButtonLongPressStartListener("RemoveButton", OnItemInfoRemoveButtonLongPressStart);
                m_itemSimpleInfoUICtrl.SetButtonLongPressingListener("RemoveButton", OnItemInfoRemoveButtonLongPressing);
            }
        }

        /// <summary>
        /// Decides whether the data stage runs. A refresh-all or filter-change bit marks the
        /// matching panel, and a newer LastItemStoreUpdateTime marks both. For example, after
        /// another screen changes the store, the stored time is older than the store's, so both
        /// lists are rebuilt even with no bits set.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            bool isMotherShipDataCacheChanged = false;
            bool isHangarShipDataCacheChanged = false;

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsMotherShipRefreshAllItem))
            {
                isMotherShipDataCacheChanged = true;
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsMotherShipItemFilterChanged))
            {
                isMotherShipDataCacheChanged = true;
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHangarShipRefreshAllItem))
            {
                isHangarShipDataCacheChanged = true;
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHangarShipItemFilterChanged))
            {
                isHangarShipDataCacheChanged = true;
            }

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbItemStore = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
            if (m_lastItemStoreUpdateTime < lbItemStore.LastItemStoreUpdateTime)
            {
                isMotherShipDataCacheChanged = true;
                isHangarShipDataCacheChanged = true;
            }

            // The mothership cache bit is only set while the character is with the mothership, so
            // away from it the mothership list keeps its old data. This method can still return
            // true because of the mothership checks alone.
            if (IsStayWithMotherShip() && isMotherShipDataCacheChanged)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipDataCacheChanged);
            }
            if (isHangarShipDataCacheChanged)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipDataCacheChanged);
            }

            return isMotherShipDataCacheChanged || isHangarShipDataCacheChanged;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // New icons are only needed when a list was rebuilt. Runs that select an item or
            // refresh a single item skip resource loading.
            var need = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsMotherShipDataCacheChanged) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHangarShipDataCacheChanged);
            return need;
        }

        protected override void UpdateDataCache()
        {
            // Reads the ship index and resolves the ship before the hangar branch below queries
            // that ship's store.
            UpdateShipInfoDataCache();
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHangarShipDataCacheChanged))
            {
                var itemFilters = m_hangarShipItemStoreUIData.m_itemStoreFilter.GetItemFilters();
                var lbShipItemStore = GetShipCompItemStoreClient();
                // Each rebuilt list is sorted with StoreItemComparer, so a list position depends
                // on that order and not on the order of the store.
                m_hangarShipItemStoreUIData.m_cachedStoreItemList =
                    lbShipItemStore.GetFilteredItemList(itemFilters);
                m_hangarShipItemStoreUIData.m_cachedStoreItemList.Sort(StoreItemUIHelper.StoreItemComparer);
            }

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbItemStore = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsMotherShipDataCacheChanged))
            {
                var itemFilters = m_motherShipItemStoreUIData.m_itemStoreFilter.GetItemFilters();
                m_motherShipItemStoreUIData.m_cachedStoreItemList =
                    lbItemStore.GetFilteredItemList(itemFilters);
                m_motherShipItemStoreUIData.m_cachedStoreItemList.Sort(StoreItemUIHelper.StoreItemComparer);
            }

            // Recorded on every run, whichever caches were rebuilt, so the next
            // IsNeedUpdateDataCache only reacts to later store changes.
            m_lastItemStoreUpdateTime = lbItemStore.LastItemStoreUpdateTime;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();

            // This block walks the home-base list and is gated on the mothership mask, so
            // home-base icons are collected whenever the home-base cache changed.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsMotherShipDataCacheChanged))
            {
                // Each item's own icon is added as returned. Produce blueprints also add the icons
                // of every item-type cost, because the info panel can show those costs.
                foreach (var item in m_motherShipItemStoreUIData.m_cachedStoreItemList)
                {
                    resList.Add(item.GetItemIconResFullPath());
                    if (item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
                    {
                        var blueprintItem = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                        foreach (var costInfo in blueprintItem.CostList)
                        {
                            if (costInfo.CostType == CostType.CostType_Item)
                            {
                                // P1 is cast to a store item type and P2 is passed as the id to
                                // build the icon path. Empty paths are skipped, so a cost with no
                                // icon adds nothing.
                                var iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(
                                    (StoreItemType)costInfo.P1,
                                    costInfo.P2);
                                if (!string.IsNullOrEmpty(iconResPath))
                                {
                                    resList.Add(iconResPath);
                                }
                            }
                        }
                    }
                }
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHangarShipDataCacheChanged))
            {
                // Same collection as the block above, for the hangar list when its cache changed.
                foreach (var item in m_hangarShipItemStoreUIData.m_cachedStoreItemList)
                {
                    resList.Add(item.GetItemIconResFullPath());
                    if (item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
                    {
                        var blueprintItem = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                        foreach (var costInfo in blueprintItem.CostList)
                        {
                            if (costInfo.CostType == CostType.CostType_Item)
                            {
                                var iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(
                                    (StoreItemType)costInfo.P1,
                                    costInfo.P2);
                                if (!string.IsNullOrEmpty(iconResPath))
                                {
                                    resList.Add(iconResPath);
                                }
                            }
                        }
                    }
                }
            }

            // Shared icon, info-panel and currency resources are only collected on the first
            // pipeline run of the task; later runs reuse what is already loaded.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resList);
                StoreItemUIHelper.CollectCurrecyIconResPath(resList);
            }

            return resList;
        }

        /// <summary>
        /// Shows the main window, then the hangar list, the mothership list and finally the info
        /// panel, which reads the selections that the list refreshes depend on.
        /// </summary>
        protected override void UpdateView()
        {
            m_isDuringUpdateView = true;

            PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(true, false, false), true);
            UpdateViewHangarShipItemStoreListUI();

            UpdateViewMotherShipItemStoreListUI();

            UpdateSelectItemSimpleInfoUI();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Must be assigned before InitDataFromUIIntent, which enables bits on this context.
            m_currPipeLineCtx = GetPipeLineCtx();
            InitDataFromUIIntent(intent);
            var ret = base.OnStart(intent, onPipelineEnd);
            return ret;
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Reapplies the intent's refresh-all flag on resume. The layer is pushed again if it
            // left the stack while the task was paused, so the UI is visible before base.OnResume
            // runs the pipeline.
            InitDataFromUIIntent(intent);
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            var ret = base.OnResume(intent, onPipelineEnd);
            // Input is turned back on after the resume pipeline is started.
            EnableUIInput(true);
            return ret;
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// 当OnPause时,清理上下文
        /// </summary>
        protected override void ClearContextOnPause()
        {
            base.ClearContextOnPause();
        }

        protected override void ClearContextOnUpdateViewEnd()
        {
            // Clears the flag before the base cleanup so that tab changes are accepted again as
            // soon as the view stage ends.
            m_isDuringUpdateView = false;
            base.ClearContextOnUpdateViewEnd();
        }

        /// <summary>
        /// With the mothership, the list shows the cached items, an empty-store message when there
        /// are none, and used versus maximum space. Away from it, the list is disabled and a
        /// cannot-access message is shown. The unload-all button is hidden in both branches.
        /// </summary>
        private void UpdateViewMotherShipItemStoreListUI()
        {
            if (IsStayWithMotherShip())
            {
                m_motherShipItemStoreUICtrl.EnableItemList(true);
                m_motherShipItemStoreUICtrl.ShowStoreSpaceAndDropdownRegion(true, true, false, string.Empty);
                if (m_motherShipItemStoreUIData.m_cachedStoreItemList.Count == 0)
                {
                    string errText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ItemStoreError_Empty);
                    m_mainCtrl.ShowMotherShipItemStoreErrorText(true, errText);
                }
                else
                {
                    m_mainCtrl.ShowMotherShipItemStoreErrorText(false, string.Empty);
                }
                m_mainCtrl.ShowUnloadAllButton(false);

                // A refresh-all redraws every entry. With the reset-start-index bit it keeps the
                // saved scroll position and selection; without it, it scrolls to 0 with no
                // selection (-1). Otherwise a single-item refresh only redraws the selected entry.
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsMotherShipRefreshAllItem))
                {
                    // Syncs the tab toggles with the filter, which may have been reset by
                    // InitDataFromUIIntent or changed by a tab click.
                    m_motherShipItemStoreUICtrl.UpdateToggleState(m_motherShipItemStoreUIData.m_itemStoreFilter.CurrItemTabType, false);
                    if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsMotherShipResetStartIndex))
                    {
                        m_motherShipItemStoreUICtrl.UpdateItemStoreList(m_motherShipItemStoreUIData.m_cachedStoreItemList,
                            m_dynamicResCacheDict, CurrPipeLineCtx.m_motherShipItemListStartIndex,
                            m_motherShipItemStoreUIData.m_selectedItemIndex);
                    }
                    else
                    {
                        m_motherShipItemStoreUICtrl.UpdateItemStoreList(m_motherShipItemStoreUIData.m_cachedStoreItemList,
                            m_dynamicResCacheDict, 0, -1);
                    }
                }
                else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsMotherShipRefreshSingleItem))
                {
                    m_motherShipItemStoreUICtrl.UpdateSingleSelectItem(m_motherShipItemStoreUIData.m_selectedItemIndex);
                }

                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var lbItemStore = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
                m_motherShipItemStoreUICtrl.UpdateItemStoreSpace(lbItemStore.GetStoreSpaceUsed(),
                    lbItemStore.GetStoreSpaceMax());
            }
            else
            {
                m_motherShipItemStoreUICtrl.EnableItemList(false);
                m_motherShipItemStoreUICtrl.ShowStoreSpaceAndDropdownRegion(true, false, false, string.Empty);
                string errText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ItemStoreError_CantAccess);
                m_mainCtrl.ShowMotherShipItemStoreErrorText(true, errText);
                m_mainCtrl.ShowUnloadAllButton(false);
            }

            // The show animation only plays on the first run and after a resume; later refreshes
            // update the list in place.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_motherShipItemStoreUICtrl.CreateUIShowOrHideProcess(true, false), true);
            }
        }

        /// <summary>
        /// Same refresh-all and single-item logic as the mothership list, but always shown, because
        /// the hangar ship's store is reachable from anywhere.
        /// </summary>
        private void UpdateViewHangarShipItemStoreListUI()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHangarShipRefreshAllItem))
            {
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHangarShipResetStartIndex))
                {
                    m_hangarShipItemStoreUICtrl.UpdateItemStoreList(m_hangarShipItemStoreUIData.m_cachedStoreItemList,
                        m_dynamicResCacheDict, CurrPipeLineCtx.m_hangarShipItemListStartIndex,
                        m_hangarShipItemStoreUIData.m_selectedItemIndex);
                }
                else
                {
                    m_hangarShipItemStoreUICtrl.UpdateItemStoreList(m_hangarShipItemStoreUIData.m_cachedStoreItemList,
                        m_dynamicResCacheDict, 0, -1);
                }
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHangarShipRefreshSingleItem))
            {
                m_hangarShipItemStoreUICtrl.UpdateSingleSelectItem(m_hangarShipItemStoreUIData.m_selectedItemIndex);
            }

            if (m_hangarShipItemStoreUIData.m_cachedStoreItemList.Count == 0)
            {
                string errText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ItemStoreError_ShipStoreEmpty);
                m_mainCtrl.ShowShipItemStoreErrorText(true, errText);
            }
            else
            {
                m_mainCtrl.ShowShipItemStoreErrorText(false, string.Empty);
            }

            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_hangarShipItemStoreUICtrl.CreateUIShowOrHideProcess(true, false), true);
            }

            // Space is read from the ship's store client, which GetShipCompItemStoreClient returns
            // only when a current ship was resolved.
            var shipLBItemStore = GetShipCompItemStoreClient();
            m_hangarShipItemStoreUICtrl.UpdateItemStoreSpace(shipLBItemStore.GetSpaceUsed(),
                shipLBItemStore.GetSpaceMax());
        }

        /// <summary>
        /// With no selection, hides the info panel and the arrows. A hangar selection shows the
        /// move-to-store arrow only while with the mothership, because moving to the mothership
        /// needs that. A mothership selection always shows the move-to-ship arrow.
        /// </summary>
        private void UpdateSelectItemSimpleInfoUI()
        {
            if (m_currMode == ModeNoSelected)
            {
                m_itemSimpleInfoUICtrl.gameObject.SetActive(false);
                m_mainCtrl.ShowMoveItemArrow(false, false);
            }
            else if (m_currMode == ModeHangarShipSelectedItem)
            {
                SetItemInfoUICtrlToMoveToMotherShip();
                if (IsStayWithMotherShip())
                {
                    m_mainCtrl.ShowMoveItemArrow(true, true);
                }
            }
            else if (m_currMode == ModeMotherShipSelectedItem)
            {
                SetItemInfoUICtrlToMoveToHangarShip();
                m_mainCtrl.ShowMoveItemArrow(true, false);
            }
        }

        /// <summary>
        /// Picks the info-panel mode from two facts: whether the item has detail info, and whether
        /// the screen was opened in space. For example, an item with detail info opened in space
        /// gets DestroyAndDetail; without detail info, docked, it gets OnlyMoveToShip. The selected
        /// count starts at 1.
        /// </summary>
        private void SetItemInfoUICtrlToMoveToHangarShip()
        {
            m_itemSimpleInfoUICtrl.gameObject.SetActive(true);
            m_itemSimpleInfoUICtrl.ShowBlackBackGround(false);

            var item = m_motherShipItemStoreUIData.GetCurrSelectItem();
            if (item == null)
            {
                // A null item is still passed so the panel can show its empty state; no mode is
                // set and the count is not reset.
                m_itemSimpleInfoUICtrl.UpdateItemInfo(item, m_dynamicResCacheDict, true, true, true);
            }
            else
            {
                m_mainCtrl.ShowMoveItemArrow(true, false);
                if (item.IsItemHasDetailInfo())
                {
                    if (m_isOpenInSpace)
                    {
                        m_itemSimpleInfoUICtrl.SetItemInfoUIMode(
                            ItemSimpleInfoUIController.ItemInfoUIMode.DestroyAndDetail,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    }
                    else
                    {
                        m_itemSimpleInfoUICtrl.SetItemInfoUIMode(
                            ItemSimpleInfoUIController.ItemInfoUIMode.MoveToShipAndDetail,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    }
                }
                else
                {
                    if (m_isOpenInSpace)
                    {
                        m_itemSimpleInfoUICtrl.SetItemInfoUIMode(
                            ItemSimpleInfoUIController.ItemInfoUIMode.OnlyDestroy,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    }
                    else
                    {
                        m_itemSimpleInfoUICtrl.SetItemInfoUIMode(
                            ItemSimpleInfoUIController.ItemInfoUIMode.OnlyMoveToShip,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    }
                }

                m_itemSimpleInfoUICtrl.UpdateItemInfo(item, m_dynamicResCacheDict, true, true, true);
                m_itemSimpleInfoUICtrl.UpdateCurrentSelectedCount(1);
            }
        }

        /// <summary>
        /// Mirrors the method above for a hangar-ship selection, using the move-to-store modes when
        /// not in space.
        /// </summary>
        private void SetItemInfoUICtrlToMoveToMotherShip()
        {
            m_itemSimpleInfoUICtrl.gameObject.SetActive(true);
            m_itemSimpleInfoUICtrl.ShowBlackBackGround(false);

            var item = m_hangarShipItemStoreUIData.GetCurrSelectItem();

            if (item == null)
            {
                m_itemSimpleInfoUICtrl.UpdateItemInfo(item, m_dynamicResCacheDict, true, true, true);
            }
            else
            {
                if (item.IsItemHasDetailInfo())
                {
                    if (m_isOpenInSpace)
                    {
                        m_itemSimpleInfoUICtrl.SetItemInfoUIMode(
                            ItemSimpleInfoUIController.ItemInfoUIMode.DestroyAndDetail,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    }
                    else
                    {
                        m_itemSimpleInfoUICtrl.SetItemInfoUIMode(
                            ItemSimpleInfoUIController.ItemInfoUIMode.MoveToStoreAndDetail,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    }
                }
                else
                {
                    if (m_isOpenInSpace)
                    {
                        m_itemSimpleInfoUICtrl.SetItemInfoUIMode(
                            ItemSimpleInfoUIController.ItemInfoUIMode.OnlyDestroy,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    }
                    else
                    {
                        m_itemSimpleInfoUICtrl.SetItemInfoUIMode(
                            ItemSimpleInfoUIController.ItemInfoUIMode.OnlyMoveToStore,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    }
                }

                m_itemSimpleInfoUICtrl.UpdateItemInfo(item, m_dynamicResCacheDict, true, true, true);
                m_itemSimpleInfoUICtrl.UpdateCurrentSelectedCount(1);
            }
        }

        /// <summary>
        /// Applies a new tab and resets the dropdown and selection, because the old selected index
        /// would point into the list before it is filtered again.
        /// </summary>
        private void UpdateItemListUITabChanged(ItemStoreUIPanelDataCache itemStoreState,
            ItemStoreListUIController.ItemStoreTabType itemTabType)
        {
            itemStoreState.m_itemStoreFilter.CurrItemTabType = itemTabType;
            itemStoreState.m_itemStoreFilter.CurrDropdownValue = 0;
            itemStoreState.m_selectedItemIndex = -1;
        }

        /// <summary>
        /// Selects an item in the mothership list and clears the hangar selection. Both lists get
        /// single-item refreshes so the old and new highlights are redrawn, and the intent's
        /// TargetMode carries the new mode into the pipeline.
        /// </summary>
        protected void OnMotherShipItemListClick(int index)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // Only the upper bound is checked here. An index at or past the end logs an error and
            // leaves the selection unchanged.
            if (index < m_motherShipItemStoreUIData.m_cachedStoreItemList.Count)
            {
                m_motherShipItemStoreUIData.m_selectedItemIndex = index;
                m_currIntent.TargetMode = ShipHangarItemStoreUITask.ModeMotherShipSelectedItem;

                EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipRefreshSingleItem);

                m_hangarShipItemStoreUIData.m_selectedItemIndex = -1;
                EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshSingleItem);

                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);

                StartUpdatePipeLine(m_currIntent, true);
            }
            else
            {
                Debug.LogError("OnMotherShipItemListClick: Selected Item index out of range");
            }
        }

        /// <summary>
        /// A double click moves the whole stack (GetItemCount) to the hangar ship, without the
        /// return-to-base check used for moves in the other direction.
        /// </summary>
        protected void OnMotherShipItemListDoubleClick(int index)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            var item = m_motherShipItemStoreUIData.GetLBItem(index);
            if (item != null)
            {
                SendMoveItemToHangarShipItemStore(item, item.GetItemCount());
            }
        }

        /// <summary>
        /// Mirror of OnMotherShipItemListClick for the hangar list.
        /// </summary>
        protected void OnHangarShipItemListClick(int index)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (index < m_hangarShipItemStoreUIData.m_cachedStoreItemList.Count)
            {
                m_hangarShipItemStoreUIData.m_selectedItemIndex = index;
                m_currIntent.TargetMode = ShipHangarItemStoreUITask.ModeHangarShipSelectedItem;

                EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshSingleItem);

                m_motherShipItemStoreUIData.m_selectedItemIndex = -1;
                EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipRefreshSingleItem);

                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);

                StartUpdatePipeLine(m_currIntent, true);
            }
            else
            {
                Debug.LogError("Selected Item index out of range");
            }
        }

        /// <summary>
        /// Moving to the mothership needs the character to be with it; otherwise
        /// CheckIsOperatorNeedReturnBase shows the enter-station prompt and nothing is sent.
        /// </summary>
        protected void OnHangarShipItemListDoubleClick(int index)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (!CheckIsOperatorNeedReturnBase())
            {
                return;
            }

            var item = m_hangarShipItemStoreUIData.GetLBItem(index);
            if (item != null)
            {
                SendMoveItemToMotherShipItemStore(item, item.GetItemCount());
            }
        }

        /// <summary>
        /// The chosen tab is applied to both panels, so the two lists always show the same
        /// category. Both filters change, both lists are fully rebuilt from the top, and the
        /// selection mode goes back to none.
        /// </summary>
        protected void OnMotherShipItemListUITabChanged(ItemStoreListUIController.ItemStoreTabType itemTabType)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_isDuringUpdateView)
            {
                return;
            }

            UpdateItemListUITabChanged(m_motherShipItemStoreUIData, itemTabType);
            UpdateItemListUITabChanged(m_hangarShipItemStoreUIData, itemTabType);

            EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipRefreshAllItem);
            EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipItemFilterChanged);

            EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshAllItem);
            EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipItemFilterChanged);

            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);

            m_currMode = ModeNoSelected;
            // The mode is set directly on m_currMode instead of through an intent, and null is
            // passed as the intent.
            StartUpdatePipeLine(null);
        }

        /// <summary>
        /// Shares the selected item, from whichever panel the current mode names, as a chat link
        /// built from its type and config id. Nothing happens when nothing is selected.
        /// </summary>
        protected void OnShareButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            ILBStoreItemClient item = null;
            if (m_currMode == ModeHangarShipSelectedItem)
            {
                item = m_hangarShipItemStoreUIData.GetCurrSelectItem();
            }
            else if (m_currMode == ModeMotherShipSelectedItem)
            {
                item = m_motherShipItemStoreUIData.GetCurrSelectItem();
            }

            if (item == null)
            {
                return;
            }
            ChatLinkSendUITask.SendItemChatLink(item.GetItemType(),
                ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>()), m_currIntent);
        }

        /// <summary>
        /// Lowers the chosen count by one, with a floor of 1: 5 becomes 4 and 1 stays 1. It does
        /// not check IsUIInputEnable.
        /// </summary>
        protected void OnItemInfoRemoveButtonClick(UIControllerBase uiCtrl)
        {
            var itemInfoCtrl = uiCtrl as ItemSimpleInfoUIController;
            int destroyCount = itemInfoCtrl.CurrentSelectedItemCount - 1;
            if (destroyCount < 1)
            {
                destroyCount = 1;
            }
            itemInfoCtrl.SetCurrentSelectedCount(destroyCount);
        }

        protected void OnItemInfoRemoveButtonLongPressStart(UIControllerBase uiCtrl)
        {
            // Timer.m_currTime is used for both the start and the elapsed time, so the two
            // long-press handlers measure on the same clock.
            m_removeButtonLongPressStartTime = Timer.m_currTime;
        }

        protected void OnItemInfoRemoveButtonLongPressing(UIControllerBase uiCtrl)
        {
            var itemInfoCtrl = uiCtrl as ItemSimpleInfoUIController;
            // Subtracts a step that depends on how long the button has been held. For example, a
            // count of 10 with a step of 3 gives 7, and any result below 1 is raised to 1.
            int destroyCount =  itemInfoCtrl.CurrentSelectedItemCount - itemInfoCtrl.GetLongPressValueChangSpeed((float)(Timer.m_currTime - m_removeButtonLongPressStartTime).TotalSeconds);
            if (destroyCount < 1) { destroyCount = 1; }
            itemInfoCtrl.SetCurrentSelectedCount(destroyCount);
        }

        /// <summary>
        /// Raises the chosen count by one, with a cap at the selected item's stack size: 4 of 5
        /// becomes 5, and 5 of 5 stays 5. The cap comes from GetCurrSelectItem, which follows
        /// m_currMode.
        /// </summary>
        protected void OnItemInfoAddButtonClick(UIControllerBase uiCtrl)
        {
            var itemInfoCtrl = uiCtrl as ItemSimpleInfoUIController;
            int destroyCount = itemInfoCtrl.CurrentSelectedItemCount + 1;
            var maxcount = GetCurrSelectItem().GetItemCount();
            if (destroyCount > maxcount)
            {
                destroyCount = maxcount;
            }
            itemInfoCtrl.SetCurrentSelectedCount(destroyCount);
        }

        protected void OnItemInfoAddButtonLongPressStart(UIControllerBase uiCtrl)
        {
            m_addButtonLongPressStartTime = Timer.m_currTime;
        }

        protected void OnItemInfoAddButtonLongPressing(UIControllerBase uiCtrl)
        {
            var itemInfoCtrl = uiCtrl as ItemSimpleInfoUIController;
            // Long-press counterpart of the add click: adds the time-based step, then caps at the
            // stack size, so holding the button reaches the maximum and stays there.
            int destroyCount = itemInfoCtrl.CurrentSelectedItemCount + itemInfoCtrl.GetLongPressValueChangSpeed((float)(Timer.m_currTime - m_addButtonLongPressStartTime).TotalSeconds);
            int maxcount = GetCurrSelectItem().GetItemCount();
            if (destroyCount > maxcount)
            {
                destroyCount = maxcount;
            }
            itemInfoCtrl.SetCurrentSelectedCount(destroyCount);
        }

        /// <summary>
        /// Sends a destroy request for the chosen count of the selected mothership item after a
        /// local CanDestory check; when that check fails, the tip for error code -109 is shown.
        /// </summary>
        protected void MotherShipItemDestroyButtonButtonClick(UIControllerBase uiCtrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            var itemInfoCtrl = uiCtrl as ItemSimpleInfoUIController;
            var item = m_motherShipItemStoreUIData.GetCurrSelectItem();
            if (ClientStoreItemBaseHelper.CanDestory(item) == false)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-109);
                return;
            }

            var itemIndex = item.GetStoreItemIndex();
            var count = itemInfoCtrl.CurrentSelectedItemCount;
            var netTask = new StoreItemSingleRemoveReqNetTask(itemIndex, count);
            // On a network error the callback returns without action. A result of 0 reruns the
            // pipeline with the current intent so the store change is picked up through
            // LastItemStoreUpdateTime. Any other result turns input back on and shows the server's
            // error.
            netTask.EventOnStop += (Task task) =>
            {
                StoreItemSingleRemoveReqNetTask sendNetTask = task as StoreItemSingleRemoveReqNetTask;
                if (sendNetTask.IsNetworkError)
                {
                    return;
                }

                if (sendNetTask.Result == 0)
                {
                    StartUpdatePipeLine(m_currIntent);
                }
                else
                {
                    EnableUIInput(true);
                    TipWindowUITask.ShowTipWindowWithErrorCode(sendNetTask.Result);
                    Debug.LogError("ShipHangarItemStoreUITask:: HangarShipTransformSingleItemFormMSStoreReqNetTask      failed code:" +
                        sendNetTask.Result);
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// Sends the count chosen in the info panel, not the whole stack as a double click does.
        /// </summary>
        protected void OnLoadToHangarShipButtonClick(UIControllerBase uiCtrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            var itemInfoCtrl = uiCtrl as ItemSimpleInfoUIController;

            var item = m_motherShipItemStoreUIData.GetCurrSelectItem();
            if (item != null)
            {
                SendMoveItemToHangarShipItemStore(item, itemInfoCtrl.CurrentSelectedItemCount);
            }
        }

        /// <summary>
        /// Same return-to-base check as the hangar double click, then sends the chosen count to the
        /// mothership.
        /// </summary>
        protected void OnUnLoadToMotherShipButtonClick(UIControllerBase uiCtrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (!CheckIsOperatorNeedReturnBase())
            {
                return;
            }

            var itemInfoCtrl = uiCtrl as ItemSimpleInfoUIController;

            var item = m_hangarShipItemStoreUIData.GetCurrSelectItem();
            if (item != null)
            {
                SendMoveItemToMotherShipItemStore(item, itemInfoCtrl.CurrentSelectedItemCount);
            }
        }

        protected void OnSelectItemDetailButtonClick(UIControllerBase uiCtrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // Pauses this task and stores the current mode in the intent, so that when the detail
            // task returns to this intent the same panel's selection is shown again.
            Pause();
            m_currIntent.TargetMode = m_currMode;

            ItemDetailInfoUITask taskRunning =
            ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(GetCurrSelectItem(), CurrentIntent, null);
            if (taskRunning == null)
            {
                Debug.LogError("Start ItemDetailInfoUITask fail");
            }
        }

        /// <summary>
        /// Plays the window-close animation first. The callback pauses and returns to the previous
        /// task only if this task is still running by then, so it does nothing if the task was
        /// stopped or paused during the animation.
        /// </summary>
        protected void OnCloseButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_mainCtrl != null)
            {
                PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(false, false, false), true,
                    (p, r) =>
                    {
                        if (State == TaskState.Running)
                        {
                            Pause();
                            // Only a returnable intent knows which task to go back to; with any
                            // other intent the task pauses and nothing else is opened.
                            var returnableIntent = m_currIntent as UIIntentReturnable;
                            if (returnableIntent != null)
                            {
                                UIManager.Instance.ReturnUITask(returnableIntent.PrevTaskIntent);
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Moves everything in the current ship's store to the mothership. It needs the character
        /// with the mothership and a local check on the ship store to pass, which is skipped when
        /// no ship store was resolved.
        /// </summary>
        protected void OnUnloadAllButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (!CheckIsOperatorNeedReturnBase())
            {
                return;
            }

            var curShip = GetShipCompItemStoreClient();
            if (curShip != null)
            {
                var checkError = curShip.CheckTransformAllItemFromShip2MSStore();
                if (checkError != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(checkError);
                    return;
                }
            }

            var netTask = new HangarShipTransformAllItemToMSStoreReqNetTask(m_currentHangarShipIndex);
            // On success, both lists are fully rebuilt from the top and both selections are
            // cleared, because the items they pointed at have moved. Any non-OK acknowledgement is
            // logged and shown as a tip.
            netTask.EventOnStop += (Task task) =>
            {
                HangarShipTransformAllItemToMSStoreReqNetTask transformTask =
                    netTask;
                if (transformTask.IsNetworkError == true)
                {
                    return;
                }

                if (transformTask.AckResult != (int)ErrorCodes.OK)
                {
                    Debug.LogError("OnUnloadAllButtonClick: HangarShipTransformAllItemToMSStoreReqNetTask AckResult = " +
                        transformTask.AckResult);
                    TipWindowUITask.ShowTipWindowWithErrorCode(transformTask.AckResult);
                }
                else
                {
                    PlayLogicalSoundUtil.PlaySoundIndependently(
                        LogicalSoundResTableID.LogicalSoundResTableID_ShipHangarItemStore_TransferedItem);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshAllItem);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipRefreshAllItem);

                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);

                    m_motherShipItemStoreUIData.m_selectedItemIndex = -1;
                    m_hangarShipItemStoreUIData.m_selectedItemIndex = -1;
                    m_currIntent.TargetMode = ModeNoSelected;
                    StartUpdatePipeLine(m_currIntent);
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// Both mask helpers use m_currPipeLineCtx, so they need OnStart to have assigned it first.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Assumes the intent is a UIIntentCustom. When IsRefreshAll is true it resets both panels
        /// and requests full rebuilds. The hangar filter-changed bit is not needed here, because
        /// the hangar refresh-all bit already makes IsNeedUpdateDataCache rebuild the hangar list.
        /// </summary>
        protected void InitDataFromUIIntent(UIIntent uiIntent)
        {
            var uiIntentCustom = uiIntent as UIIntentCustom;
            bool isNeedRefreshAll = uiIntentCustom.GetStructParam<bool>(ParamKey_IsRefreshAll);
            if (isNeedRefreshAll)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipRefreshAllItem);
                EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipItemFilterChanged);
                EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshAllItem);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);

                m_motherShipItemStoreUIData.Reset();
                m_hangarShipItemStoreUIData.Reset();
            }
            // The flag is cleared after each read, so a later resume with the same intent does not
            // reset filters and selections again unless the caller sets it once more.
            uiIntentCustom.SetParam(ParamKey_IsRefreshAll, false);
        }

        /// <summary>
        /// Returns null when no ship is resolved for the current hangar index, or when the ship's
        /// store is not of this client type.
        /// </summary>
        protected virtual LogicBlockShipCompItemStoreClient GetShipCompItemStoreClient()
        {
            if (m_currStaticShip != null)
            {
                return m_currStaticShip.GetLBShipItemStore() as
                    LogicBlockShipCompItemStoreClient;
            }

            return null;
        }

        /// <summary>
        /// Re-reads the hangar index from the intent each time, so a resume with a different index
        /// switches ships on the next data refresh.
        /// </summary>
        protected virtual void UpdateShipInfoDataCache()
        {
            var uiIntentCustom = m_currIntent as UIIntentCustom;
            m_currentHangarShipIndex = uiIntentCustom.GetStructParam<int>(ParamKey_HangarShipIndex);
            m_currStaticShip = GetCurrStaticShip();
        }

        /// <summary>
        /// Resolves the ship from the player's hangars by m_currentHangarShipIndex. The transfer
        /// senders call it directly, so they use the latest index and not the cached
        /// m_currStaticShip.
        /// </summary>
        protected LBStaticPlayerShipClient GetCurrStaticShip()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.GetLBShipHangars().
                GetLBStaticPlayerShipByHangarIndex(m_currentHangarShipIndex) as LBStaticPlayerShipClient;
        }

        /// <summary>
        /// Typed view of m_currPipeLineCtx for the two list start indices. It is non-null because
        /// CreatePipeLineCtx always builds this subclass.
        /// </summary>
        protected ShipHangarItemStoreUITaskPipeLineCtx CurrPipeLineCtx
        {
            get
            {
                return m_currPipeLineCtx as ShipHangarItemStoreUITaskPipeLineCtx;
            }

            private set
            {

            }
        }

        /// <summary>
        /// Returns the selected item of the panel named by m_currMode, or null in ModeNoSelected.
        /// </summary>
        protected ILBStoreItemClient GetCurrSelectItem()
        {
            if (m_currMode == ModeHangarShipSelectedItem)
            {
                return m_hangarShipItemStoreUIData.GetCurrSelectItem();
            }

            if (m_currMode == ModeMotherShipSelectedItem)
            {
                return m_motherShipItemStoreUIData.GetCurrSelectItem();
            }

            return null;
        }

        /// <summary>
        /// Clears the mode and both selections directly, without enabling any refresh bits.
        /// </summary>
        protected void ResetUIState()
        {
            m_currMode = ModeNoSelected;
            m_motherShipItemStoreUIData.m_selectedItemIndex = -1;
            m_hangarShipItemStoreUIData.m_selectedItemIndex = -1;
            m_currMode = ModeNoSelected;
        }

        protected bool IsStayWithMotherShip()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.GetLBCharacter().IsStayWithMotherShip();
        }

        /// <summary>
        /// Returns true when with the mothership. Otherwise it opens the enter-station message box
        /// and returns false, so callers only need to stop.
        /// </summary>
        private bool CheckIsOperatorNeedReturnBase()
        {
            if (IsStayWithMotherShip())
            {
                return true;
            }

            MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(true, true);
            return false;
        }

        protected int CheckMoveItemToItemStore(ILBStoreItemClient item, int moveCount,
            float remainVolume)
        {
            return (int)(ErrorCodes.OK);
        }

        /// <summary>
        /// Checks the move locally against the ship's store, then sends the request with the ship
        /// index, the item's store index and the count, and updates the view once the server
        /// answers. A failed local check shows its error tip and sends nothing.
        /// </summary>
        protected void SendMoveItemToHangarShipItemStore(ILBStoreItemClient item, int count)
        {
            var currShip = GetCurrStaticShip();
            var shipItemStore = currShip.GetLBShipItemStore();
            int checkError = shipItemStore.CheckTransformItemFromMSStore2Ship(item as LBStoreItem, count);
            if (checkError != (int)ErrorCodes.OK)
            {
                // 不能传输物品至飞船仓库的原因
                TipWindowUITask.ShowTipWindowWithErrorCode(checkError);
                return;
            }

            var currShipIndex = m_currentHangarShipIndex;
            var itemIndex = item.GetStoreItemIndex();
            var itemCount = count;
            var netTask = new HangarShipTransformSingleItemFormMSStoreReqNetTask
                (currShipIndex, itemIndex, itemCount);
            // The lambda reads the captured netTask, not the task parameter. A network error ends
            // the callback with no refresh; a non-OK acknowledgement is logged and shown as a tip.
            netTask.EventOnStop += (Task task) =>
            {
                HangarShipTransformSingleItemFormMSStoreReqNetTask transformTask =
                    netTask;
                if (transformTask.IsNetworkError == true)
                {
                    return;
                }

                if (transformTask.AckResult == (int)ErrorCodes.OK)
                {
                    PlayLogicalSoundUtil.PlaySoundIndependently(
                        LogicalSoundResTableID.LogicalSoundResTableID_ShipHangarItemStore_TransferedItem);
                    // A partial move leaves the mothership stack in place, so only that entry is
                    // redrawn while the hangar list is rebuilt at its current scroll position.
                    // Passing null keeps the mode and selection.
                    if (!transformTask.m_isDeleteSrcItem)
                    {
                        EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipRefreshSingleItem);
                        CurrPipeLineCtx.m_hangarShipItemListStartIndex = m_hangarShipItemStoreUICtrl.GetFirstVisibleItemIndex();
                        EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshAllItem);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipResetStartIndex);

                        StartUpdatePipeLine(null);
                    }
                    else
                    {
                        // The source stack is gone, so the selection is cleared and both lists are
                        // rebuilt at their current scroll positions. The intent is passed so its
                        // TargetMode of ModeNoSelected takes effect.
                        m_currIntent.TargetMode = ModeNoSelected;
                        m_motherShipItemStoreUIData.m_selectedItemIndex = -1;
                        CurrPipeLineCtx.m_motherShipItemListStartIndex =
                            m_motherShipItemStoreUICtrl.GetFirstVisibleItemIndex();
                        CurrPipeLineCtx.m_hangarShipItemListStartIndex =
                            m_hangarShipItemStoreUICtrl.GetFirstVisibleItemIndex();
                        EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipRefreshAllItem);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipResetStartIndex);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshAllItem);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipResetStartIndex);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);

                        StartUpdatePipeLine(m_currIntent);
                    }
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(transformTask.AckResult);
                    Debug.LogError("ShipHangarItemStoreUITask:: HangarShipTransformSingleItemFormMSStoreReqNetTask      failed code:" +
                        transformTask.AckResult);
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// Mirror of SendMoveItemToHangarShipItemStore in the other direction: the local check uses
        /// the ship store's ship-to-mothership rule, and the refresh choices swap panels.
        /// </summary>
        protected void SendMoveItemToMotherShipItemStore(ILBStoreItemClient item, int count)
        {
            var currShip = GetCurrStaticShip();
            var shipItemStore = currShip.GetLBShipItemStore();
            int checkError = shipItemStore.CheckTransformItemFromShip2MSStore(item as LBShipStoreItemBase, count);
            if (checkError != (int)ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(checkError);
                return;
            }

            var currShipIndex = m_currentHangarShipIndex;
            var itemIndex = item.GetStoreItemIndex();
            var itemCount = count;
            var netTask = new HangarShipTransformSingleItemToMSStoreReqNetTask
                (currShipIndex, itemIndex, itemCount);
            netTask.EventOnStop += (Task task) =>
            {
                HangarShipTransformSingleItemToMSStoreReqNetTask transformTask =
                    netTask;
                if (transformTask.IsNetworkError == true)
                {
                    return;
                }

                if (transformTask.AckResult == (int)ErrorCodes.OK)
                {
                    PlayLogicalSoundUtil.PlaySoundIndependently(
                        LogicalSoundResTableID.LogicalSoundResTableID_ShipHangarItemStore_TransferedItem);
                    // Partial move: the hangar stack stays, so its entry is redrawn and the
                    // mothership list is rebuilt at its current scroll position.
                    if (!transformTask.m_isDeleteSrcItem)
                    {
                        CurrPipeLineCtx.m_motherShipItemListStartIndex = m_motherShipItemStoreUICtrl.GetFirstVisibleItemIndex();
                        EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipRefreshAllItem);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipResetStartIndex);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshSingleItem);

                        StartUpdatePipeLine(null);
                    }
                    else
                    {
                        // Full move: the hangar stack is gone, so its selection is cleared and
                        // both lists are rebuilt at their saved positions with no selection.
                        m_currIntent.TargetMode = ModeNoSelected;
                        m_hangarShipItemStoreUIData.m_selectedItemIndex = -1;
                        CurrPipeLineCtx.m_motherShipItemListStartIndex =
                            m_motherShipItemStoreUICtrl.GetFirstVisibleItemIndex();
                        CurrPipeLineCtx.m_hangarShipItemListStartIndex =
                            m_hangarShipItemStoreUICtrl.GetFirstVisibleItemIndex();
                        EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipRefreshAllItem);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsMotherShipResetStartIndex);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshAllItem);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipResetStartIndex);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);

                        StartUpdatePipeLine(m_currIntent);
                    }
                    StartUpdatePipeLine(null);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(transformTask.AckResult);
                    Debug.LogError("ShipHangarItemStoreUITask:: HangarShipTransformSingleItemFormMSStoreReqNetTask      failed code:" +
                        transformTask.AckResult);
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// One UI layer built from the hangar item store prefab. Its name must match
        /// m_attachLayerName in m_uiCtrlDescArray.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "ShipHangarItemStoreUILayer",
                m_layerResPath = ShipHangarItemStoreUIPrefabAssetPath,
                m_isUILayer = true
            }
        };

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// The only controller description, so m_uiCtrlArray[0] in InitAllUIControllers is this
        /// controller. The type is given as an assembly-qualified name string and resolved from
        /// that string.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "ShipHangarItemStoreUILayer",
                m_attachPath = "ShipHangarItemStoreUIPrefab",
                m_ctrlTypeDNName = new TypeDNName(
                    "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipHangarItemStoreUIController"),
                m_ctrlName = "ShipHangarItemStoreUIController"
            }
        };
    }
}
