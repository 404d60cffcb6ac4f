/*
 * Runs a black-market shop page in two modes: a resource shop with personal and guild categories,
 * and a second mode with four item categories, each filled from config shop entries.
 * StartTaskWithPrepare builds an intent, PrepareForStartOrResume fetches guild money when needed,
 * and OnStart or OnResume turn one-shot intent flags into pipeline mask bits. UpdateDataCache
 * picks the category set and item list, CollectAllDynamicResForLoad gathers icons, and UpdateView
 * applies show, hide, category and selection changes according to those bits. Category clicks,
 * item clicks and purchases set mask bits and rerun the pipeline. Page switching, pausing of the
 * surrounding manager page and money refresh are handed to the host through three events.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 资源商店页面
    /// </summary>
    public class BlackMarketResourceShopUITask : UITaskBase
    {
        public BlackMarketResourceShopUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// 从外部请求切换到另外的Task
        /// </summary>
        public event Action<Action<UIIntent>> EventOnRequestSwitchTask;
        /// <summary>
        /// 请求暂停黑市管理页面
        /// </summary>
        public event Action<Action, bool> EventOnRequestBlackMarketManagerUIPause;
        /// <summary>
        /// 请求刷新公会货币
        /// </summary>
        public event Action EventOnRequestRefreshMoneyInfo;

        /// <summary>
        /// Builds a resource-shop intent and starts the task with a prepare step. IsHide and
        /// IsPlayAniImmedite are both set, so the first pipeline hides the main panel without
        /// animation delay; ShowBlackMarkResourceShop later reuses the same intent to reveal it.
        /// The default item type keeps its _Max default unless the caller passes one.
        /// </summary>
        public static void StartTaskWithPrepare(
            ResourceShopItemCategory category,
            Action<bool> onPrepareEnd,
            Action onResLoadEnd = null,
            Action<bool> onPipelineEnd = null,
            ILBItem defaultItem = null,
            BlackMarketShopItemType defaultItemType = BlackMarketShopItemType.BlackMarketShopItemType_Max)
        {
            UIIntentCustom intent = new UIIntentCustom(typeof(BlackMarketResourceShopUITask).Name, ModeResourceShop);
            intent.SetParam(ParamKeyShopCategory, category);
            intent.SetParam(ParamKeyDefaultSelectItem, defaultItem);
            // Stored as an int because SetDefaultSelectItem and ShowBlackMarkResourceShop read it
            // back with GetStructParam<int> and compare it numerically.
            intent.SetParam(ParamKeyDefaultSelectItemType, (int)defaultItemType);
            intent.SetParam(ParamKeyIsHide, true);
            intent.SetParam(ParamKeyIsPlayAniImmedite, true);
            // The prepare callback, result-load callback and pipeline callback are all forwarded,
            // so callers can wait for the guild money request made in PrepareData4ResourceShop.
            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, false, onPipelineEnd, onResLoadEnd);
        }

        /// <summary>
        /// Registers the resource-shop mode together with the IrShop mode name;
        /// PrepareForStartOrResume and UpdateDataCache both branch on these two constants.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            this.RegisterModesDefine(
                ModeResourceShop,
                new string[]
                {
                    ModeIrShop
                });
        }

        /// <summary>
        /// Preparation is chosen by the intent's target mode, before the pipeline runs.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            switch (intent.TargetMode)
            {
                case ModeIrShop:
                    this.PrepareData4IrShop(intent, onPrepareEnd);
                    break;
                case ModeResourceShop:
                    this.PrepareData4ResourceShop(intent, onPrepareEnd);
                    break;
            }
        }

        /// <summary>
        /// The IrShop mode needs no server data, so it reports success at once.
        /// </summary>
        protected void PrepareData4IrShop(UIIntent intent, Action<bool> onPrepareEnd)
        {
            if (onPrepareEnd != null)
            {
                onPrepareEnd(true);
            }
        }

        /// <summary>
        /// When the player's guild shop is usable, the guild money info is requested first and
        /// onPrepareEnd is passed along, so the start waits for that reply. Otherwise preparation
        /// succeeds immediately.
        /// </summary>
        protected void PrepareData4ResourceShop(UIIntent intent, Action<bool> onPrepareEnd)
        {
            if (IsGuildResourceShopVaild())
            {
                GuildStoreUITask.SendGuildMoneyInfoReq(onPrepareEnd, true, true);
            }
            else
            {
                if (onPrepareEnd != null)
                {
                    onPrepareEnd(true);
                }
            }
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Must come before InitDataFromIntent, because the intent flags are written as mask
            // bits into this context.
            m_currPipeLineCtx = this.GetPipeLineCtx();
            this.InitDataFromIntent(intent as UIIntentCustom);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The main layer may have been popped from the scene stack while paused, so it is
            // pushed again before the view is refreshed.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            // Resume reads the intent flags the same way OnStart does, so a reused intent can
            // show, hide or refresh the page.
            this.InitDataFromIntent(intent as UIIntentCustom);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // The data cache is rebuilt on the first pipeline, on every resume, and whenever a
            // category switch was requested.
            return m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SwitchShopCategory);
        }

        protected override void UpdateDataCache()
        {
            // The mode step runs first because UpdateDataCache4ResourceShop may move the category
            // from guild to personal, and the item list below must be fetched for the final
            // category.
            switch (m_currMode)
            {
                case ModeIrShop:
                    this.UpdateDataCache4IrShop();
                    break;
                case ModeResourceShop:
                    this.UpdateDataCache4ResourceShop();
                    break;
            }
            this.UpdateShopItemList4Category();
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SwitchShopCategory))
            {
                // A category switch starts from the first item, so an index from the old list
                // cannot point past the new list's end.
                m_selectItemIndex = 0;
            }
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                // Runs after the reset above, so a default item or type passed in the intent
                // overrides index 0 on resume.
                this.SetDefaultSelectItem();
            }
        }

        /// <summary>
        /// Also shows only the personal and guild category buttons in this mode.
        /// </summary>
        protected void UpdateDataCache4ResourceShop()
        {
            m_shopItemCategorieList = m_shopItemCategories4ResourceShopMode;
            if (m_resourceShopCategory == ResourceShopItemCategory.ResourceShopItemCategory_GuildShop
                && !this.IsGuildResourceShopVaild())
            {
                // A stored guild category is replaced by personal when the guild shop is not
                // usable, for example after the player lost the permission.
                m_resourceShopCategory = ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop;
            }
        }

        protected void UpdateDataCache4IrShop()
        {
            m_shopItemCategorieList = m_shopItemCategories4IrShopMode;
        }

        protected void UpdateShopItemList4Category()
        {
            // Returns a cached list for the category, building it from config on first use.
            m_blackMarketShopItemList = this.GetShopItemListByCategory(m_resourceShopCategory);
            if (m_blackMarketShopItemList == null)
            {
                // Null only comes back for a category that GetShopItemListByCategory does not
                // handle.
                Debug.LogError("BlackMarketResourceShopUITask error: m_blackMarketShopItemList == null 4 Category:"
                    + m_resourceShopCategory);
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Loading runs on the first pipeline, or when PrepareShopItemListByCategory has just
            // built a new category list whose icons may not be cached yet.
            return m_currPipeLineCtx.m_isInitPipeLine
                || this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.NeedUpdateDynamicRes);
        }

        /// <summary>
        /// Collects asset paths for the shop icons that this pipeline needs.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> retList = new List<string>();
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                // The shared currency and item frame icons are needed only once, so they are added
                // on the first pipeline only.
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(retList);
                StoreItemUIHelper.CollectGuildCurrecyIconResPath(retList);
                StoreItemUIHelper.CollectCurrecyIconResPath(retList);
            }
            if (m_blackMarketShopItemList != null)
            {
                foreach (var itemInfo in m_blackMarketShopItemList)
                {
                    // Each shop entry's icon comes from the config of the normal item it sells.
                    ConfigDataNormalItemInfo configDataNormalItemInfo =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemInfo.NormalItemID);
                    string normalItemIconResPath =
                        ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(
                            StoreItemType.StoreItemType_Normal,
                            configDataNormalItemInfo);
                    // Entries with no icon path are skipped rather than added as empty paths.
                    if (!string.IsNullOrEmpty(normalItemIconResPath))
                    {
                        retList.Add(normalItemIconResPath);
                    }
                }
            }
            return retList;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            // The base creates the controllers into m_uiCtrlArray, which must happen before they
            // are picked out and their events subscribed.
            base.InitAllUIControllers();

            this.AutomationInitUIControllers();

            if (m_blackMarketResourcesShopUIController != null)
            {
                m_blackMarketResourcesShopUIController.EventOnResourceShopItemFill += this.OnResourceShopItemFill;
                m_blackMarketResourcesShopUIController.EventOnResourceShopItemClick += this.OnResourceShopItemClick;
                m_blackMarketResourcesShopUIController.EventOnShopCategoryButtonClick += this.OnShopCategoryButtonClick;
                m_blackMarketResourcesShopUIController.EventOnResourceShopItemIconClick
                    += this.OnResourceShopItemIconClick;
            }
        }

        void AutomationInitUIControllers()
        {
            // Relies on the order of m_uiCtrlDescArray: index 0 is the list controller and index 1
            // is the item info controller. With fewer than two entries, both fields stay unset.
            if (m_uiCtrlArray.Length >= 2)
            {
                m_blackMarketResourcesShopUIController = m_uiCtrlArray[0] as BlackMarketResourcesShopUIController;
                m_blackMarketResourcesShopItemInfoUIController
                    = m_uiCtrlArray[1] as BlackMarketResourcesShopItemInfoUIController;
            }

            if (m_blackMarketResourcesShopItemInfoUIController != null)
            {
                // The confirm button is found by this name inside the item info controller and
                // drives OnConfirmButtonClick.
                m_blackMarketResourcesShopItemInfoUIController.SetButtonClickListener(
                    "ConfirmButton",
                    this.OnConfirmButtonClick);
            }
        }

        protected override void UpdateView()
        {
            // CanNotUpdate is set when the item detail popup moved on to another task, so the
            // first resume afterwards leaves the view as it was.
            if (m_currPipeLineCtx.m_isTaskResume && this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.CanNotUpdate))
            {
                return;
            }

            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                // The category buttons are built once, from the list chosen in UpdateDataCache.
                m_blackMarketResourcesShopUIController.InitShopCategoryList(m_shopItemCategorieList);
            }
            // Read once and applied to whichever of hide or show runs below.
            bool isPlayAniImmedite = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsPlayAniImmedite);
            // Hide is checked first, so when both flags are set in the same pass, only hiding
            // runs.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHide))
            {
                CommonUIStateEffectProcess uiProcess =
                    UIProcessFactory.CreateCommonUIStateEffectProcess(
                        UIProcess.ProcessExecMode.Parallel,
                        new UIPlayingEffectInfo[] { });
                uiProcess.AddChild(
                    m_blackMarketResourcesShopUIController.GetMainPanelShowOrHideProcess(
                        false,
                        isPlayAniImmedite,
                        false));
                this.PlayUIProcess(uiProcess, true, null, false);
            }
            else if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShow))
            {
                CommonUIStateEffectProcess uiProcess =
                    UIProcessFactory.CreateCommonUIStateEffectProcess(
                        UIProcess.ProcessExecMode.Parallel,
                        new UIPlayingEffectInfo[] { });
                uiProcess.AddChild(
                    m_blackMarketResourcesShopUIController.GetMainPanelShowOrHideProcess(
                        true,
                        isPlayAniImmedite,
                        false));
                this.PlayUIProcess(uiProcess, true, null, false);
            }

            // A category switch also forces SelectShopItem, so the detail panel is redrawn for the
            // newly selected item in the same pass.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SwitchShopCategory))
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.SelectShopItem);
                if (m_currMode == ModeResourceShop)
                {
                    // The guild button's enabled state is recomputed on each switch, because guild
                    // membership or permission may have changed since the last one.
                    m_blackMarketResourcesShopUIController.SetShopCategoryButtonEnable(
                        ResourceShopItemCategory.ResourceShopItemCategory_GuildShop,
                        IsGuildResourceShopVaild());
                }
                m_blackMarketResourcesShopUIController.SetSelectResourceShopCategory(m_resourceShopCategory);
                // Only the count is passed here; each visible cell is then filled through
                // OnResourceShopItemFill.
                m_blackMarketResourcesShopUIController.UpdateShopItemList(m_blackMarketShopItemList.Count);
                // Asks the host to redraw the money display, since the currency shown depends on
                // the category.
                RequestRefreshMoneyInfo();
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SelectShopItem))
            {
                // Redraws the visible cells so the selection highlight follows m_selectItemIndex.
                m_blackMarketResourcesShopUIController.RefreshVisibleShopItems();
                // This buy group count is nonzero only right after SetDefaultSelectItem matched an
                // item. ClearContextOnUpdateViewEnd resets it after this pass.
                var tmpSelectItemNeedBuyGroupCount = m_selectItemNeedBuyGroupCount;
                // Requires a non-empty list; m_selectItemIndex is 0 or an index that was checked
                // against this list's count.
                var tmpSelectItemInfo = m_blackMarketShopItemList[m_selectItemIndex];
                m_blackMarketResourcesShopItemInfoUIController.UpdateSelectItemInfo(
                    tmpSelectItemInfo,
                    m_dynamicResCacheDict,
                    GetCanBuyCount(tmpSelectItemInfo),
                    tmpSelectItemNeedBuyGroupCount);
            }
        }

        protected override void PostUpdateView()
        {
        }

        /// <summary>
        /// 清理Context数据
        /// </summary>
        protected override void ClearContextOnUpdateViewEnd()
        {
            base.ClearContextOnUpdateViewEnd();

            // Resetting here makes a prefilled buy count from the default selection apply to one
            // view update only; later selections pass 0.
            m_selectItemNeedBuyGroupCount = 0;
        }

        void OnShopCategoryButtonClick(ResourceShopItemCategory shopCategory)
        {
            // In resource-shop mode an unusable guild category is refused with a tip, and the
            // current selection stays.
            if (m_currMode == ModeResourceShop
                && shopCategory == ResourceShopItemCategory.ResourceShopItemCategory_GuildShop
                && !IsGuildResourceShopVaild())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildResourceShopInvalid);
                return;
            }
            // Clicking the active category does nothing; any other category reruns the pipeline
            // with SwitchShopCategory, which rebuilds the list and resets the selection.
            if (m_resourceShopCategory != shopCategory)
            {
                this.m_resourceShopCategory = shopCategory;
                this.EnablePipelineStateMask(PipeLineStateMaskType.SwitchShopCategory);
                this.StartUpdatePipeLine();
            }
        }

        void OnResourceShopItemFill(UIControllerBase itemCtrlBase)
        {
            // Called for each list cell that becomes visible. The cell's own index picks the shop
            // entry, and cells of other types are ignored.
            var itemCtrl = itemCtrlBase as BlackMarketResourcesShopItemUIController;
            if (itemCtrl == null || m_blackMarketShopItemList == null)
            {
                return;
            }
            int itemIndex = itemCtrl.GetItemIndex();
            if (m_blackMarketShopItemList.Count > itemIndex)
            {
                var tmpShopItemInfo = m_blackMarketShopItemList[itemIndex];
                itemCtrl.UpdateItem(
                    m_blackMarketShopItemList[itemIndex],
                    this.m_dynamicResCacheDict,
                    GetCanBuyCount(tmpShopItemInfo));
                // Highlights the cell only when it matches the current selection, so reused cells
                // lose any stale highlight.
                itemCtrl.SetSelect(itemIndex == this.m_selectItemIndex);
            }
            else
            {
                Debug.LogError("选中的Item出错!");
            }
        }

        void OnResourceShopItemClick(UIControllerBase itemCtrlBase)
        {
            Debug.Log("BlackMarketUITask OnResourceShopItemClick");
            // When the player is in the guild category but lacks black-market permission, the
            // click is not treated as a selection. Instead the page falls back to the personal
            // category and is rebuilt.
            if (m_currMode == ModeResourceShop
                && m_resourceShopCategory == ResourceShopItemCategory.ResourceShopItemCategory_GuildShop
                    && !GuildUIHelper.CheckGuildPermissionForBlackMarket())
            {
                m_resourceShopCategory = ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop;
                this.EnablePipelineStateMask(PipeLineStateMaskType.SwitchShopCategory);
                this.StartUpdatePipeLine();
            }
            else
            {
                var itemCtrl = itemCtrlBase as BlackMarketResourcesShopItemUIController;
                if (null == itemCtrl || m_blackMarketShopItemList == null)
                {
                    return;
                }
                int itemIndex = itemCtrl.GetItemIndex();
                // Only an index inside the current list is accepted; the selection then redraws
                // the list and detail panel through SelectShopItem.
                if (m_blackMarketShopItemList.Count > itemIndex)
                {
                    m_selectItemIndex = itemIndex;
                    this.EnablePipelineStateMask(PipeLineStateMaskType.SelectShopItem);
                    this.StartUpdatePipeLine();
                }
                else
                {
                    Debug.LogError("选中的Item出错!");
                }
            }
        }

        void OnResourceShopItemIconClick(UIControllerBase ctrlBase)
        {
            var itemCtrl = ctrlBase as BlackMarketResourcesShopItemUIController;
            // Opens a detail popup for the item behind a clicked icon.
            if (itemCtrl == null || itemCtrl.m_shopItemInfo == null)
            {
                return;
            }
            ConfigDataBlackMarketShopItemInfo shopItemInfo = itemCtrl.m_shopItemInfo;
            // Clicking the item that the open popup already shows does nothing, so the same popup
            // is not stacked again.
            if (m_itemSimpleInfoUITask != null
                && m_itemSimpleInfoUITask.IsTheSameItem(
                    StoreItemType.StoreItemType_Normal,
                    shopItemInfo.NormalItemID))
            {
                return;
            }
            FakeLBStoreItem fakeItem =
                new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, shopItemInfo.NormalItemID, false, false, 1);
            // The popup opens in "OnlyDetail" mode when the item has detail info and in "NoButton"
            // mode when it does not.
            string mode = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(fakeItem))
            {
                mode = "NoButton";
            }
            Vector3 simpleItemInfoPanelPos;
            var itemIndex = itemCtrl.GetItemIndex();
            // Cells at even indexes use one anchor position from the list controller and odd ones
            // use the other. For example, index 3 uses GetItemSimpleInfoDummyPosition(false).
            if (0 == itemIndex % 2)
            {
                simpleItemInfoPanelPos = m_blackMarketResourcesShopUIController.GetItemSimpleInfoDummyPosition(true);
            }
            else
            {
                simpleItemInfoPanelPos = m_blackMarketResourcesShopUIController.GetItemSimpleInfoDummyPosition(false);
            }             
            // The popup is started inside a host callback that supplies the intent to return to;
            // without a subscriber to EventOnRequestSwitchTask, no popup opens.
            RequestSwitchTask(
                (intent) =>
                {
                    m_itemSimpleInfoUITask =
                        ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
                            fakeItem,
                            intent,
                            true,
                            simpleItemInfoPanelPos,
                            mode,
                            ItemSimpleInfoUITask.PositionType.UseInput);
                    if (m_itemSimpleInfoUITask != null)
                    {
                        // All existing handlers on the popup are removed before this task
                        // subscribes, so only this page reacts when the popup enters another task.
                        m_itemSimpleInfoUITask.UnregisterAllEvent();
                        this.m_itemSimpleInfoUITask.EventOnEnterAnotherTask += this.OnItemSimpleInfoUITaskEnterAnotherUITask;
                    }
                });
        }

        void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            // Blocks the next resume's view update and asks the host to pause the manager page,
            // with no follow-up action.
            this.EnablePipelineStateMask(PipeLineStateMaskType.CanNotUpdate);
            this.PauseGuildInfoPanel(null);
        }

        void OnConfirmButtonClick(UIControllerBase controllerBase)
        {
            {
                // Same permission fallback as OnResourceShopItemClick: without guild black-market
                // permission, the purchase is not sent and the page switches to the personal
                // category.
                if (m_currMode == ModeResourceShop
                    && m_resourceShopCategory == ResourceShopItemCategory.ResourceShopItemCategory_GuildShop
                    && !GuildUIHelper.CheckGuildPermissionForBlackMarket())
                {
                    m_resourceShopCategory = ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop;
                    this.EnablePipelineStateMask(PipeLineStateMaskType.SwitchShopCategory);
                    this.StartUpdatePipeLine();
                }
                else
                {
                    var itemCtrl = controllerBase as BlackMarketResourcesShopItemInfoUIController;
                    if (null == itemCtrl)
                    {
                        return;
                    }
                    // Sends a buy request with the shop entry's ID and the count chosen in the
                    // item info controller; the reply is handled when the net task stops.
                    BlackMarketBuyItemReqNetTask netTask = new BlackMarketBuyItemReqNetTask(
                        itemCtrl.m_shopItemInfo.ID,
                        itemCtrl.GetCurrBuyItemCount());
                    netTask.EventOnStop +=
                        (Task task) =>
                        {
                            var itemBuyTask = (BlackMarketBuyItemReqNetTask)task;
                            // On a network error, nothing is refreshed.
                            if (itemBuyTask.IsNetworkError)
                            {
                                return;
                            }
                            // A nonzero result is a server error code shown as a tip. Only the
                            // guild category then reloads guild money and redraws; a failed
                            // personal purchase leaves the view unchanged.
                            if (netTask.Result != 0)
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result, true);
                                if (this.m_resourceShopCategory
                                    == ResourceShopItemCategory.ResourceShopItemCategory_GuildShop)
                                {
                                    GuildStoreUITask.SendGuildMoneyInfoReq(
                                        (result) =>
                                        {
                                            RequestRefreshMoneyInfo();
                                            this.EnablePipelineStateMask(PipeLineStateMaskType.SelectShopItem);
                                            this.StartUpdatePipeLine();
                                        });
                                }
                            }
                            else
                            {
                                // After a guild purchase, the success tip and redraw wait for
                                // fresh guild money info, so the affordable counts use the new
                                // balance. A personal purchase refreshes immediately.
                                if (this.m_resourceShopCategory
                                    == ResourceShopItemCategory.ResourceShopItemCategory_GuildShop)
                                {
                                    GuildStoreUITask.SendGuildMoneyInfoReq(
                                        (result) =>
                                        {
                                            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BuyItemSucceed);
                                            RequestRefreshMoneyInfo();
                                            this.EnablePipelineStateMask(PipeLineStateMaskType.SelectShopItem);
                                            this.StartUpdatePipeLine();
                                        });
                                }
                                else
                                {
                                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BuyItemSucceed);
                                    RequestRefreshMoneyInfo();
                                    this.EnablePipelineStateMask(PipeLineStateMaskType.SelectShopItem);
                                    this.StartUpdatePipeLine();
                                }
                            }
                        };
                    netTask.Start();
                }
            }
        }

        public void ShowBlackMarkResourceShop(bool immedite, Action<bool> onEnd = null)
        {
            // Reveals a page started hidden by reusing its current intent. RefreshAll becomes
            // SwitchShopCategory in InitDataFromIntent, so the list and selection are rebuilt.
            var intent = CurrentIntent as UIIntentCustom;
            intent.SetParam(ParamKeyIsPlayAniImmedite, immedite);
            intent.SetParam(ParamKeyIsShow, true);
            intent.SetParam(ParamKeyRefreshAll, true);
            intent.SetParam(ParamKeyIsHide, false);
            int defaultSelectItemType = intent.GetStructParam<int>(ParamKeyDefaultSelectItemType);
            // When a default item type between 1 and 6 is still set, the default item is cleared,
            // so SetDefaultSelectItem selects by type on this entry.
            if (defaultSelectItemType > 0 && defaultSelectItemType < 7) // 重复进入黑市商店清除默认选择
            {
                intent.SetParam(ParamKeyDefaultSelectItem, null);
            }
            // Routes through the UI manager so OnResume reads the flags set above.
            UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
        }

        public void HideBlackMarkResourceShop(bool immedite, Action<bool> onEnd)
        {
            // If the task is not running, there is nothing to hide and the callback reports
            // success at once.
            if (this.State != Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
                return;
            }
            if (m_blackMarketResourcesShopUIController != null)
            {
                UIProcess uiProcess =
                    m_blackMarketResourcesShopUIController.GetMainPanelShowOrHideProcess(false, immedite, false);
                // Plays the hide animation first and pauses the task only when it ends, passing
                // the animation's result to onEnd.
                this.PlayUIProcess(
                    uiProcess,
                    true,
                    (p, result) =>
                    {
                        this.Pause();
                        if (onEnd != null)
                        {
                            onEnd(result);
                        }
                    });
            }
            else
            {
                Debug.LogWarning("BlackMarketResourceShopUITask.HideBlackMarkResourceShop m_blackMarketResourcesShopUIController==null"
                 );
                // Without the list controller, no animation can be played, so the task is paused
                // directly.
                this.Pause();
                if (onEnd != null)
                {
                    onEnd(true);
                }
            }
        }

        int GetCanBuyCount(ConfigDataBlackMarketShopItemInfo selectShopItemInfo)
        {
            // Gets the number of units the player can afford. The balance for the entry's pay type
            // (player trade money, player real money or guild trade money) is divided by the
            // price, and an unhandled pay type gives 0. The count is then capped so neither count
            // times price nor count times DefaultOrderCount exceeds Int32.MaxValue. For example,
            // price 100, trade money 1050 and order count 5 gives 1050/100 = 10, caps of 21474836
            // and 429496729, and a result of 10.
            ulong price = (ulong)selectShopItemInfo.Price;
            // Price is unsigned here, so this test is true only for 0; a free entry reports 0.
            if (price <= 0L)
            {
                return 0;
            }

            var ownedMoney = 0ul;
            switch (selectShopItemInfo.PayType)
            {
                case BlackMarketShopPayType.BlackMarketShopPayType_PlayerTradeMoney:
                    ownedMoney = PlayerCtx.GetLBCharacter().GetTradeMoney() / price;
                    break;
                case BlackMarketShopPayType.BlackMarketShopPayType_PlayerRealMoney:
                    ownedMoney = PlayerCtx.GetLBCharacter().GetRealMoney() / price;
                    break;
                case BlackMarketShopPayType.BlackMarketShopPayType_GuildTradeMoney:
                    // A missing guild currency record counts as no money.
                    ownedMoney = (GuildCurrency == null ? 0L : GuildCurrency.m_tradeMoney) / price;
                    break;
                default:
                    break;
            }
            // int32上限2147483647
            var retCount = (int)System.Math.Min(ownedMoney, 2147483647ul / price);
            // 数量上限=int32上限/装备单个数量
            retCount = System.Math.Min(retCount, Int32.MaxValue / selectShopItemInfo.DefaultOrderCount);
            return retCount;
        }

        public ResourceShopItemCategory ResourceShopCategory
        {
            get
            {
                return m_resourceShopCategory;
            }
        }

        private static ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // The game's player context, cast to this project's type; the guild and money
                // lookups below depend on it.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        private static LogicBlockGuildClient LbGuild
        {
            get
            {
                return PlayerCtx.GetLBGuild();
            }
        }

        /// <summary>
        /// May be null; GetCanBuyCount checks it before reading the trade money.
        /// </summary>
        private GuildCurrencyInfo GuildCurrency
        {
            get
            {
                return LbGuild.GetGuildCurrency();
            }
        }

        private void InitDataFromIntent(UIIntentCustom intent)
        {
            // The category is read on every start and resume, so a later resume resets it to the
            // intent's value.
            m_resourceShopCategory = intent.GetStructParam<ResourceShopItemCategory>(ParamKeyShopCategory);
            // Each boolean flag is one-shot: it becomes a pipeline mask bit and is then cleared in
            // the intent, so a later resume with the same intent does not hide, show or refresh
            // again.
            if (intent.GetStructParam<bool>(ParamKeyIsShow))
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.IsShow);
                intent.SetParam(ParamKeyIsShow, false);
            }
            if (intent.GetStructParam<bool>(ParamKeyIsHide))
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.IsHide);
                intent.SetParam(ParamKeyIsHide, false);
            }
            if (intent.GetStructParam<bool>(ParamKeyIsPlayAniImmedite))
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.IsPlayAniImmedite);
                intent.SetParam(ParamKeyIsPlayAniImmedite, false);
            }
            if (intent.GetStructParam<bool>(ParamKeyRefreshAll))
            {
                // RefreshAll maps to SwitchShopCategory, which rebuilds the list, resets the
                // selection and redraws the detail panel.
                this.EnablePipelineStateMask(PipeLineStateMaskType.SwitchShopCategory);
                intent.SetParam(ParamKeyRefreshAll, false);
            }
        }

        bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            // The enum's integer value is the mask bit, checked in the context of the running
            // pipeline.
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            // Bits added here are read later in the same pipeline, or in the next one started by
            // StartUpdatePipeLine.
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// 设定默认选中的ItemIndex  
        /// </summary>
        void SetDefaultSelectItem()
        {
            // Two one-shot passes decide the starting selection. First, a default item matches an
            // entry whose MineralConfigID equals the item's config id, and the buy groups needed
            // are count divided by DefaultOrderCount, rounded up: 25 items with an order count of
            // 10 give 3 groups. Second, a default item type from 1 to 6 matches the entry's
            // ItemType and overrides the first pass, with a group count of 0. If nothing matches,
            // index 0 is used.
            var intent = CurrentIntent as UIIntentCustom;
            ILBStoreItemClient selectItem = intent.GetClassParam<ILBStoreItemClient>(ParamKeyDefaultSelectItem);
            if (selectItem != null)
            {
                // Cleared before matching, so a later resume keeps the player's own selection.
                intent.SetParam(ParamKeyDefaultSelectItem, null); // 默认选中只处理一次
                int itemConfigId =
                    ClientStoreItemBaseHelper.GetItemConfigId(
                        selectItem.GetItemType(),
                        selectItem.GetConfigInfo<object>());
                // A negative item count is treated as 0, which gives 0 groups.
                int itemCount = Math.Max(0, selectItem.GetItemCount());
                m_selectItemIndex = 0;
                m_selectItemNeedBuyGroupCount = 0;
                for (int i = 0; i < m_blackMarketShopItemList.Count; i++)
                {
                    if (m_blackMarketShopItemList[i].MineralConfigID == itemConfigId)
                    {
                        m_selectItemIndex = i;
                        m_selectItemNeedBuyGroupCount =
                            Mathf.CeilToInt(itemCount / (float)m_blackMarketShopItemList[i].DefaultOrderCount);
                        break;
                    }
                }
            }

            int selectItemType = intent.GetStructParam<int>(ParamKeyDefaultSelectItemType);
            if (selectItemType > 0 && selectItemType < 7)   // 默认选择物品类型
            {
                // Cleared so the type-based selection happens only once.
                intent.SetParam(ParamKeyDefaultSelectItemType, 0); // 默认选中只处理一次

                m_selectItemIndex = 0;
                m_selectItemNeedBuyGroupCount = 0;
                for (int i = 0; i < m_blackMarketShopItemList.Count; i++)
                {
                    if ((int)m_blackMarketShopItemList[i].ItemType == selectItemType)
                    {
                        m_selectItemIndex = i;
                        m_selectItemNeedBuyGroupCount = 0;
                        break;
                    }
                }
            }
        }

        private List<ConfigDataBlackMarketShopItemInfo> GetShopItemListByCategory(ResourceShopItemCategory category)
        {
            // Each category has its own cached list; any other category returns null.
            List<ConfigDataBlackMarketShopItemInfo> ret = null;
            switch (category)
            {
                case ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop:
                    ret = PrepareShopItemListByCategory(ref m_itemList4PersonalShop, category);
                    break;
                case ResourceShopItemCategory.ResourceShopItemCategory_GuildShop:
                    ret = PrepareShopItemListByCategory(ref m_itemList4GuildShop, category);
                    break;
                case ResourceShopItemCategory.ResourceShopItemCategory_CatalystItem:
                    ret = PrepareShopItemListByCategory(ref m_itemList4CatalystItem, category);
                    break;
                case ResourceShopItemCategory.ResourceShopItemCategory_AccelerationItem:
                    ret = PrepareShopItemListByCategory(ref m_itemList4AccelerationItem, category);
                    break;
                case ResourceShopItemCategory.ResourceShopItemCategory_CaptainItem:
                    ret = PrepareShopItemListByCategory(ref m_itemList4CaptainItem, category);
                    break;
                case ResourceShopItemCategory.ResourceShopItemCategory_OtherItem:
                    ret = PrepareShopItemListByCategory(ref m_itemList4OtherItem, category);
                    break;
            }
            return ret;
        }

        private List<ConfigDataBlackMarketShopItemInfo> PrepareShopItemListByCategory(
            ref List<ConfigDataBlackMarketShopItemInfo> itemList,
            ResourceShopItemCategory category)
        {
            // A list built earlier is returned unchanged, so config is scanned at most once per
            // category for this task's lifetime.
            if (itemList != null)
            {
                return itemList;
            }
            // A new list can hold icons that are not yet loaded, so the next pipeline runs dynamic
            // resource loading.
            this.EnablePipelineStateMask(PipeLineStateMaskType.NeedUpdateDynamicRes);// 下一次拉Item物品时检查缓存是否需要预载
            itemList = new List<ConfigDataBlackMarketShopItemInfo>();
            // Entries keep the order in which the config loader enumerates them.
            foreach (var dailyStore in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataBlackMarketShopItemInfo())
            {
                if (dailyStore.Value.Category == category)
                {
                    itemList.Add(dailyStore.Value);
                }
            }
            return itemList;
        }

        protected bool IsGuildResourceShopVaild()
        {
            // Usable only for a player in a guild (id above 0) who also has the supplies manager
            // permission.
            return LbGuild.GetGuildId() > 0
                   && LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_GuildSuppliesManager);
        }

        /// <summary>
        /// 向外请求 切换Task
        /// </summary>
        /// <param name="onRequestEndAction"></param>
        protected void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
        {
            // With no subscriber, the request is dropped and onRequestEndAction never runs.
            if (EventOnRequestSwitchTask != null)
            {
                EventOnRequestSwitchTask(onRequestEndAction);
            }
        }

        protected void PauseGuildInfoPanel(Action evntAfterPause, bool isIgnoreAnim = false)
        {
            // The host decides how to pause the manager page; evntAfterPause and the animation
            // skip are passed through as given.
            if (EventOnRequestBlackMarketManagerUIPause != null)
            {
                EventOnRequestBlackMarketManagerUIPause(evntAfterPause, isIgnoreAnim);
            }
        }

        protected void RequestRefreshMoneyInfo()
        {
            // Raised after category switches and purchases so the host can redraw the money
            // display.
            if (EventOnRequestRefreshMoneyInfo != null)
            {
                EventOnRequestRefreshMoneyInfo();
            }
        }

        /// <summary>
        /// Intent parameter keys; writers such as StartTaskWithPrepare and readers such as
        /// InitDataFromIntent must use the same key.
        /// </summary>
        protected static string ParamKeyShopCategory = "ShopCategory";
        protected static string ParamKeyRefreshAll = "RefreshAll";
        protected static string ParamKeyIsShow = "IsShow";
        protected static string ParamKeyIsHide = "IsHide";
        protected static string ParamKeyIsPlayAniImmedite = "IsImmedite";

        protected static string ParamKeyDefaultSelectItem = "DefaultSelectItem";
        protected static string ParamKeyDefaultSelectItemType = "DefaultSelectItemType";

        /// <summary>
        /// 管线各阶段Mask
        /// </summary>
        enum PipeLineStateMaskType
        {
            /// <summary>
            /// Each value is used as a bit index in the pipeline context's update mask, through
            /// IsPipelineStateMaskNeedUpdate and EnablePipelineStateMask.
            /// </summary>
            SwitchShopCategory = 0,     // 切换商店类型
            SelectShopItem,             // 选中物品刷新
            IsShow,                     // 显示界面 
            IsHide,                     // 隐藏界面
            IsPlayAniImmedite,          // 立刻播放动画
            NeedUpdateDynamicRes,       // 是否需要更新资源
            CanNotUpdate, // 无法更新
        }

        /// <summary>
        /// Mode names used as intent target modes and compared against m_currMode.
        /// </summary>
        public const string ModeResourceShop = "ResourceShop";
        public const string ModeIrShop = "IrShop";

        /// <summary>
        /// Refers to one of the per-category cached lists, so the same list object is shared with
        /// that cache.
        /// </summary>
        private List<ConfigDataBlackMarketShopItemInfo> m_blackMarketShopItemList;

        private ResourceShopItemCategory m_resourceShopCategory = ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop;

        /// <summary>
        /// Index into m_blackMarketShopItemList; reset to 0 on each category switch.
        /// </summary>
        private int m_selectItemIndex;

        /// <summary>
        /// Buy groups to prefill in the detail panel; set by SetDefaultSelectItem and reset after
        /// each view update.
        /// </summary>
        private int m_selectItemNeedBuyGroupCount;

        /// <summary>
        /// Category buttons for the current mode; set to one of the two readonly lists below.
        /// </summary>
        private List<ResourceShopItemCategory> m_shopItemCategorieList;

        /// <summary>
        /// Categories shown in IrShop mode, in button order.
        /// </summary>
        readonly private List<ResourceShopItemCategory> m_shopItemCategories4IrShopMode = new List<ResourceShopItemCategory>()
        {
            ResourceShopItemCategory.ResourceShopItemCategory_CatalystItem,
            ResourceShopItemCategory.ResourceShopItemCategory_AccelerationItem,
            ResourceShopItemCategory.ResourceShopItemCategory_CaptainItem,
            ResourceShopItemCategory.ResourceShopItemCategory_OtherItem
        };

        /// <summary>
        /// Categories shown in resource-shop mode; the guild entry's button is enabled or disabled
        /// in UpdateView.
        /// </summary>
        readonly private List<ResourceShopItemCategory> m_shopItemCategories4ResourceShopMode = new List<ResourceShopItemCategory>()
        {
            ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop,
            ResourceShopItemCategory.ResourceShopItemCategory_GuildShop,
        };

        /// <summary>
        /// Null until PrepareShopItemListByCategory first builds the list for that category.
        /// </summary>
        private List<ConfigDataBlackMarketShopItemInfo> m_itemList4PersonalShop; // 个人Item商品列表
        private List<ConfigDataBlackMarketShopItemInfo> m_itemList4GuildShop; // 军团Item商品列表
        private List<ConfigDataBlackMarketShopItemInfo> m_itemList4CatalystItem; // 建造药液商品列表
        private List<ConfigDataBlackMarketShopItemInfo> m_itemList4AccelerationItem; // 建造加速道具商品列表
        private List<ConfigDataBlackMarketShopItemInfo> m_itemList4CaptainItem; // 人员资质商品列表
        private List<ConfigDataBlackMarketShopItemInfo> m_itemList4OtherItem; // 其他商品列表

        /// <summary>
        /// The last detail popup opened, kept so a repeat click on the same item can be ignored.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        private BlackMarketResourcesShopUIController m_blackMarketResourcesShopUIController;
        private BlackMarketResourcesShopItemInfoUIController m_blackMarketResourcesShopItemInfoUIController;

        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                // This layer name must match m_attachLayerName in each controller description
                // below.
                m_layerName = "BlackMarketResourceShopUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BlackMarket/BlackMarkResourceShopUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        /// <summary>
        /// 可控制对象列表
        /// </summary>
        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                // Order matters: this first entry becomes m_uiCtrlArray[0], the list controller,
                // and the entry after it becomes index 1, the item info controller.
                m_attachLayerName = "BlackMarketResourceShopUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName =
                    new TypeDNName(
                    "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BlackMarketResourcesShopUIController"),
                m_ctrlName = "BlackMarketResourcesShopUIController",
            },
            new UIControllerDesc()
            {
                m_attachLayerName = "BlackMarketResourceShopUILayer",
                m_attachPath = "./ResourcesBuyItemInfoGroup",
                m_ctrlTypeDNName =
                                  new TypeDNName(
                                      "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BlackMarketResourcesShopItemInfoUIController"),
                m_ctrlName = "BlackMarketResourcesShopItemInfoUIController",
            },
        };

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// UIController描述数组
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
