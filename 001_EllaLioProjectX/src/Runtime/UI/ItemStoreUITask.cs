/*
 * Runs the item store screen as a UI task: it filters, sorts and caches the player's store items,
 * loads their icons, and shows the item list plus a panel for the selected item. Updates go
 * through the base task's pipeline. Intent parameters and UI events set mask bits in the pipeline
 * context, then IsNeedUpdateDataCache, UpdateDataCache, CollectAllDynamicResForLoad and UpdateView
 * read those bits to decide what to rebuild. m_selectedItemIndex indexes m_cachedStoreItemList and
 * goes back to -1 whenever that list is rebuilt. Button handlers pause this task and start other
 * tasks with the current intent so those tasks can return here.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using System.Collections.Generic;
using System;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Uses one scene layer named MainLayer whose single controller is ItemStoreUIController; the
    /// list and info sub-controllers are read from that controller's fields rather than declared
    /// separately.
    /// </summary>
    public class ItemStoreUITask : UITaskBase
    {
        /// <summary>
        /// The base task name is always the class name, which is the same text as the TaskName
        /// constant used by StartItemStoreUITaskWithItem.
        /// </summary>
        public ItemStoreUITask(string name)
            : base(typeof(ItemStoreUITask).Name)
        {
        }

        /// <summary>
        /// Lets callers reserve the store prefab in advance; the same path is the MainLayer prefab
        /// in m_layerDescArray.
        /// </summary>
        public static void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(ItemStoreUIPrefabAssetPath);
        }

        /// <summary>
        /// Order matters: the pipeline context must be fetched before
        /// InitPipeLineStateFromUIIntent, because that method writes mask bits through
        /// m_currPipeLineCtx. The blur is turned on before the base start runs the first pipeline.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            InitPipeLineStateFromUIIntent(intent);
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Undoes what OnStart and OnResume set up: blur off, then the store panel process and the
        /// empty-list panel process, both built with false as the first argument, played as one
        /// process before the base pause.
        /// </summary>
        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            UIProcess uIProcess = m_itemStoreUICtrl.GetShowItemStorePanelProcess(false);
            uIProcess.AddChild(m_itemStoreUICtrl.GetEmptyPanelUIProcess(false, true));
            PlayUIProcess(uIProcess, true);
            base.OnPause();
        }

        /// <summary>
        /// Mirrors OnPause and re-reads the intent, which may carry RefreshItemList or
        /// RefreshSeletecItem set by the task that returned here. Input is re-enabled because
        /// handlers such as OnBackButtonClick, ShowDetailInfoForSelectedItem and the put-in
        /// callback disable it before leaving.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            EnableUIInput(true);
            InitPipeLineStateFromUIIntent(intent);
            if (m_backgroundManager != null)
            {
                m_backgroundManager.OnReEnterBackground(TaskName);
            }
            // The layer may have left the scene stack while paused; pushing only when it is not
            // InStack avoids pushing it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            // m_getItemWindowUITask is set by ShowGetResultItemCurrencyPopupwindow and cleared by
            // OnGetOrUnloadItemWindowReturnToPreTask, so a reward window still open at pause time
            // comes back with its last intent.
            if (m_getItemWindowUITask != null)
            {
                m_getItemWindowUITask.ResumeUITaskWithLastIntent();
            }
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// A different intent starts from a clean filter and no selection, so no old index can
        /// point into the list that the next pipeline rebuilds.
        /// </summary>
        protected override void ClearContextOnIntentChange(UIIntent newIntent)
        {
            m_itemStoreFilter.ResetState();
            m_selectedItemIndex = -1;
        }

        /// <summary>
        /// Detaches every handler that InitAllUIControllers attached, plus the Sell and Assembly
        /// buttons. Each block is null-checked as in InitAllUIControllers, because the controllers
        /// exist only after the UI resources are loaded.
        /// </summary>
        protected override void OnStop()
        {
            if (m_itemStoreUICtrl != null)
            {
                m_itemStoreUICtrl.SetButtonClickListener("BackButton", null);
                m_itemStoreUICtrl.EventOnAddMoneyClick -= OnAddMoneyClick;
                m_itemStoreUICtrl.EventOnGotoTechButtonClick -= OnGotoTechButtonClick;
            }
            if (m_itemListCtrl != null)
            {
                m_itemListCtrl.EventOnActiveTabChanged -= OnItemListUITabChanged;
                m_itemListCtrl.EventOnItemClicked -= OnItemListClick;
                m_itemListCtrl.EventOnItem3DTouch -= OnItem3DTouch;
                m_itemListCtrl.EventOnDropdownChanged -= OnItemListUIDropdownChanged;
            }
            if (m_itemInfoCtrl != null)
            {
                m_itemInfoCtrl.SetButtonClickListener("DetailButton", null);
                m_itemInfoCtrl.SetButtonClickListener("SellButton", null);
                m_itemInfoCtrl.SetButtonClickListener("AssemblyButton", null);
                m_itemInfoCtrl.SetButtonClickListener("PutInButton", null);
                m_itemInfoCtrl.SetButtonClickListener("ShareButton", null);
                m_itemInfoCtrl.SetButtonClickListener("ItemPreviewButton", null);
                m_itemInfoCtrl.SetButtonClickListener("ProduceButton", null);
                m_itemInfoCtrl.SetButtonClickListener("GoCrackButton", null);
                m_itemInfoCtrl.SetButtonClickListener("UseButton", null);
            }
            // Blur is switched off here as in OnPause, since OnStart and OnResume switched it on.
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void ClearContextOnPause()
        {
            base.ClearContextOnPause();
        }

        /// <summary>
        /// Runs once all resources are loaded; pushes MainLayer onto the scene stack unless it is
        /// already there.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }


        /// <summary>
        /// Two triggers rebuild the cache. A filter change queues a full list refresh and an icon
        /// reload. Otherwise the cache time is compared with the store client's last update time.
        /// m_cacheUpdateTime starts as DateTime.MinValue, so the first pipeline always rebuilds;
        /// later, any store change since the last build does the same.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            // This branch does not clear the selection itself; every caller that sets
            // IsItemFilterChanged has already set m_selectedItemIndex to -1, and UpdateDataCache
            // clears it again.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsItemFilterChanged))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshAllItem);
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
                return true;
            }
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockItemStoreClient itemStoreClient = projectXPlayerContext.GetLBItemStore() as LogicBlockItemStoreClient;
            // Strictly older only: equal times mean the cached list already reflects the latest
            // store update. The info panel refresh is queued too, because the cleared selection
            // must hide the panel.
            if (m_cacheUpdateTime < itemStoreClient.LastItemStoreUpdateTime)
            {
                m_selectedItemIndex = -1;
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshAllItem);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the list from the store client using the filter functions of the current tab and
        /// dropdown. It then sorts with StoreItemComparer so that list positions, and so selection
        /// indexes, are stable between rebuilds. Recording the store time afterwards stops
        /// IsNeedUpdateDataCache from firing again until the store changes.
        /// </summary>
        protected override void UpdateDataCache()
        {
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockItemStoreClient itemStoreClient = projectXPlayerContext.GetLBItemStore() as LogicBlockItemStoreClient;

            List<Func<ILBStoreItemClient, bool>> itemFilters = m_itemStoreFilter.GetItemFilters();
            m_cachedStoreItemList = itemStoreClient.GetFilteredItemList(itemFilters);

            m_cachedStoreItemList.Sort(StoreItemUIHelper.StoreItemComparer);
            m_cacheUpdateTime = itemStoreClient.LastItemStoreUpdateTime;

            // Indexes into the old list mean nothing in the rebuilt one, so any selection is
            // dropped here.
            m_selectedItemIndex = -1;
        }


        /// <summary>
        /// Icons are needed either for the whole list after a rebuild, or for the selected item's
        /// dependence and tech icons shown in the info panel.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedLoadDynamicRes) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
        }

        /// <summary>
        /// Gathers resource paths in three parts, each gated by its own condition. The first part
        /// is list icons: every cached item, plus each item-type cost of a blueprint. The second is
        /// the selected item's dependence and tech icons. The third is common icons, gathered only
        /// on the task's first pipeline. Cost icon paths that are null or empty are skipped; the
        /// main icon path of each item is added as returned.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedLoadDynamicRes))
            {
                for (int i = 0; i < m_cachedStoreItemList.Count; ++i)
                {
                    ILBStoreItemClient item = m_cachedStoreItemList[i];

                    resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(item));
                    // Blueprints show their material costs, so for every cost of type Item the
                    // icon is loaded as well. P1 is cast to a StoreItemType and passed with P2 to
                    // build the path. Costs of any other type add nothing.
                    if (item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
                    {
                        ConfigDataProduceBlueprintInfo blueprint = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                        foreach (CostInfo costInfo in blueprint.CostList)
                        {
                            if (costInfo.CostType == CostType.CostType_Item)
                            {
                                string resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)costInfo.P1, costInfo.P2);
                                if (!string.IsNullOrEmpty(resPath))
                                {
                                    resList.Add(resPath);
                                }
                            }
                        }
                    }
                }
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo))
            {
                // -1 means nothing is selected; the list is only indexed when a real selection
                // exists.
                if (m_selectedItemIndex >= 0)
                {
                    ILBStoreItemClient item = m_cachedStoreItemList[m_selectedItemIndex];
                    StoreItemUIHelper.CollectItemDepenceAndRelativeTechIcon(item.GetItemType(), item.GetConfigInfo<object>(), resList);
                }
            }
            // Common icon, info and currency resources are collected on the initial pipeline only;
            // later pipelines skip them.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resList);
                StoreItemUIHelper.CollectCurrecyIconResPath(resList);
            }
            return resList;
        }


        /// <summary>
        /// m_isDuringUpdateView stays true until ClearContextOnUpdateViewEnd; the tab and dropdown
        /// handlers check it, so changes the view makes itself do not restart the pipeline. On
        /// start or resume, the panel and list show effects play in parallel, and the
        /// enter-item-store guide trigger fires when they end. The list, store space and info panel
        /// are then refreshed in that order.
        /// </summary>
        protected override void UpdateView()
        {
            m_isDuringUpdateView = true;
            m_itemStoreUICtrl.UpdateView(m_dynamicResCacheDict);

            if (m_currPipeLineCtx.m_isTaskResume || m_currPipeLineCtx.m_isInitPipeLine)
            {
                UIProcess panelUIProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo[]
                    {
                    m_itemStoreUICtrl.GetShowItemStorePanelEffectInfo(true),
                    m_itemListCtrl.CreateUIShowOrHideEffectInfo(true, true)
                    });
                PlayUIProcess(panelUIProcess, true, (proc, end) =>
                {
                    UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterItemStore);
                });
            }

            // A full refresh wins over a single-item refresh. If a click and a filter change land
            // in the same pipeline, the whole list is redrawn with the current selection.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshAllItem))
            {
                UpdateItemListUI();
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshSingleItem))
            {
                m_itemListCtrl.UpdateSingleSelectItem(m_selectedItemIndex);
            }

            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockItemStoreClient itemStoreClient = projectXPlayerContext.GetLBItemStore() as LogicBlockItemStoreClient;
            // Store space is refreshed on every pipeline, whichever list refresh ran, since any
            // store change can alter the used amount.
            m_itemListCtrl.UpdateItemStoreSpace(itemStoreClient.GetStoreSpaceUsed(), itemStoreClient.GetStoreSpaceMax());

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo))
            {
                UpdateSelectedItemSingleInfoPanel();
            }
        }

        /// <summary>
        /// The sort dropdown is hidden for the All, Material, Other, FeatsBook and CrackBox tabs
        /// and shown for any other tab. For example, the Weapon tab gives true and the Material tab
        /// gives false. Menu entries are rebuilt only when IsDropdownChanged is set, by a tab
        /// change or a list-refresh intent, so ordinary refreshes keep the current menu. The empty
        /// panel process gets true when the filtered list has zero items.
        /// </summary>
        private void UpdateItemListUI()
        {
            bool isHasSortDropdownUI =
                 !(
                   m_itemStoreFilter.CurrItemTabType == ItemStoreListUIController.ItemStoreTabType.All ||
                   m_itemStoreFilter.CurrItemTabType == ItemStoreListUIController.ItemStoreTabType.Material ||
                   m_itemStoreFilter.CurrItemTabType == ItemStoreListUIController.ItemStoreTabType.Other ||
                   m_itemStoreFilter.CurrItemTabType == ItemStoreListUIController.ItemStoreTabType.FeatsBook ||
                   m_itemStoreFilter.CurrItemTabType == ItemStoreListUIController.ItemStoreTabType.CrackBox);
            m_itemListCtrl.ShowStoreSpaceAndDropdownRegion(true, true, isHasSortDropdownUI, string.Empty);
            m_itemListCtrl.ShowItemTypeToggleGroup(true, true);
            m_itemListCtrl.UpdateToggleState(m_itemStoreFilter.CurrItemTabType, true);
            if (isHasSortDropdownUI)
            {
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsDropdownChanged))
                {
                    m_itemListCtrl.UpdateDropDownMenu(m_itemStoreFilter.GetDropDownMenuList());
                }
            }
            m_itemListCtrl.UpdateItemStoreList(m_cachedStoreItemList, m_dynamicResCacheDict, 0, m_selectedItemIndex);
            PlayUIProcess(m_itemStoreUICtrl.GetEmptyPanelUIProcess(m_cachedStoreItemList.Count == 0, false), true);
        }

        /// <summary>
        /// The flag is cleared after the base clean-up, so events raised anywhere inside the update
        /// view stay ignored.
        /// </summary>
        protected override void ClearContextOnUpdateViewEnd()
        {
            base.ClearContextOnUpdateViewEnd();
            m_isDuringUpdateView = false;
        }

        /// <summary>
        /// The guided flow starts only after the view of a start or resume is built, so the cached
        /// list it searches is already filled.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            if (m_currPipeLineCtx.m_isTaskResume || m_currPipeLineCtx.m_isInitPipeLine)
            {
                StartRepeatableUserGuide();
            }
        }

        /// <summary>
        /// The store controller is taken from the first entry of m_uiCtrlArray, matching the single
        /// entry in m_uiCtrlDescArray. The list and info controllers come from its fields. The
        /// handlers attached here are detached again in OnStop.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_itemStoreUICtrl = m_uiCtrlArray[0] as ItemStoreUIController;
                m_itemListCtrl = m_itemStoreUICtrl.m_itemStoreListUICtrl;
                m_itemInfoCtrl = m_itemStoreUICtrl.m_itemSimpleInfoUICtrl;
            }


            if (m_itemStoreUICtrl != null)
            {
                m_itemStoreUICtrl.SetButtonClickListener("BackButton", OnBackButtonClick);
                m_itemStoreUICtrl.EventOnAddMoneyClick += OnAddMoneyClick;
                m_itemStoreUICtrl.EventOnGotoTechButtonClick += OnGotoTechButtonClick;
            }
            if (m_itemListCtrl != null)
            {
                m_itemListCtrl.EventOnActiveTabChanged += OnItemListUITabChanged;
                m_itemListCtrl.EventOnDropdownChanged += OnItemListUIDropdownChanged;
                m_itemListCtrl.EventOnItemClicked += OnItemListClick;
                m_itemListCtrl.EventOnItem3DTouch += OnItem3DTouch;
                // The list title comes from the string table rather than from the prefab.
                m_itemListCtrl.SetItemStoreName(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MotherShipItemStoreName));
            }
            if (m_itemInfoCtrl != null)
            {
                m_itemInfoCtrl.SetButtonClickListener("DetailButton", OnItemDetailInfoButtonClick);
                m_itemInfoCtrl.SetButtonClickListener("PutInButton", OnPutInButtonClick);
                m_itemInfoCtrl.SetButtonClickListener("ShareButton", OnShareButtonClick);
                m_itemInfoCtrl.SetButtonClickListener("ItemPreviewButton", OnItemPreviewButtonClick);
                m_itemInfoCtrl.SetButtonClickListener("ProduceButton", OnGoProduceButtonClick);
                m_itemInfoCtrl.SetButtonClickListener("GoCrackButton", OnGoToCrackButtonClick);
                m_itemInfoCtrl.SetButtonClickListener("UseButton", OnUseButtonClick);
            }
        }

        /// <summary>
        /// Camera of MainLayer; the guided flow passes the same camera to RepeatableUserGuideUITask
        /// to place its overlay over the use button.
        /// </summary>
        public Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// In a Unity scroll view, a vertical normalized position of 0 is the bottom. The callback
        /// reports success at once, without waiting for a frame or layout.
        /// </summary>
        public void ScrollToEnd(Action<bool> onEnd)
        {
            m_itemStoreUICtrl.m_itemStoreListUICtrl.ItemTypeToggleGroupGo.verticalNormalizedPosition = 0;
            onEnd(true);
        }

        /// <summary>
        /// Returns null when the list controller does not exist yet, that is before
        /// InitAllUIControllers has run.
        /// </summary>
        public RectTransform GetFirstExploreTicketItem()
        {
            if (null != m_itemListCtrl)
            {
                return m_itemListCtrl.GetFirstExploreTicketItem();
            }
            return null;
        }

        /// <summary>
        /// Input is disabled before pausing, so a second click cannot start a second return. The
        /// previous task's intent exists only when this task was opened with a returnable intent.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            EnableUIInput(false);
            Pause();
            var intent = m_currIntent as UIIntentReturnable;
            if (intent != null)
            {
                UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
            }
        }

        /// <summary>
        /// Stores the new dropdown value and queues a filter change plus an info panel refresh,
        /// then clears the selection. Through IsNeedUpdateDataCache, the filter change in turn
        /// queues the full list refresh and the icon reload.
        /// </summary>
        private void OnItemListUIDropdownChanged(int dropdownIndex)
        {
            Debug.Log("OnItemListUIDropdownChanged");
            if (m_isDuringUpdateView)
            {
                return;
            }
            m_itemStoreFilter.CurrDropdownValue = dropdownIndex;
            EnablePipelineStateMask(PipeLineStateMaskType.IsItemFilterChanged);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
            m_selectedItemIndex = -1;
            StartUpdatePipeLine(null, false, false, true);
        }

        /// <summary>
        /// Adapter for the list controller's event, which supplies no completion callback.
        /// </summary>
        private void OnItemListUITabChanged(ItemStoreListUIController.ItemStoreTabType itemTabType)
        {
            OnItemListUITabChanged(itemTabType, null);
        }

        /// <summary>
        /// This overload lets a caller wait for the pipeline through onEnd; when it returns early
        /// during UpdateView, onEnd is not invoked. The dropdown goes back to 0 and
        /// IsDropdownChanged is set, so UpdateItemListUI rebuilds the menu for the new tab.
        /// </summary>
        public void OnItemListUITabChanged(ItemStoreListUIController.ItemStoreTabType itemTabType, Action<bool> onEnd)
        {
            Debug.Log("OnItemListUITabChanged");
            if (m_isDuringUpdateView)
            {
                return;
            }
            m_itemStoreFilter.CurrItemTabType = itemTabType;
            m_itemStoreFilter.CurrDropdownValue = 0;
            EnablePipelineStateMask(PipeLineStateMaskType.IsItemFilterChanged);
            EnablePipelineStateMask(PipeLineStateMaskType.IsDropdownChanged);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
            m_selectedItemIndex = -1;
            StartUpdatePipeLine(null, false, false, true, onEnd);
        }


        /// <summary>
        /// Selects the first explore-ticket entry reported by the list controller rather than a
        /// clicked index. A negative index does nothing. The pipeline, and so onEnd, runs only when
        /// the index lies inside the cached list.
        /// </summary>
        public void OnItemListClick(Action<bool> onEnd)
        {
            int index = m_itemListCtrl.GetFirstExploreTicketIndex();
            if (index >= 0)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshSingleItem);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                m_selectedItemIndex = index;
                if (index < m_cachedStoreItemList.Count)
                {
                    StartUpdatePipeLine(null, false, false, true, onEnd);
                }
            }
        }

        /// <summary>
        /// Handler for the list controller's item click event; it forwards the index without a
        /// callback.
        /// </summary>
        private void OnItemListClick(int idx)
        {
            Debug.Log("OnItemListClick");
            OnItemListClickImp(idx);
        }



        /// <summary>
        /// Re-clicking the selected item starts no pipeline and just reports true. A new index
        /// queues a single-item refresh and an info panel update. For example, with 3 cached items
        /// and index 1 selected, clicking 2 runs the pipeline, while clicking 5 reports false and
        /// logs an error.
        /// </summary>
        private void OnItemListClickImp(int idx, Action<bool> onEnd = null)
        {
            if (idx != m_selectedItemIndex)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshSingleItem);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                m_selectedItemIndex = idx;
                if (idx < m_cachedStoreItemList.Count)
                {
                    StartUpdatePipeLine(null, false, false, true, onEnd);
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
            else if (onEnd != null)
            {
                onEnd(true);
            }
        }

        /// <summary>
        /// Ships always open the detail screen. Other items open it only when they have detail
        /// info, otherwise a touch acts like a normal click and selects the item.
        /// </summary>
        private void OnItem3DTouch(int idx)
        {
            Debug.Log("OnItem3DTouch");
            if (!IsUIInputEnable)
            {
                return;
            }
            var touchItem = m_cachedStoreItemList[idx];
            var touchItemType = touchItem.GetItemType();
            if (touchItemType == StoreItemType.StoreItemType_Ship)
            {
                ShowDetailInfoForSelectedItem(idx);
            }
            else
            {
                if (ClientStoreItemBaseHelper.IsItemHasDetailInfo(touchItem))
                {
                    ShowDetailInfoForSelectedItem(idx);
                }
                else
                {
                    OnItemListClick(idx);
                }
            }

        }

        /// <summary>
        /// The share button sits on the info panel, which UpdateSelectedItemSingleInfoPanel hides
        /// when nothing is selected, so the selected index is set whenever this can be clicked. The
        /// chat link carries the item type and config id.
        /// </summary>
        private void OnShareButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            var item = m_cachedStoreItemList[m_selectedItemIndex];
            if (item == null)
            {
                return;
            }
            ChatLinkSendUITask.SendItemChatLink(item.GetItemType(), ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>()), m_currIntent);
        }

        /// <summary>
        /// Input is disabled and the task paused before the detail task starts. The returnable
        /// intent lets the detail task come back here, and OnResume then re-enables input. The
        /// background manager is passed on so the detail screen can share the background.
        /// </summary>
        private void ShowDetailInfoForSelectedItem(int idx)
        {
            EnableUIInput(false);
            var itemInfoList = m_cachedStoreItemList[idx];
            Pause();
            ItemDetailInfoUITask itemInfoTask = ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(
                itemInfoList, CurrentIntent, m_backgroundManager);
            if (itemInfoTask == null)
            {
                Debug.LogError("Start ItemDetailInfoUITask fail");
            }
        }

        /// <summary>
        /// Checks run in order and each can stop the jump: the item must be a blueprint, the
        /// produce function must be open, the character must be with the mother ship, and the tech
        /// dependence must hold. If the produce task fails to start, this task resumes so the store
        /// stays usable.
        /// </summary>
        public void OnGoProduceButtonClick(UIControllerBase uCtl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            ILBStoreItemClient item = m_cachedStoreItemList[m_selectedItemIndex];

            ConfigDataProduceBlueprintInfo bluePrint = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
            if (bluePrint == null)
            {
                return;
            }
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerContext.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Produce))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Produce);
                return;
            }
            if (!playerContext.GetLBCharacter().IsStayWithMotherShip())
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OnlyOperateInMotherShip));
                return;
            }
            bool techDepenceValid = StoreItemUIHelper.CheckCurrItemTechDependence(item.GetItemType(), item.GetConfigInfo<object>());
            if (techDepenceValid)
            {
                // The selection is cleared and RefreshSeletecItem is set on the intent. When
                // ProduceUITask returns, InitPipeLineStateFromUIIntent queues an info panel
                // update, which hides the panel for the -1 selection.
                m_selectedItemIndex = -1;
                ((UIIntentCustom)m_currIntent).SetParam(ParamKey_RefreshSeletecItem, true);
                m_itemListCtrl.SetAllActiveItemUnselect();
                //jump to other task , pause it
                Pause();
                LeaveCurrBackGround();
                //jump to produceUITask
                UIIntentReturnable toProduceIntent = new UIIntentReturnable(m_currIntent, "ProduceUITask");
                // The produce task gets the blueprint id, auto mode, the blueprint's bind state
                // and the captain from GetMaxEffectCaptainForProduce for this blueprint.
                toProduceIntent.SetParam("BlueprintId", bluePrint.ID);
                toProduceIntent.SetParam("IsAutoSetBlueprintMode", true);
                toProduceIntent.SetParam("SelectBluePrintBindState", item.IsBind());
                toProduceIntent.SetParam("AssistCaptainInsId", TechUpgradeChooseCaptainUITask.GetMaxEffectCaptainForProduce(bluePrint.ID));

                var task = UIManager.Instance.StartUITask(toProduceIntent, true);
                if (task == null)
                {
                    Debug.LogError("Start ProduceUITask Fail");
                    Resume();
                }
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1484);
            }
        }

        /// <summary>
        /// Shows the blueprint's product, not the blueprint itself. A FakeLBStoreItem is built from
        /// the product's config id and type, so the detail task can take it like a store item.
        /// </summary>
        public void OnItemPreviewButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            ILBStoreItemClient item = m_cachedStoreItemList[m_selectedItemIndex];
            ConfigDataProduceBlueprintInfo bluePrint = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
            if (bluePrint == null)
            {
                return;
            }
            Pause();
            FakeLBStoreItem fakeItem = new FakeLBStoreItem(new ItemInfo()
            {
                m_configId = bluePrint.ProductId,
                m_type = bluePrint.ProductType
            });
            ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(fakeItem, CurrentIntent, m_backgroundManager);
        }

        /// <summary>
        /// When the player context is null the function-open check is skipped and the jump goes
        /// ahead. Leaving the background before starting the crack task matches the produce and
        /// hangar jumps.
        /// </summary>
        public void OnGoToCrackButtonClick(UIControllerBase uCtl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null && !playerContext.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Crack))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Crack);
                return;
            }
            Pause();
            LeaveCurrBackGround();
            CrackManagerUITask.StartCrackUITask(m_currIntent);
        }

        /// <summary>
        /// Sends a use request for one unit of the selected item directly. It skips the
        /// hired-captain limit check and the count dialog of UseSelectedItem.
        /// </summary>
        public void OnUseButtonClick_ForceUseOne(Action<bool> onEnd)
        {
            ILBStoreItemClient item = m_cachedStoreItemList[m_selectedItemIndex];
            SendStoreItemUseReq(item, onEnd);
        }

        /// <summary>
        /// Goes through UseSelectedItem with no callback, so the count dialog and the captain limit
        /// check apply.
        /// </summary>
        protected void OnUseButtonClick(UIControllerBase uCtl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            UseSelectedItem(null);
        }

        /// <summary>
        /// The currency helper gets the current intent so it can return here; this task pauses only
        /// when the helper's callback receives true.
        /// </summary>
        private void OnAddMoneyClick(CurrencyType type)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            CommonUITaskHelper.ToAddCurrency(type, CurrentIntent, ret =>
            {
                if (ret)
                {
                    Pause();
                }
            });
        }

        /// <summary>
        /// The use button is shown only for normal items (see UpdateSelectedItemSingleInfoPanel),
        /// so the normal-item config is read without a type check. With a count of 1 the request is
        /// sent at once. Otherwise a count dialog opens, and its result is handled in
        /// OnUseItemTaskClose when the dialog pauses.
        /// </summary>
        private void UseSelectedItem(Action<bool> onEnd)
        {
            if (m_selectedItemIndex == -1)
            {
                return;
            }

            var item = m_cachedStoreItemList[m_selectedItemIndex];
            var normalItemType = item.GetConfigInfo<ConfigDataNormalItemInfo>().NormalItemType;
            //如果是招募许可证，这且已招募的船长数量>=最大上限，则提示船员数量已达到上限，请淘汰船员后再使用许可证
            if (normalItemType == NormalItemType.NormalItemType_HiredCaptainAdd)
            {
                // For example, with 100 hired captains the use is refused with an error-code tip,
                // while 99 lets it go ahead.
                if (100 <= PlayerCtx.GetLBHiredCaptainManagement().GetCaptainList().Count)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1320);
                    return;
                }
            }

            if (item.GetItemCount() == 1)
            {
                SendStoreItemUseReq(item, onEnd);
            }
            else
            {
                var useCountTask = CommonItemUseUITask.StartCommonItemUseUITask(item, onEnd);
                if (useCountTask != null)
                {
                    useCountTask.EventOnPause += OnUseItemTaskClose;
                }
            }
        }

        /// <summary>
        /// Always asks to use one unit. On a network error only onEnd(false) runs. A non-zero ack
        /// result is logged and shown as an error-code tip before onEnd(false). On success the
        /// reward popup opens, then explore tickets jump to the action plan, which takes over
        /// onEnd. Other item types re-run the pipeline with the current intent to show the new
        /// store contents.
        /// </summary>
        private void SendStoreItemUseReq(ILBStoreItemClient item, Action<bool> onEnd)
        {
            StoreItemUseReqNetTask reqTask = new StoreItemUseReqNetTask(item.GetStoreItemIndex(), 1);
            // The item type is read before sending, so the callback uses the type the item had at
            // request time.
            NormalItemType itemType = item.GetConfigInfo<ConfigDataNormalItemInfo>().NormalItemType;
            reqTask.EventOnStop += (Task task) =>
            {
                var returnTask = task as StoreItemUseReqNetTask;
                if (returnTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                if (returnTask.AckResult != 0)
                {
                    Debug.LogError(string.Format("StoreItemUseReqNetTask error: returnTask.AckResult = {0}", returnTask.AckResult));
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.AckResult);
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                ShowGetResultItemCurrencyPopupwindow(returnTask.StoreItemUpdateInfoList, returnTask.CurrencyUpdateInfoList);
                if (ShowExploreTicketCallback(itemType, onEnd) == false)
                {
                    StartUpdatePipeLine(m_currIntent);
                }
            };
            reqTask.Start();
        }

        /// <summary>
        /// Subscribed to the count dialog's pause event. It unsubscribes first so the same dialog
        /// is not processed twice, then follows the same path as a single use, using the dialog's
        /// result lists and its confirm callback.
        /// </summary>
        protected void OnUseItemTaskClose(Task task)
        {
            CommonItemUseUITask useTask = task as CommonItemUseUITask;
            if (useTask == null)
            {
                return;
            }
            useTask.EventOnPause -= OnUseItemTaskClose;
            ShowGetResultItemCurrencyPopupwindow(useTask.UseResultItemList, useTask.UseResultCurrencyList);
            if (ShowExploreTicketCallback(useTask.CurrNormalItemType, useTask.m_onConfirmCallbackEnd) == false)
            {
                StartUpdatePipeLine(m_currIntent);
            }
        }

        /// <summary>
        /// Returns true only for explore tickets: this task pauses and the action plan opens for
        /// the last puzzle quest instance, with this intent to return to. The wrapper resumes this
        /// task when the action plan ends with false, and always forwards the result to onEnd.
        /// Callers skip their own pipeline refresh when this returns true.
        /// </summary>
        private bool ShowExploreTicketCallback(NormalItemType itemType, Action<bool> onEnd = null)
        {
            if (itemType == NormalItemType.NormalItemType_ExploreTicket)
            {
                //jump to other task , pause it
                Pause();

                UIIntent currIntent = CurrentIntent;
                int puzzleGameQuestId = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBQuest().GetlastPuzzleGameQuestInstanceId();
                Action<bool> onCancel = res => { if (!res) Resume(); if (onEnd != null) { onEnd(res); } };
                var backgroundManager = m_backgroundManager;
                ActionPlanManagerUITask.StartActionPlanUITaskWithQuestInstanceId(currIntent, puzzleGameQuestId, onCancel, false,backgroundManager);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// No window opens when both lists are empty, and m_getItemWindowUITask then keeps its old
        /// value. The returned task's events are cleared before this task's two handlers are
        /// attached, so earlier subscriptions do not pile up. A start result of another type gives
        /// null through the cast and attaches nothing.
        /// </summary>
        private void ShowGetResultItemCurrencyPopupwindow(List<StoreItemUpdateInfo> UseResultItemList, List<CurrencyUpdateInfo> UseResultCurrencyList)
        {
            if (UseResultItemList.Count > 0 || UseResultCurrencyList.Count > 0)
            {
                m_getItemWindowUITask = GetOrUnLoadItemWindowUITask.StartGetOrUnLoadItemWindowUITask(
                UseResultItemList, UseResultCurrencyList, m_currIntent) as GetOrUnLoadItemWindowUITask;
                if (m_getItemWindowUITask != null)
                {
                    m_getItemWindowUITask.UnregistAllEvent();
                    m_getItemWindowUITask.EventOnGetOrUnloadItemWindowEnterAnotherTask += OnGetItemWindowUITaskEnterAnotherTask;
                    m_getItemWindowUITask.EventOnGetOrUnloadItemWindowReturnToPreTask += OnGetOrUnloadItemWindowReturnToPreTask;
                }
            }
        }

        /// <summary>
        /// Opens the detail task for the currently selected item, the same path a 3D touch takes
        /// for items with detail info.
        /// </summary>
        private void OnItemDetailInfoButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnItemWatchButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            ShowDetailInfoForSelectedItem(m_selectedItemIndex);
        }

        /// <summary>
        /// Looks for the first empty hangar slot (a null entry). For example, a hangar list of
        /// [ship, null, null] gives slot 1, while a full list leaves -1, which shows an error-code
        /// tip. The selected ship's instance id and the slot are sent in the unpack request; a
        /// network error ends the callback with nothing done.
        /// </summary>
        private void OnPutInButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnPutInShipButtonClick");
            // 判断是否有可用停泊位
            int hangarIndex = -1;
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var shipHangarClient = playerContext.GetLBShipHangars() as LogicBlockShipHangarsClient;
            var hangarShipList = shipHangarClient.GetShipHangarList();
            for (int i = 0; i < hangarShipList.Count; ++i)
            {
                if (hangarShipList[i] == null)
                {
                    hangarIndex = i;
                    break;
                }
            }
            // 停泊
            ulong shipInstanceId = 0;
            if (m_selectedItemIndex == -1)
            {
                Debug.LogError("Current SelectedItem Index -1");
                return;
            }
            shipInstanceId = m_cachedStoreItemList[m_selectedItemIndex].GetInstanceId();
            if (hangarIndex == -1)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-206);
                return;
            }
            HangarUnpackShipReqNetTask taskNet = new HangarUnpackShipReqNetTask(hangarIndex, shipInstanceId);
            taskNet.EventOnStop += (Task task) =>
            {
                var returnTask = task as HangarUnpackShipReqNetTask;
                if (returnTask.IsNetworkError)
                {
                    return;
                }
                if (returnTask != null && returnTask.Result == 0)
                {
                    // After a successful unpack the store jumps to ShipHangarUITask in overview
                    // mode, with a full refresh and the new slot selected. The selection is
                    // cleared and RefreshSeletecItem is set, so the info panel is hidden when the
                    // hangar returns here.
                    EnableUIInput(false);
                    m_selectedItemIndex = -1;
                    ((UIIntentCustom)m_currIntent).SetParam(ParamKey_RefreshSeletecItem, true);
                    //jump to other task , pause it
                    Pause();
                    LeaveCurrBackGround();
                    //jump to other
                    UIIntentReturnable assignIntent = new UIIntentReturnable(m_currIntent, "ShipHangarUITask", ShipHangarUITask.ShipListOverviewMode);
                    assignIntent.SetParam(ShipHangarUITask.ParamKey_ShipListRefreshMode, ShipHangarUITask.ShipListRefreshMode_RefreshAll);
                    assignIntent.SetParam(ShipHangarUITask.ParamKey_SelectHangarShipIndex, hangarIndex);

                    Task shipHangarTask = UIManager.Instance.StartUITask(assignIntent, true);
                    if (shipHangarTask == null)
                    {
                        Debug.LogError("Start ShipHangarUITask fail");
                    }
                }
                else
                {
                    Debug.LogError("ShipHangarAssignUITask:: StartHangarUnpackShipReq      failed code:" + returnTask.Result);
                }
            };
            taskNet.Start();
        }

        /// <summary>
        /// The reward window raises this when it hands control to another task; this task pauses
        /// only when the window asks for it.
        /// </summary>
        private void OnGetItemWindowUITaskEnterAnotherTask(bool needPause)
        {
            if (needPause)
            {
                Pause();
            }
        }

        /// <summary>
        /// Once the window returns to this task, the reference is dropped so OnResume does not
        /// resume the window again.
        /// </summary>
        private void OnGetOrUnloadItemWindowReturnToPreTask()
        {
            //pass command to another task , so unregist this event first 
            m_getItemWindowUITask.UnregistAllEvent();
            m_getItemWindowUITask = null;
        }

        /// <summary>
        /// Marks the selected item for refresh and pauses only if the tech upgrade UI actually
        /// started; otherwise the store stays active.
        /// </summary>
        private void OnGotoTechButtonClick(int techId)
        {
            if (TechUIHelper.StartTechUpgradeUIById(techId, CurrentIntent, m_backgroundManager))
            {
                ((UIIntentCustom)CurrentIntent).SetParam(ParamKey_RefreshSeletecItem, true);
                Pause();
            }
        }

        /// <summary>
        /// Chooses the panel's button mode from the item type. Ships get move-to-hangar and detail,
        /// blueprints get preview and produce, and crack boxes get go-to-crack. Normal items of the
        /// listed usable types get Use. Everything else gets detail only when detail info exists,
        /// otherwise no buttons. With no selection the panel is hidden, so none of its buttons can
        /// act on index -1.
        /// </summary>
        private void UpdateSelectedItemSingleInfoPanel()
        {
            if (m_selectedItemIndex != -1)
            {
                m_itemInfoCtrl.gameObject.SetActive(true);
                var itemInfo = m_cachedStoreItemList[m_selectedItemIndex];
                bool techDepenceValid = true;
                switch (itemInfo.GetItemType())
                {
                    case StoreItemType.StoreItemType_Ship:
                        m_itemInfoCtrl.SetItemInfoUIMode(ItemSimpleInfoUIController.ItemInfoUIMode.MoveToHangarAndDetail,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Down);
                        break;
                    case StoreItemType.StoreItemType_ProduceBlueprint:
                        m_itemInfoCtrl.SetItemInfoUIMode(ItemSimpleInfoUIController.ItemInfoUIMode.PreviewAndProduce,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Down);
                        techDepenceValid = StoreItemUIHelper.CheckCurrItemTechDependence(itemInfo.GetItemType(), itemInfo.GetConfigInfo<object>());
                        break;
                    case StoreItemType.StoreItemType_CrackBox:
                        m_itemInfoCtrl.SetItemInfoUIMode(ItemSimpleInfoUIController.ItemInfoUIMode.GoToCrack,
                            ItemSimpleInfoUIController.ItemInfoButtonPosition.Down);
                        break;
                    case StoreItemType.StoreItemType_Normal:
                        //seperate "Normal"items into "Use" and "OnlyDetail"
                        ConfigDataNormalItemInfo itemInfoData = itemInfo.GetConfigInfo<ConfigDataNormalItemInfo>();
                        if (itemInfoData.NormalItemType == NormalItemType.NormalItemType_UsableBox
                            || itemInfoData.NormalItemType == NormalItemType.NormalItemType_ZipMineral
                            || itemInfoData.NormalItemType == NormalItemType.NormalItemType_ExploreTicket
                            || itemInfoData.NormalItemType == NormalItemType.NormalItemType_ManualScanProbe
                            || itemInfoData.NormalItemType == NormalItemType.NormalItemType_DelegateScanProbe
                            || itemInfoData.NormalItemType == NormalItemType.NormalItemType_HiredCaptainAdd
                            || itemInfoData.NormalItemType == NormalItemType.NormalItemType_PVPScanProbe
                            || itemInfoData.NormalItemType == NormalItemType.NormalItemType_PlayerExpAdd)
                        {
                            m_itemInfoCtrl.SetItemInfoUIMode(ItemSimpleInfoUIController.ItemInfoUIMode.Use, ItemSimpleInfoUIController.ItemInfoButtonPosition.Down);
                        }
                        else
                        {
                            if (ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemInfo))
                            {
                                m_itemInfoCtrl.SetItemInfoUIMode(ItemSimpleInfoUIController.ItemInfoUIMode.OnlyDetail,
                                    ItemSimpleInfoUIController.ItemInfoButtonPosition.Down);
                            }
                            else
                            {
                                m_itemInfoCtrl.SetItemInfoUIMode(ItemSimpleInfoUIController.ItemInfoUIMode.NoButton,
                                    ItemSimpleInfoUIController.ItemInfoButtonPosition.Down);
                            }
                        }
                        break;
                    default:
                        if (ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemInfo))
                        {
                            m_itemInfoCtrl.SetItemInfoUIMode(ItemSimpleInfoUIController.ItemInfoUIMode.OnlyDetail,
                                ItemSimpleInfoUIController.ItemInfoButtonPosition.Down);
                        }
                        else
                        {
                            m_itemInfoCtrl.SetItemInfoUIMode(ItemSimpleInfoUIController.ItemInfoUIMode.NoButton,
                                ItemSimpleInfoUIController.ItemInfoButtonPosition.Down);
                        }
                        break;
                }
                m_itemInfoCtrl.ShowBlackBackGround(false);
                m_itemInfoCtrl.UpdateItemInfo(itemInfo, m_dynamicResCacheDict, true, true, true);
            }
            else
            {
                m_itemInfoCtrl.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The enum value is cast to int and checked against the current pipeline context.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// <summary>
        /// Adds the enum value, cast to int, to the current pipeline context's update mask; later
        /// pipeline steps read it through IsPipelineStateMaskNeedUpdate.
        /// </summary>
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// RefreshItemList resets the filter and the selection and queues a full rebuild; otherwise
        /// RefreshSeletecItem queues only an info panel update. Both flags are written back to
        /// false, so a later resume with the same intent does not repeat the reset. The filter
        /// reset happens before InitRepatableUserGuideData, so the fixed tab the guide sets is not
        /// wiped. The intent must be a UIIntentCustom, since there is no null check here.
        /// </summary>
        protected void InitPipeLineStateFromUIIntent(UIIntent intent)
        {
            var customIntent = intent as UIIntentCustom;
            bool refreshItemList = customIntent.GetStructParam<bool>(ParamKey_RefreshItemList);
            if (refreshItemList)
            {
                m_selectedItemIndex = -1;
                EnablePipelineStateMask(PipeLineStateMaskType.IsItemFilterChanged);
                EnablePipelineStateMask(PipeLineStateMaskType.IsDropdownChanged);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                m_itemStoreFilter.ResetState();
            }
            else
            {
                if (customIntent.GetStructParam<bool>(ParamKey_RefreshSeletecItem))
                {
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                }
            }
            m_backgroundManager = customIntent.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
            customIntent.SetParam(ParamKey_RefreshItemList, false);
            customIntent.SetParam(ParamKey_RefreshSeletecItem, false);
            InitRepatableUserGuideData(intent);
        }

        /// <summary>
        /// Tells the background manager this task is leaving before a jump; OnResume calls
        /// OnReEnterBackground with the same task name.
        /// </summary>
        private void LeaveCurrBackGround()
        {
            if (m_backgroundManager != null)
            {
                m_backgroundManager.OnLeaveBackground(TaskName);
            }
        }

        /// <summary>
        /// Shorthand for the game's player context cast to ProjectXPlayerContext; it is null if the
        /// context is of another type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
        //------------------------------------
        //data define
        protected override LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }
        protected override UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }
        /// <summary>
        /// Other tasks set these keys on an intent back to this task to ask for a full list reset
        /// or just a selected-item refresh; InitPipeLineStateFromUIIntent reads and clears them.
        /// </summary>
        public static string ParamKey_RefreshItemList = "RefreshItemList";
        public static string ParamKey_RefreshSeletecItem = "RefreshSeletecItem";

        /// <summary>
        /// Key under which the intent carries the IUIBackgroundManager; it is read on every start
        /// and resume.
        /// </summary>
        public const string ParamKey_BackgroundManager = "BackgroundManager";

        /// <summary>
        /// Shared by CollectResPathForReserve and the MainLayer description, so both refer to the
        /// same prefab.
        /// </summary>
        protected static string ItemStoreUIPrefabAssetPath =
            "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/ItemStore/ItemStoreUIPrefab.prefab";

        /// <summary>
        /// Each value is cast to int and handed to the pipeline context; the six values are 0 to 5
        /// in declaration order.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsRefreshAllItem,
            IsRefreshSingleItem,
            IsUpdateSelectItemSimpleInfo,
            IsNeedLoadDynamicRes,
            IsItemFilterChanged,
            IsDropdownChanged,
        }



        /// <summary>
        /// One layer named MainLayer, built from the store prefab; MainLayer in the methods above
        /// refers to it.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc(){m_layerName = "MainLayer",m_uiPrefabResPath = ItemStoreUIPrefabAssetPath}
            };

        /// <summary>
        /// The controller is found by type name with no separate file path; InitAllUIControllers
        /// reads it as the first entry of m_uiCtrlArray.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
            {
            //main layer controller
                new UIControllerDesc(){m_layerName = "MainLayer", m_ctrlFilePath = null, m_ctrlTypeName = typeof(ItemStoreUIController).Name}
            };

        //child task
        private GetOrUnLoadItemWindowUITask m_getItemWindowUITask = null;

        //task data
        private ItemStoreDefaultUIFilter m_itemStoreFilter = new ItemStoreDefaultUIFilter();
        /// <summary>
        /// The three controllers stay null until InitAllUIControllers has run, which is why OnStop
        /// and GetFirstExploreTicketItem null-check them.
        /// </summary>
        private ItemStoreUIController m_itemStoreUICtrl;
        private ItemStoreListUIController m_itemListCtrl;
        private ItemSimpleInfoUIController m_itemInfoCtrl;
        /// <summary>
        /// True only between the start of UpdateView and ClearContextOnUpdateViewEnd.
        /// </summary>
        private bool m_isDuringUpdateView;

        //cache
        private List<ILBStoreItemClient> m_cachedStoreItemList;
        /// <summary>
        /// Store update time the cache was built from; it starts as DateTime.MinValue so the first
        /// pipeline always rebuilds.
        /// </summary>
        private DateTime m_cacheUpdateTime;
        /// <summary>
        /// Index into m_cachedStoreItemList, with -1 meaning no selection; every rebuild in
        /// UpdateDataCache sets it to -1.
        /// </summary>
        private int m_selectedItemIndex;
        /// <summary>
        /// Read from the intent on each start and resume and passed on to the tasks this one opens.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;

        // 新手引导相关
        public const string TaskName = "ItemStoreUITask";
        /// <summary>
        /// Target item of the guided flow; null when no guide is running.
        /// </summary>
        private ILBStoreItemClient m_selectItem = null;
        private bool m_isRepeatableUserGuide = false;
        private const string ParamKeySelectedItem = "SelectedItem";
        private const string ParamKeyIsRepatebleUserGuide = "IsRepatebleUserGuide";
        /// <summary>
        /// Current step of the guided flow; StopRepeatableUserGuide puts it back to Start.
        /// </summary>
        private ItemStoreRepeatableState m_currRepeatableState = ItemStoreRepeatableState.Start;

        /// <summary>
        /// Steps advance one at a time in declaration order through SetUserGuideToNextStep, and End
        /// resets the flow.
        /// </summary>
        internal enum ItemStoreRepeatableState
        {
            Start,
            SelectItem,
            UseItemButtonClick,
            End // 终态，必须放在最后
        };

        /// <summary>
        /// Builds a returnable intent with the guide flag, the item, a full list refresh and the
        /// background manager. On start, the list is reset, fixed to the item's tab, and the guide
        /// selects the item and points at its use button.
        /// </summary>
        public static UITaskBase StartItemStoreUITaskWithItem(UIIntent returnIntent, ILBStoreItemClient item, IUIBackgroundManager backgroundManager = null)
        {
            var task = new UIIntentReturnable(returnIntent, TaskName);
            task.SetParam(ParamKeyIsRepatebleUserGuide, true);
            task.SetParam(ParamKeySelectedItem, item);
            task.SetParam(ParamKey_RefreshItemList, true);
            task.SetParam(ParamKey_BackgroundManager, backgroundManager);
            return UIManager.Instance.StartUITask(task, true);
        }

        /// <summary>
        /// The guide parameters are cleared on the intent after reading, so a later resume with the
        /// same intent does not run the guide again. Fixing the filter to the item's tab makes sure
        /// the item is in the rebuilt list.
        /// </summary>
        private void InitRepatableUserGuideData(UIIntent intent)
        {
            var customIntent = intent as UIIntentCustom;
            if (customIntent != null)
            {
                m_isRepeatableUserGuide = customIntent.GetStructParam<bool>(ParamKeyIsRepatebleUserGuide);
                if (!m_isRepeatableUserGuide)
                {
                    return;
                }
                m_selectItem = customIntent.GetClassParam<ILBStoreItemClient>(ParamKeySelectedItem);
                customIntent.SetParam(ParamKeyIsRepatebleUserGuide, false);
                customIntent.SetParam(ParamKeySelectedItem, null);
                m_itemStoreFilter.SetFixedItemType(GetItemStoreTabTypeFromItem(m_selectItem));
            }
        }

        /// <summary>
        /// Skipped, and the state reset, when another guide is running or there is no target item.
        /// Otherwise the first step is deferred with ExecAfterTicks instead of running inside the
        /// current update.
        /// </summary>
        private void StartRepeatableUserGuide()
        {
            if (UserGuideUITask.IsInUserGuide() || m_selectItem == null)
            {
                StopRepeatableUserGuide();
                return;
            }
            ExecAfterTicks(SetUserGuideToNextStep);
        }

        /// <summary>
        /// Moves exactly one step forward; End has no case, so nothing happens once the flow is
        /// finished.
        /// </summary>
        private void SetUserGuideToNextStep()
        {
            switch (m_currRepeatableState)
            {
                case ItemStoreRepeatableState.Start:
                    GoToUserGuideStateForItemStore(ItemStoreRepeatableState.SelectItem);
                    break;
                case ItemStoreRepeatableState.SelectItem:
                    GoToUserGuideStateForItemStore(ItemStoreRepeatableState.UseItemButtonClick);
                    break;
                case ItemStoreRepeatableState.UseItemButtonClick:
                    GoToUserGuideStateForItemStore(ItemStoreRepeatableState.End);
                    break;
            }
        }

        /// <summary>
        /// SelectItem finds the target by store item index rather than by reference, because the
        /// cached list was rebuilt from the store. If the item is missing the guide stops;
        /// otherwise it is clicked, with the guide's callback. UseItemButtonClick opens the guide
        /// overlay on the use button, and its callback advances the flow.
        /// </summary>
        private void GoToUserGuideStateForItemStore(ItemStoreRepeatableState state)
        {
            m_currRepeatableState = state;
           
            switch (state)
            {
                case ItemStoreRepeatableState.SelectItem:
                    {
                        int selectIndex = -1;
                        for (int i = 0; i < m_cachedStoreItemList.Count; ++i)
                        {
                            if (m_cachedStoreItemList[i].GetStoreItemIndex() == m_selectItem.GetStoreItemIndex())
                            {
                                selectIndex = i;
                                break;
                            }
                        }
                        if (selectIndex < 0)
                        {
                            StopRepeatableUserGuide();
                        }
                        else
                        {
                            OnItemListClickImp(selectIndex, OnClickReturn4RepeatableUserGuide);
                        }
                        break;
                    }
                case ItemStoreRepeatableState.UseItemButtonClick:
                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera, m_itemInfoCtrl.UseButton.transform as RectTransform,
                        OnClickReturn4RepeatableUserGuide, true);
                    break;
                case ItemStoreRepeatableState.End:
                    StopRepeatableUserGuide();
                    break;
            }
        }

        /// <summary>
        /// Callback for both guided steps: false ends the flow, true defers the next step by some
        /// ticks.
        /// </summary>
        private void OnClickReturn4RepeatableUserGuide(bool result)
        {
            if (!result)
            {
                StopRepeatableUserGuide();
            }
            else
            {
                ExecAfterTicks(SetUserGuideToNextStep);
            }
        }

        /// <summary>
        /// Resets all guide state, so a later StartItemStoreUITaskWithItem starts again from the
        /// first step.
        /// </summary>
        private void StopRepeatableUserGuide()
        {
            m_currRepeatableState = ItemStoreRepeatableState.Start;
            m_isRepeatableUserGuide = false;
            m_selectItem = null;
        }

        /// <summary>
        /// Maps an item to the tab that lists it. Equipment in a slot other than Middle or Low,
        /// ships of an unlisted ship type, and unlisted item types all fall through to All. For
        /// example, DroneAmmo gives Ammo, a normal item of type ZipMineral gives Material, and any
        /// other normal item gives Other.
        /// </summary>
        protected ItemStoreListUIController.ItemStoreTabType GetItemStoreTabTypeFromItem(ILBStoreItemClient item)
        {
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_Weapon:
                    return ItemStoreListUIController.ItemStoreTabType.Weapon;
                case StoreItemType.StoreItemType_NormalAmmo:
                case StoreItemType.StoreItemType_DroneAmmo:
                case StoreItemType.StoreItemType_MissileAmmo:
                    return ItemStoreListUIController.ItemStoreTabType.Ammo;
                case StoreItemType.StoreItemType_Equip:
                    var equipInfo = item.GetConfigInfo<ConfigDataShipEquipInfo>();
                    if (equipInfo.SlotType == ShipEquipSlotType.ShipEquipSlotType_Middle)
                    {
                        return ItemStoreListUIController.ItemStoreTabType.Device;
                    }
                    else if (equipInfo.SlotType == ShipEquipSlotType.ShipEquipSlotType_Low)
                    {
                        return ItemStoreListUIController.ItemStoreTabType.Component;
                    }
                    break;
                case StoreItemType.StoreItemType_Ship:
                    var shipInfo = item.GetConfigInfo<ConfigDataSpaceShipInfo>();
                    switch (shipInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                        case ShipType.ShipType_Destroyer:
                        case ShipType.ShipType_Cruiser:
                        case ShipType.ShipType_BattleCruiser:
                        case ShipType.ShipType_BattleShip:
                            return ItemStoreListUIController.ItemStoreTabType.SpaceShip;
                    }
                    break;
                case StoreItemType.StoreItemType_Chip:
                    return ItemStoreListUIController.ItemStoreTabType.Chip;
                case StoreItemType.StoreItemType_Mineral:
                    return ItemStoreListUIController.ItemStoreTabType.Material;
                case StoreItemType.StoreItemType_FeatsBook:
                    return ItemStoreListUIController.ItemStoreTabType.FeatsBook;
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    return ItemStoreListUIController.ItemStoreTabType.BluePrint;
                case StoreItemType.StoreItemType_CrackBox:
                    return ItemStoreListUIController.ItemStoreTabType.CrackBox;
                case StoreItemType.StoreItemType_QuestItem:
                    return ItemStoreListUIController.ItemStoreTabType.Other;
                case StoreItemType.StoreItemType_Normal:
                    var normalItemInfo = item.GetConfigInfo<ConfigDataNormalItemInfo>();
                    if (normalItemInfo.NormalItemType == NormalItemType.NormalItemType_ZipMineral)
                    {
                        return ItemStoreListUIController.ItemStoreTabType.Material;
                    }
                    else
                    {
                        return ItemStoreListUIController.ItemStoreTabType.Other;
                    }
            }

            return ItemStoreListUIController.ItemStoreTabType.All;
        }
    }
}
