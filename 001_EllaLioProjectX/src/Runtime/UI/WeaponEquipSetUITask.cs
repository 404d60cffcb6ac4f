/*
 * Runs the hangar screen where an item is picked to fit into one slot group of a ship, to load
 * ammo into a high-slot weapon, or to fit a guild flagship module. Each start or resume reads
 * ship, slot group and mode from a UIIntentCustom, picks a depot and sets pipeline masks. Those
 * masks decide whether the cached lists are rebuilt, which icons are loaded and what UpdateView
 * redraws. A clicked item is copied into a fake ship for the compare panel and the cost check.
 * Confirm sends one of three requests; success pauses this task and, when the previous task is the
 * matching hangar screen, returns to it.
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
using System.Linq;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    // 武器，装备，装弹界面
    public class WeaponEquipSetUITask : UITaskBase
    {
        /// <summary>
        /// Keys under which the opening intent carries its inputs. InitDataFromUIIntent reads them,
        /// and several are written back into the same intent, so a later resume or the previous
        /// task sees updated values.
        /// </summary>
        public static string ParamKey_StaticShip = "StaticShip";
        public static string ParamKey_WeaponEquipSlotGroup = "WeaponEquipSlotGroup";
        public static string ParamKey_IsAmmo = "IsAmmo";
        public static string ParamKey_PreTaskLastMode = "PreTaskLastMode";
        public static string ParamKey_SelectedItemFilterType = "AuctionFilter";
        public static string ParamKey_SelectDropDownValue = "DropDownIndex";
        public static string ParamKey_RecommendFlagChanged = "RecommendFlagChanged";
        public static string ParamKey_IsGuildShipHangarStore = "IsGuildShipHangar";
        public static string ParamKey_GuildShipHangarInstanceId = "GuildShipHangarInstanceId";
        /// <summary>
        /// One-shot flag. InitDataFromUIIntent copies it into m_isInRepeatUserGuide and at once
        /// resets it to false in the intent, so only the first read after it is set can start the
        /// repeatable guide.
        /// </summary>
        public static string ParameKey_IsInRepeatUserGuide = "IsInRepeatUserGuide";

        public const string ParamKey_BackgroundManager = "BackgroundManager";
        public const string TaskName = "WeaponEquipSetUITask";

        /// <summary>
        /// Invalid marks the no-filter state. IsAuctionFilterConditionOpen compares against it, and
        /// InitDataFromUIIntent writes it back into the intent after taking the saved filter.
        /// </summary>
        private const AuctionBuyItemFilterType NoAuctionFilter = AuctionBuyItemFilterType.Invalid;

        /// <summary>
        /// Which list the user browses. GuildShipHangarStore and ShipItemStore both read
        /// m_cachedShipItemStoreItemList, so only ItemStore uses the player item store list.
        /// </summary>
        protected enum DepotTpye
        {
            ItemStore,
            ShipItemStore,
            GuildShipHangarStore,
        }

        /// <summary>
        /// Update requests kept in the pipeline context, keyed by the enum value cast to int.
        /// IsRefreshItemList and IsFilterCoditionChange rebuild the cached lists. IsRefreshItemList
        /// and IsUpdateSelectItemInfo load icons. IsUpdateSelectItemInfo redraws the detail panel.
        /// IsDepotTypeChange only redraws the list from the existing caches.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsRefreshItemList,
            IsUpdateSelectItemInfo,
            IsDepotTypeChange,
            IsFilterCoditionChange,
        }

        /// <summary>
        /// Set by GetRecommendFlag when a filled list cell has a recommend mark, reset on each
        /// intent read, and handed to the previous task under ParamKey_RecommendFlagChanged when
        /// Back is pressed.
        /// </summary>
        private bool m_isRecommendChanged = false;
        private WeaponEquipSetUIController m_mainCtrl;
        /// <summary>
        /// The real ship from the intent. The fake copy below receives the clicked candidate, so
        /// the compare panel and CheckIsAbleAddWeaponEquip read totals as if that item were fitted;
        /// in guild mode the fake stays null.
        /// </summary>
        private ILBStaticShip m_ILBStaticShipInterface;
        private ILBStaticShip m_ILBFakeStaticShipInterface;
        /// <summary>
        /// The slot group being edited, and the group with the same index on the fake ship, found
        /// by GetFakeShipWeaponEquipSlotGroup.
        /// </summary>
        private LBStaticWeaponEquipSlotGroup m_lbStaticSlotGroup;
        private LBStaticWeaponEquipSlotGroup m_lbFakeStaticSlotGroup;
        /// <summary>
        /// Display-only item built from what the slot group holds or from its loaded ammo, passed
        /// to UpdateSelectItemDetailInfo together with the selection.
        /// </summary>
        private FakeLBStoreItem m_fakeItem;
        /// <summary>
        /// -1 means nothing selected. GetCurrSelectItem then returns null, and UpdateView hides the
        /// detail panel and shows the buy buttons instead.
        /// </summary>
        private int m_currSelectItemIndex = -1;
        private DepotTpye m_currDepotType;
        private bool m_isEditAmmo;
        private bool m_isWeaponEquipEquiped;
        private string m_returnTaskName;
        /// <summary>
        /// Player item store items that pass the current filters, sorted recommended-first.
        /// </summary>
        private List<ILBStoreItemClient> m_cachedItemStoreItemList = new List<ILBStoreItemClient>();
        /// <summary>
        /// LastItemStoreUpdateTime of the player item store at the last non-guild rebuild.
        /// IsNeedUpdateDataCache rebuilds when the store reports a later time.
        /// </summary>
        private DateTime m_cacheItemStoreUpdateTime;
        /// <summary>
        /// Ship item store items in ammo mode, empty when equipping, and the guild store items in
        /// guild mode.
        /// </summary>
        private List<ILBStoreItemClient> m_cachedShipItemStoreItemList = new List<ILBStoreItemClient>();
        private List<ILBStoreItemClient> m_cachedTempShipItemStoreItemList = new List<ILBStoreItemClient>();
        /// <summary>
        /// Separate filters for the personal and guild depots. Both keep a dropdown value, and the
        /// personal one also has the fixed tab that GetItemBuyNpcShopItemType reads.
        /// </summary>
        private ItemStoreDefaultUIFilter m_itemStoreFilter = new ItemStoreDefaultUIFilter();
        private GuildStoreDefaultUIFilter m_GuildStoreFilter = new GuildStoreDefaultUIFilter();
        /// <summary>
        /// Current auction-style filter, Invalid when off. While it is set, UpdateDataCache appends
        /// GetAuctionConditionFilter to the predicate list.
        /// </summary>
        private AuctionBuyItemFilterType m_currAuctionFilter;
        private IUIBackgroundManager m_backgroundManager;
        /// <summary>
        /// Guild mode flag and guild hangar id, both read from the intent. The id is passed to the
        /// guild validity check and to the guild request.
        /// </summary>
        private bool m_IsGuildShipHangarStore;
        private ulong m_GuildShipHangarInstanceId;
        /// <summary>
        /// A single UI layer loaded from this prefab. The controller descriptor below attaches
        /// WeaponEquipSetUIController to it by layer name, and InitAllUIControllers takes it back
        /// as element 0.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "WeaponEquipSetUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/ShipHangar/WeaponEquipSetUIPrefab.prefab",
                m_isUILayer = true
            }
        };
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "WeaponEquipSetUILayer",
                m_attachPath = "WeaponEquipSetUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WeaponEquipSetUIController"),
                m_ctrlName = "WeaponEquipSetUIController"
            }
        };
        /// <summary>
        /// Cleared once StartRepeatUserGuide has run or been skipped, so the repeatable guide
        /// starts at most once per intent read.
        /// </summary>
        private bool m_isInRepeatUserGuide;

        /// <summary>
        /// Raised before returning on Back or after a successful personal equip or reload, with the
        /// current auction filter, item-store dropdown index and previous task name. The guild
        /// success path does not raise it.
        /// </summary>
        public event Action<AuctionBuyItemFilterType, int, string> EventOnReturnToPreTask;

        public WeaponEquipSetUITask(string name)
            : base(typeof(WeaponEquipSetUITask).Name)
        {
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
        /// Points the hangar background task, if there is one, at this task's ship and resumes it
        /// when paused. The cast gives null for a ship that is not an ILBStaticPlayerShip, and that
        /// null is passed on.
        /// </summary>
        public void SetCurrShipHangarBGModel()
        {
            ShipHangarBGUITask shipHangarBGUITask = UIManager.Instance.FindUITaskWithName(ShipHangarBGUITask.TaskName, false) as ShipHangarBGUITask;
            if (shipHangarBGUITask != null)
            {
                shipHangarBGUITask.SetCurrSelectHangarShip(this.m_ILBStaticShipInterface as ILBStaticPlayerShip);
                if (shipHangarBGUITask.State == Task.TaskState.Paused)
                {
                    shipHangarBGUITask.Resume();
                }
            }
        }

        /// <summary>
        /// The pipeline context must be fetched first because InitDataFromUIIntent enables masks on
        /// it. The depot is chosen after the intent is read, since InitDepotType depends on
        /// m_IsGuildShipHangarStore.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.m_currPipeLineCtx = GetPipeLineCtx();
            InitDataFromUIIntent(intent);
            InitDepotType();
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Detaches every listener RegisterUIEvent attached, so a stopped task gets no more
            // clicks or cell-fill calls.
            UnRegisterUIEvent();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Rereads the whole intent, so the filter and dropdown values that EnterOtherTask saved
        /// before pausing are restored. The depot is chosen again because the mother-ship state may
        /// differ from the one at start.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromUIIntent(intent);
            InitDepotType();
            if (m_backgroundManager != null)
                m_backgroundManager.OnReEnterBackground(TaskName);
            // The main layer is pushed back only if it is no longer in the scene stack, which
            // avoids pushing it twice.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(this.MainLayer);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Runs on pause. The recommend marks are cleared first because that needs
        /// m_lbStaticSlotGroup, which is nulled right after. Selection, fake item, guild filter
        /// state and cached lists are then reset, so a resume rebuilds them from the intent.
        /// </summary>
        protected override void ClearContextOnPause()
        {
            ClearAllRecomendFlag();
            this.m_ILBStaticShipInterface = null;
            this.m_ILBFakeStaticShipInterface = null;
            this.m_lbStaticSlotGroup = null;
            this.m_currSelectItemIndex = -1;
            this.m_currDepotType = DepotTpye.ItemStore;
            this.m_fakeItem = null;
            this.m_GuildStoreFilter.ResetState();
            this.m_cachedItemStoreItemList.Clear();
            this.m_cachedShipItemStoreItemList.Clear();
            m_IsGuildShipHangarStore = false;
            base.ClearContextOnPause();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Explicit masks force a rebuild. Otherwise a rebuild happens only while with the
            // mother ship and only when the player store changed after m_cacheItemStoreUpdateTime;
            // away from the mother ship the store time is not checked.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshItemList)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsFilterCoditionChange))
                return true;

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (IsStayWithMotherShip()
                && this.m_cacheItemStoreUpdateTime < (playerCtx.GetLBItemStore() as LogicBlockItemStoreClient).LastItemStoreUpdateTime)
            {
                return true;
            }

            return false;
        }

        protected override void UpdateDataCache()
        {
            // Guild mode fixes the tab to Component and appends the auction predicate when active.
            // The result goes into the ship list, which this depot reads. It is sorted by the
            // plain store comparer without recommend ranking, and no update time is recorded.
            if (this.m_currDepotType == DepotTpye.GuildShipHangarStore)
            {
                this.m_GuildStoreFilter.SetFixedItemType(GuildItemListUIController.GuildStoreTabType.Component);
                var filters = this.m_GuildStoreFilter.GetItemFilters();
                if (IsAuctionFilterConditionOpen())
                {
                    filters.Add(GetAuctionConditionFilter);
                }

                this.m_cachedShipItemStoreItemList = GuildUIHelper.GetGuildFilteredItemList(filters);
                this.m_cachedShipItemStoreItemList.Sort(StoreItemUIHelper.StoreItemComparer);
            }
            else
            {
                // The slot type fixes the item-store tab: High gives Ammo or Weapon depending on
                // m_isEditAmmo, Middle gives Device, Low gives Component. Any other slot type
                // leaves the filter's previous tab.
                switch (this.m_lbStaticSlotGroup.GetSlotType())
                {
                    case ShipEquipSlotType.ShipEquipSlotType_High:
                        if (this.m_isEditAmmo)
                            this.m_itemStoreFilter.SetFixedItemType(ItemStoreListUIController.ItemStoreTabType.Ammo);
                        else
                            this.m_itemStoreFilter.SetFixedItemType(ItemStoreListUIController.ItemStoreTabType.Weapon);
                        break;
                    case ShipEquipSlotType.ShipEquipSlotType_Middle:
                        this.m_itemStoreFilter.SetFixedItemType(ItemStoreListUIController.ItemStoreTabType.Device);
                        break;
                    case ShipEquipSlotType.ShipEquipSlotType_Low:
                        this.m_itemStoreFilter.SetFixedItemType(ItemStoreListUIController.ItemStoreTabType.Component);
                        break;
                }

                // Ammo mode ignores the tab predicates and uses ammo predicates built from the
                // slot weapon's config. When active, the auction predicate is appended to either
                // list, so an item must pass both.
                var filters =
                    this.m_isEditAmmo ?
                        GetWeaponAmmoItemFilters(this.m_lbStaticSlotGroup.GetConfInfo<ConfigDataWeaponInfo>()) : this.m_itemStoreFilter.GetItemFilters();
                if (IsAuctionFilterConditionOpen())
                {
                    filters.Add(GetAuctionConditionFilter);
                }

                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var lbItemStore = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
                if (this.m_isEditAmmo)
                { //装弹为消耗品类型, 只有库房能装弹药
                    // In ammo mode both lists are filled, which is why UpdateView offers the depot
                    // switch button only here. The player store list is refreshed only while with
                    // the mother ship; otherwise it is left untouched.
                    if (IsStayWithMotherShip())
                        this.m_cachedItemStoreItemList = lbItemStore.GetFilteredItemList(filters);
                    this.m_cachedShipItemStoreItemList = (this.m_ILBStaticShipInterface.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient).GetFilteredItemList(filters);
                }
                else
                {
                    // Equipping draws only from the player item store, so the ship list is emptied
                    // and the ShipItemStore depot shows nothing.
                    this.m_cachedItemStoreItemList = lbItemStore.GetFilteredItemList(filters);
                    this.m_cachedShipItemStoreItemList.Clear();
                }
                // Both lists are ranked with recommended items first (see
                // StoreItemComparerByRecommend), and the store time is recorded for
                // IsNeedUpdateDataCache.
                this.m_cachedItemStoreItemList.Sort(this.StoreItemComparerByRecommend);
                this.m_cachedShipItemStoreItemList.Sort(this.StoreItemComparerByRecommend);
                this.m_cacheItemStoreUpdateTime = lbItemStore.LastItemStoreUpdateTime;
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Icons are needed when the lists change or when a new item is selected; filter or
            // depot changes alone reuse what is loaded, although a filter change still rebuilds
            // the lists.
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshItemList)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateSelectItemInfo);
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();
            // Detail resources (dependencies and related tech icons) of the selected item, when
            // the index points inside the active list.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateSelectItemInfo))
            {
                ILBItem item = GetCurrSelectItem();
                if (item != null)
                {
                    StoreItemUIHelper.CollectItemDepenceAndRelativeTechIcon(item.GetItemType(), item.GetConfigInfo<object>(), resList);
                }
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshItemList))
            {
                // item icon
                if (IsStayWithMotherShip())
                {
                    foreach (var itemClient in m_cachedItemStoreItemList)
                    {
                        resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(itemClient));
                    }
                }

                foreach (var itemClient in m_cachedShipItemStoreItemList)
                {
                    resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(itemClient));
                }
            }

            // Shared icon and detail-panel resources are requested on the pipeline that first
            // builds the view.
            if (this.m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resList);
            }

            return resList;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // WeaponEquipSetUIController
            if (this.m_uiCtrlArray.Length > 0)
            {
                // The controller descriptor array has a single entry, so the main controller is
                // element 0. Events are registered only if that cast succeeded.
                m_mainCtrl = this.m_uiCtrlArray[0] as WeaponEquipSetUIController;
            }

            if (m_mainCtrl != null)
            {
                RegisterUIEvent();
            }
        }

        protected override void UpdateView()
        {
            // Ammo mode hides the item type dropdown. Otherwise the dropdown is rebuilt only on
            // the first pipeline or on a resume, from the filter that matches the depot, with its
            // current value kept selected.
            if (this.m_isEditAmmo)
            {
                this.m_mainCtrl.ShowItemTypeDropDownButton(false);
            }
            else if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
            {
                if (this.m_currDepotType == DepotTpye.GuildShipHangarStore)
                {
                    this.m_mainCtrl.InitTypeFilterDropDownList(m_GuildStoreFilter.GetDropDownMenuList(true), m_GuildStoreFilter.CurrDropdownValue);
                }
                else
                {
                    this.m_mainCtrl.InitTypeFilterDropDownList(this.m_itemStoreFilter.GetDropDownMenuList(), this.m_itemStoreFilter.CurrDropdownValue);
                }
            }
            // Raised here and lowered in ClearContextOnUpdateViewEnd. While it is true,
            // OnItemStoreTypeChangeButtonClick ignores clicks, so the depot cannot switch while
            // the list is being redrawn.
            m_isDuringUpdateView = true;
            // Every show or hide animation of this pass is added as a child and played together in
            // parallel at the end.
            var resUIStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);

            if ((this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume))
            {
                resUIStateEffectProcess.AddChild(this.m_mainCtrl.m_itemStoreListUICtrl.CreateUIShowOrHideProcess(true, false));
            }
            this.m_mainCtrl.SetDepotTypeMode(this.m_currDepotType == DepotTpye.GuildShipHangarStore);
            // Any list change redraws titles and the list and hides the detail panel. The depot
            // switch button is shown only with the mother ship in ammo mode, the one case where
            // UpdateDataCache fills both lists.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshItemList)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsDepotTypeChange)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsFilterCoditionChange))
            {
                if (this.IsStayWithMotherShip() && this.m_isEditAmmo)
                    this.m_mainCtrl.ShowItemStoreTypeChangeButton(true);
                else
                    this.m_mainCtrl.ShowItemStoreTypeChangeButton(false);

                this.m_mainCtrl.SetItemStoreTitleName(GetTitleName());
                this.m_mainCtrl.SetItemStoreFilterName(GetFilterTitleName());

                List<ILBStoreItemClient> itemClients = GetItemStoreItemClients();
                UpdateItemStoreItemList(itemClients, this.m_dynamicResCacheDict);

                resUIStateEffectProcess.AddChild(this.m_mainCtrl.ShowItemDetailInfoPanel(false, true, false));
            }

            bool startRepeatUserGuide = false;
            // A valid selection shows the detail panel and the before/after ship comparison, and
            // marks the repeatable guide to start once the animations finish.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateSelectItemInfo))
            {
                ILBItem curItem = GetCurrSelectItem();
                if (curItem != null)
                {
                    resUIStateEffectProcess.AddChild(this.m_mainCtrl.ShowItemDetailInfoPanel(true, false, false));
                    resUIStateEffectProcess.AddChild(this.m_mainCtrl.ShowBuyItemButtonGroup(false, true, false));

                    startRepeatUserGuide = true;
                    this.m_mainCtrl.UpdateSelectItemDetailInfo(curItem, this.m_currSelectItemIndex, this.m_fakeItem, this.m_dynamicResCacheDict);

                    ILBStaticShip beforeShip = this.m_ILBStaticShipInterface;
                    ILBStaticShip affterShip = this.m_ILBFakeStaticShipInterface;
                    // Guild mode has no fake ship, so the comparison panel is skipped there.
                    if (m_currDepotType != DepotTpye.GuildShipHangarStore)
                    {
                        this.m_mainCtrl.UpdateShipComparePanel(beforeShip, affterShip);
                    }

                    // The slot group, item config and bind or freeze state feed the weapon detail
                    // panel. The casts hold because selections always come from the cached
                    // ILBStoreItemClient lists.
                    this.m_mainCtrl.m_weaponEquipDetailInfoUICtrl.UpdateWeaponEquipInfo(this.m_lbStaticSlotGroup
                        , curItem.GetItemType(), curItem.GetConfigInfo<object>(), (curItem as ILBStoreItemClient).IsBind(), (curItem as ILBStoreItemClient).IsFreezing(), this.m_dynamicResCacheDict
                        , isUseAnimScale: true);
                }
                else
                {
                    resUIStateEffectProcess.AddChild(this.m_mainCtrl.ShowItemDetailInfoPanel(false, false, false));
                    resUIStateEffectProcess.AddChild(this.m_mainCtrl.ShowBuyItemButtonGroup(true, true, false));
                }
            }

            // The enter-screen user guide trigger fires on the first build and on resume only, not
            // on selection changes.
            if (this.m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterWeaponEquipSetUI);
            }

            // The callback runs after all queued animations finish, so the repeatable guide points
            // at the confirm button only once the detail panel is shown.
            PlayUIProcess(resUIStateEffectProcess, true, (UIProcess process, bool result) =>
            {
                if (startRepeatUserGuide)
                {
                    StartRepeatUserGuide();
                }
            });
        }

        private bool IsAuctionFilterConditionOpen()
        {
            return (this.m_currAuctionFilter != NoAuctionFilter) ? true : false;
        }

        /// <summary>
        /// Only ItemStore reads the player store list; ShipItemStore and GuildShipHangarStore both
        /// read m_cachedShipItemStoreItemList.
        /// </summary>
        private List<ILBStoreItemClient> GetItemStoreItemClients()
        {
            if (this.m_currDepotType == DepotTpye.ItemStore)
            {
                return this.m_cachedItemStoreItemList;
            }
            else
            {
                return this.m_cachedShipItemStoreItemList;
            }
        }

        private void UpdateItemStoreItemList(List<ILBStoreItemClient> itemClients, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            this.m_mainCtrl.UpdateItemList(itemClients, dynamicResCacheDict);
        }

        protected override void ClearContextOnUpdateViewEnd()
        {
            m_isDuringUpdateView = false;
            base.ClearContextOnUpdateViewEnd();
        }

        /// <summary>
        /// Buttons are bound by their object names in the prefab. UnRegisterUIEvent mirrors this
        /// list, setting null for each button and removing each event handler.
        /// </summary>
        private void RegisterUIEvent()
        {
            m_mainCtrl.SetButtonClickListener("BackButton", OnBackButtonClick);
            m_mainCtrl.SetButtonClickListener("CancelButton", OnCancelButtonClick);
            m_mainCtrl.SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
            m_mainCtrl.SetButtonClickListener("SortButton", OnSortButtonClick);
            m_mainCtrl.SetButtonClickListener("ItemStoreTypeChangeButton", OnItemStoreTypeChangeButtonClick);
            m_mainCtrl.SetButtonClickListener("m_gotoNpcShopButton", OnGoNpcShopButtonClick);
            m_mainCtrl.SetButtonClickListener("m_gotoAuctionShopButton", OnGoAuctionButtonClick);

            m_mainCtrl.m_itemStoreListUICtrl.EventOnItemClicked += OnItemListClick;
            m_mainCtrl.EventOnItemDetailToggleChanged += OnItemDetailInfoToggleChange;
            m_mainCtrl.EventOnGotoTechButtonClick += OnGotoTechButtonClick;
            m_mainCtrl.EventOnFilterChange += OnFilterChange;
            m_mainCtrl.EventOnFilterPanelBackGroundButtonClick += OnFilterBackGroundButtonClick;
            m_mainCtrl.EventOnTypeDropDownValueChanged += OnItemListUIDropdownChanged;
            // Called for each cell as the list fills; OnItemFilled decides whether that cell shows
            // the recommend flag.
            m_mainCtrl.m_itemStoreListUICtrl.EventOnItemFilled += OnItemFilled;
        }

        private void UnRegisterUIEvent()
        {
            m_mainCtrl.SetButtonClickListener("BackButton", null);
            m_mainCtrl.SetButtonClickListener("CancelButton", null);
            m_mainCtrl.SetButtonClickListener("ConfirmButton", null);
            m_mainCtrl.SetButtonClickListener("SortButton", null);
            m_mainCtrl.SetButtonClickListener("ItemStoreTypeChangeButton", null);
            m_mainCtrl.SetButtonClickListener("m_gotoNpcShopButton", null);
            m_mainCtrl.SetButtonClickListener("m_gotoAuctionShopButton", null);

            m_mainCtrl.m_itemStoreListUICtrl.EventOnItemClicked -= OnItemListClick;
            m_mainCtrl.EventOnItemDetailToggleChanged -= OnItemDetailInfoToggleChange;
            m_mainCtrl.EventOnGotoTechButtonClick -= OnGotoTechButtonClick;
            m_mainCtrl.EventOnFilterChange -= OnFilterChange;
            m_mainCtrl.EventOnFilterPanelBackGroundButtonClick -= OnFilterBackGroundButtonClick;
            m_mainCtrl.EventOnTypeDropDownValueChanged -= OnItemListUIDropdownChanged;
            m_mainCtrl.m_itemStoreListUICtrl.EventOnItemFilled -= OnItemFilled;
        }

        protected void OnBackButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnBackButtonClick");
            // The detail panel is hidden first. Only when that animation ends are listeners
            // notified and the task paused and returned.
            PlayUIProcess(this.m_mainCtrl.ShowItemDetailInfoPanel(false, false, false), true, (UIProcess process, bool result) =>
            {
                if (EventOnReturnToPreTask != null)
                {
                    EventOnReturnToPreTask(m_currAuctionFilter, m_itemStoreFilter.CurrDropdownValue, m_returnTaskName);
                }
                Pause();
                UIIntentReturnable uiIntent = this.m_currIntent as UIIntentReturnable;
                if (uiIntent != null && uiIntent.PrevTaskIntent != null)
                {
                    (uiIntent.PrevTaskIntent as UIIntentCustom).SetParam(ParamKey_RecommendFlagChanged, m_isRecommendChanged);
                    UIManager.Instance.ReturnUITask(uiIntent.PrevTaskIntent);
                }
            });
        }

        protected void OnCancelButtonClick(UIControllerBase ctrl)
        {
            // With the selection at -1 and only the selection mask set, UpdateView hides the
            // detail panel and shows the buy buttons; the cached lists are not rebuilt.
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemInfo);
            this.m_currSelectItemIndex = -1;
            StartUpdatePipeLine(null);
        }

        protected void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            // The input gate applies to real clicks only; ClickConfirmButton calls the
            // implementation directly.
            if (!IsUIInputEnable)
                return;

            OnConfirmButtonClickImp(null);
        }

        /// <summary>
        /// Guild mode is checked before the ammo flag, so a guild session always uses the guild
        /// request. onEnd, when given, gets false on local or server rejection and is carried to
        /// the return path on success.
        /// </summary>
        protected void OnConfirmButtonClickImp(Action<bool> onEnd)
        {
            if (this.m_currDepotType == DepotTpye.GuildShipHangarStore)
            {
                SendAddWeaponEquipByGuildFlagReq(onEnd);
            }
            else if (this.m_isEditAmmo)
            {
                SendAmmoReloadReq(onEnd);
            }
            else
            {
                SendAddWeaponEquipReq(onEnd);
            }
        }

        protected void OnSortButtonClick(UIControllerBase ctrl)
        {
            this.m_mainCtrl.SetSortButtonState(true);
            // Opens the filter panel with the Shade01 state in ammo mode and Normal otherwise,
            // then syncs its buttons to the current auction filter.
            var resUIStateEffectProcess = this.m_mainCtrl.GetFilterPanelUIProcess(true, false, true, this.m_isEditAmmo ? "Shade01" : "Normal");
            PlayUIProcess(resUIStateEffectProcess, true);

            this.m_mainCtrl.SetAllFilterButtonState(m_currAuctionFilter);
        }

        protected void OnFilterChange(AuctionBuyItemFilterType auctionBuyItemFilter)
        {
            // A new filter clears the selection and rebuilds the lists, because UpdateDataCache
            // appends GetAuctionConditionFilter whenever the filter is not Invalid.
            this.m_currAuctionFilter = auctionBuyItemFilter;
            EnablePipelineStateMask(PipeLineStateMaskType.IsFilterCoditionChange);
            this.m_currSelectItemIndex = -1;
            StartUpdatePipeLine(null);
        }

        protected void OnFilterBackGroundButtonClick()
        {
            // Closes the filter panel with the same state name choice as OnSortButtonClick.
            this.m_mainCtrl.SetSortButtonState(false);
            var resUIStateEffectProcess = this.m_mainCtrl.GetFilterPanelUIProcess(false, false, true, this.m_isEditAmmo ? "Shade01" : "Normal");
            PlayUIProcess(resUIStateEffectProcess, true);
        }

        protected void OnItemStoreTypeChangeButtonClick(UIControllerBase ctrl)
        {
            // Ignored while input is off or while UpdateView is running.
            if (!IsUIInputEnable)
                return;
            if (m_isDuringUpdateView)
                return;

            // Toggles between the two personal depots. Both lists are already cached and their
            // icons loaded, so only IsDepotTypeChange is set and the list is redrawn from the
            // other cache without a rebuild.
            if (m_currDepotType == DepotTpye.ItemStore)
                m_currDepotType = DepotTpye.ShipItemStore;
            else
                m_currDepotType = DepotTpye.ItemStore;
            EnablePipelineStateMask(PipeLineStateMaskType.IsDepotTypeChange);
            this.m_currSelectItemIndex = -1;
            StartUpdatePipeLine(null);
        }

        protected void OnAssemblyNetTaskReqReturnSuccessed(Action<bool> onEnd)
        {
            // Set before the return so that SetToRefreshShipHangarWhenReturn reports it to the
            // hangar; ReturnToShipHangarUITask clears it again.
            m_isWeaponEquipEquiped = true;
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_ShipHangar_ChangeEquip);
            PlayUIProcess(this.m_mainCtrl.ShowItemDetailInfoPanel(false, false, false), true, (UIProcess process, bool result) =>
            {
                if (EventOnReturnToPreTask != null)
                {
                    EventOnReturnToPreTask(m_currAuctionFilter, m_itemStoreFilter.CurrDropdownValue, m_returnTaskName);
                }
                Pause();
                UIIntentReturnable uiIntent = this.m_currIntent as UIIntentReturnable;
                // The return happens only when the previous intent targets ShipHangarUITask; in
                // any other case the task just pauses after notifying listeners.
                if (uiIntent != null && uiIntent.PrevTaskIntent != null && uiIntent.PrevTaskIntent.TargetTaskName == ShipHangarUITask.TaskName)
                {
                    ReturnToShipHangarUITask(uiIntent, onEnd);
                }
            });
        }

        protected void OnItemListClick(int index)
        {
            // Entry point for UI clicks, gated by input state; guide helpers call the two-argument
            // overload and skip the gate.
            Debug.Log("OnItemListClick");
            if (!IsUIInputEnable)
                return;

            OnItemListClick(index, null);
        }

        protected void OnItemListClick(int index, Action<bool> onEnd)
        {
            // Clicking the already selected index does nothing, and onEnd is not called in that
            // case.
            if (this.m_currSelectItemIndex != index)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemInfo);
                this.m_currSelectItemIndex = index;
                // The candidate is written into the fake ship before the pipeline runs, so the
                // compare panel and the later cost check already see it.
                SetItemToFakeShipSlotGroup();
                StartUpdatePipeLine(null, false, false, true, onEnd);
            }
        }

        protected void OnItemDetailInfoToggleChange()
        {
            if (!IsUIInputEnable)
                return;

            // Refreshes the detail panel for the same selection index without touching the lists.
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemInfo);
            StartUpdatePipeLine(null, true, false);
        }

        private void OnGotoTechButtonClick(int techId)
        {
            // Pauses through EnterOtherTask only when the tech screen actually started.
            if (TechUIHelper.StartTechUpgradeUIById(techId, this.CurrentIntent, m_backgroundManager))
                EnterOtherTask();
        }

        private void OnItemListUIDropdownChanged(int dropdownIndex)
        {
            // Both filters get the index whichever depot is active; the lists are rebuilt, new
            // icons loaded and the selection cleared.
            m_itemStoreFilter.CurrDropdownValue = dropdownIndex;
            m_GuildStoreFilter.CurrDropdownValue = dropdownIndex;
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshItemList);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemInfo);
            this.m_currSelectItemIndex = -1;
            StartUpdatePipeLine(null);
        }

        private void OnGoNpcShopButtonClick(UIControllerBase ctrl)
        {
            // When the shop function is not open the check fails and nothing opens.
            if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_NpcShop, true))
                return;

            NpcShopItemCategory category;
            NpcShopItemType type;
            // The shop opens in buy mode with the category and type derived from the current item
            // tab; EnterOtherTask is handed over as the callback.
            GetItemBuyNpcShopItemType(out category, out type);
            NpcShopMainUITask.OpenNpcShopWithoutDialog(this.CurrentIntent, NpcShopMainUITask.NpcShopMainUITaskMode_Buy,
                category, type, EnterOtherTask, m_backgroundManager);
        }

        private void OnGoAuctionButtonClick(UIControllerBase ctrl)
        {
            if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_TradeCenter, true))
                return;

            NpcShopItemCategory category;
            NpcShopItemType type;
            GetItemBuyNpcShopItemType(out category, out type);
            // The auction opens in buy mode with only the item type; this screen pauses through
            // EnterOtherTask only if the auction reports success.
            AuctionUITask.StartAuctionUITaskWithPrepare(this.CurrentIntent, AuctionUITask.Mode_Buy, type, -1, (bool res) =>
            {
                if (res)
                    EnterOtherTask();
            }, null, m_backgroundManager);
        }

        /// <summary>
        /// Accessors used by scripted guides: the layer camera, list cell rects and simulated
        /// clicks that skip the input gate.
        /// </summary>
        public Camera GetLayerCamera()
        {
            return this.MainLayer.LayerCamera;
        }

        public RectTransform GetStoreFirstItemRect()
        {
            return this.m_mainCtrl.m_itemStoreListUICtrl.GetFirstItemRect();
        }

        public void ClickFirstItem(Action<bool> onEnd)
        {
            // When the player store list is empty and onEnd is given, false is reported and
            // nothing is clicked; in every other case index 0 is clicked.
            if (this.m_cachedItemStoreItemList.Count == 0 && onEnd != null)
            {
                onEnd(false);
                return;
            }
            OnItemListClick(0, onEnd);
        }

        public RectTransform GetStoreItemRectByConfig(StoreItemType itemType, int configId)
        {
            return this.m_mainCtrl.m_itemStoreListUICtrl.GetItemRectByConfId(itemType, configId);
        }

        /// <summary>
        /// Finds the first player store item whose type and config id match and clicks its position
        /// in that list; for example, a match at the third entry clicks index 2. onEnd gets false
        /// when nothing matches.
        /// </summary>
        public void ClickItemByConfig(StoreItemType itemType, int configId, Action<bool> onEnd)
        {
            int itemTypeIndex = 0;

            foreach (var item in this.m_cachedItemStoreItemList)
            {
                if (item.GetItemType() == itemType && configId == ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>()))
                {
                    OnItemListClick(itemTypeIndex, onEnd);
                    return;
                }
                itemTypeIndex++;
            }

            if (onEnd != null)
            {
                onEnd(false);
            }
        }

        public void ClickConfirmButton(Action<bool> onEnd)
        {
            OnConfirmButtonClickImp(onEnd);
        }

        /// <summary>
        /// Reads the character's location from the player context on every call, so it reflects the
        /// current state rather than the state at start.
        /// </summary>
        protected bool IsStayWithMotherShip()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.GetLBCharacter().IsStayWithMotherShip();
        }

        /// <summary>
        /// The intent must be a UIIntentCustom. Reads ship, slot group and mode, builds the fake
        /// ship and its slot group, prepares the display item, then takes the one-shot parameters
        /// and requests a full list and detail refresh.
        /// </summary>
        protected void InitDataFromUIIntent(UIIntent intent)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            this.m_IsGuildShipHangarStore = intentCustom.GetStructParam<bool>(ParamKey_IsGuildShipHangarStore);
            m_returnTaskName = string.Empty;
            var intentReturnable = intent as UIIntentReturnable;
            if (intentReturnable != null && intentReturnable.PrevTaskIntent != null)
            {
                // The previous task's name is kept for EventOnReturnToPreTask and stays empty when
                // there is no previous intent.
                m_returnTaskName = intentReturnable.PrevTaskIntent.TargetTaskName;
            }
            this.m_ILBStaticShipInterface = intentCustom.GetClassParam<ILBStaticShip>(ParamKey_StaticShip);
            this.m_backgroundManager = intentCustom.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
            if (this.m_ILBStaticShipInterface == null)
            {
                // A missing ship is only logged; the cast below then gives null in personal mode.
                UnityEngine.Debug.LogError("InitDataFromUIIntent: m_lbStaticShip == null");
            }

            // The fake ship is built only for personal ships, whose instance must be an
            // LBStaticPlayerShipClient. Leaving it null in guild mode disables fake slot writes
            // and the compare panel.
            if (this.m_IsGuildShipHangarStore)
            {
                this.m_ILBFakeStaticShipInterface = null;
            }
            else
            {
                this.m_ILBFakeStaticShipInterface = (this.m_ILBStaticShipInterface as LBStaticPlayerShipClient).CreateFakeStaticShip();
            }

            this.m_lbStaticSlotGroup = intentCustom.GetClassParam<LBStaticWeaponEquipSlotGroup>(ParamKey_WeaponEquipSlotGroup);
            if (this.m_lbStaticSlotGroup == null)
            {
                UnityEngine.Debug.LogError("InitDataFromUIIntent: m_lbStaticSlotGroup == null");
            }
            this.m_isEditAmmo = intentCustom.GetStructParam<bool>(ParamKey_IsAmmo);

            this.m_GuildShipHangarInstanceId = intentCustom.GetStructParam<UInt64>(ParamKey_GuildShipHangarInstanceId);
            // Must follow the reads of m_lbStaticSlotGroup and m_isEditAmmo and the fake ship
            // creation, because GetFakeShipWeaponEquipSlotGroup uses all three.
            this.m_lbFakeStaticSlotGroup = GetFakeShipWeaponEquipSlotGroup();

            if (this.m_isEditAmmo)
            { // 改为弹药界面在Start的时候,直接填入实际装备的一个ItemClient只用于显示
                // With an ammo conf id of 0 no display item is built. In either mode, when no item
                // is built m_fakeItem keeps its previous value, which ClearContextOnPause sets to
                // null.
                if (this.m_lbStaticSlotGroup.GetAmmoConfId() != 0)
                {
                    var itemData = ClientStoreItemBaseHelper.GetItemConfigData(this.m_lbStaticSlotGroup.GetAmmoType(),
                        this.m_lbStaticSlotGroup.GetAmmoConfId());
                    this.m_fakeItem = new FakeLBStoreItem(
                        itemData,
                        this.m_lbStaticSlotGroup.GetAmmoType(),
                        false,
                        itemCount: 1
                    );
                }
            }
            else if (!this.m_lbStaticSlotGroup.IsGroupEmpty())
            {
                this.m_fakeItem = new FakeLBStoreItem(
                    this.m_lbStaticSlotGroup.GetConfInfo<object>(),
                    this.m_lbStaticSlotGroup.GetItemType(),
                    this.m_lbStaticSlotGroup.GetItemIsBind(),
                    itemCount: 1
                );
            }

            // Read then reset makes these values one-shot. For example, EnterOtherTask stores a
            // chosen filter and dropdown 2 in the intent, the resume reads them back here, and the
            // intent is reset to Invalid and 0, so a later read starts unfiltered.
            this.m_isInRepeatUserGuide = intentCustom.GetStructParam<bool>(ParameKey_IsInRepeatUserGuide);
            intentCustom.SetParam(ParameKey_IsInRepeatUserGuide, false);

            this.m_currAuctionFilter = intentCustom.GetStructParam<AuctionBuyItemFilterType>(ParamKey_SelectedItemFilterType);
            intentCustom.SetParam(ParamKey_SelectedItemFilterType, NoAuctionFilter);
            this.m_itemStoreFilter.CurrDropdownValue = intentCustom.GetStructParam<int>(ParamKey_SelectDropDownValue);
            this.m_GuildStoreFilter.CurrDropdownValue = intentCustom.GetStructParam<int>(ParamKey_SelectDropDownValue);
            intentCustom.SetParam(ParamKey_SelectDropDownValue, 0);
            // Writes the read guild flag back, so the parameter is present in the intent with that
            // value from here on.
            intentCustom.SetParam(ParamKey_IsGuildShipHangarStore, this.m_IsGuildShipHangarStore);

            m_isRecommendChanged = false;
            // Every intent read asks for both a list rebuild and a detail refresh.
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshItemList);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemInfo);
        }

        /// <summary>
        /// Returns null when the index is -1 or outside the active list, for example after a
        /// rebuild shrinks it. Guild and ship depots index the same list.
        /// </summary>
        protected ILBItem GetCurrSelectItem()
        {
            ILBItem item = null;
            switch (this.m_currDepotType)
            {
                case DepotTpye.ItemStore:
                    if (this.m_currSelectItemIndex >= 0 && this.m_currSelectItemIndex < this.m_cachedItemStoreItemList.Count)
                    {
                        item = this.m_cachedItemStoreItemList[this.m_currSelectItemIndex];
                    }
                    break;
                case DepotTpye.GuildShipHangarStore:
                case DepotTpye.ShipItemStore:
                    if (this.m_currSelectItemIndex >= 0 && this.m_currSelectItemIndex < this.m_cachedShipItemStoreItemList.Count)
                    {
                        item = this.m_cachedShipItemStoreItemList[this.m_currSelectItemIndex];
                    }
                    break;
            }

            return item;
        }

        protected void InitDepotType()
        {
            // Priority: guild mode first, then the player item store while with the mother ship,
            // otherwise the ship's own store.
            if (this.m_IsGuildShipHangarStore)
            {
                this.m_currDepotType = DepotTpye.GuildShipHangarStore;
            }
            else if (IsStayWithMotherShip())
            {
                this.m_currDepotType = DepotTpye.ItemStore;
            }
            else
            {
                this.m_currDepotType = DepotTpye.ShipItemStore;
            }
        }

        /// <summary>
        /// Writes the selected item into the fake ship's slot group, as a weapon or equipment, or
        /// as ammo with a reload count of 1. Does nothing in guild mode or with no selection, and
        /// the real ship is not touched.
        /// </summary>
        protected void SetItemToFakeShipSlotGroup()
        {
            if (this.m_ILBFakeStaticShipInterface != null)
            {
                var item = this.GetCurrSelectItem() as LBStoreItemClient;
                if (item == null) { return; }
                if (!this.m_isEditAmmo)
                {
                    ((this.m_ILBFakeStaticShipInterface as ILBStaticPlayerShip).GetLBWeaponEquipSetup() as LogicBlockShipCompFakeWeaponEquipSetupClient4PlayerShip).SetItem2SlotGroup(this.m_lbFakeStaticSlotGroup, item.GetItemType(), item.GetConfId(), isFakeItem: true);
                }
                else
                {
                    ((this.m_ILBFakeStaticShipInterface as ILBStaticPlayerShip).GetLBWeaponAmmoSetup() as LogicBlockShipCompFakeWeaponAmmoSetup4PlayerShipClient).ReloadAmmo2SlotGroup(this.m_lbFakeStaticSlotGroup, item.GetItemType(), item.GetConfId(), reloadCount: 1);
                }
            }
        }

        /// <summary>
        /// Ammo mode always uses the high group at the same index. Otherwise the slot type picks
        /// the high, middle or low group. Returns null without a fake ship or for any other slot
        /// type.
        /// </summary>
        protected LBStaticWeaponEquipSlotGroup GetFakeShipWeaponEquipSlotGroup()
        {
            if (this.m_ILBFakeStaticShipInterface != null)
            {
                if (this.m_isEditAmmo)
                {
                    return this.m_ILBFakeStaticShipInterface.GetLBWeaponEquip().GetHighSlotGroup(this.m_lbStaticSlotGroup.GetGroupIndex());
                }
                else
                {
                    if (this.m_lbStaticSlotGroup.GetSlotType() == ShipEquipSlotType.ShipEquipSlotType_High)
                    {
                        return this.m_ILBFakeStaticShipInterface.GetLBWeaponEquip().GetHighSlotGroup(this.m_lbStaticSlotGroup.GetGroupIndex());
                    }
                    else if (this.m_lbStaticSlotGroup.GetSlotType() == ShipEquipSlotType.ShipEquipSlotType_Middle)
                    {
                        return this.m_ILBFakeStaticShipInterface.GetLBWeaponEquip().GetMiddleSlotGroup(this.m_lbStaticSlotGroup.GetGroupIndex());
                    }
                    else if (this.m_lbStaticSlotGroup.GetSlotType() == ShipEquipSlotType.ShipEquipSlotType_Low)
                    {
                        return this.m_ILBFakeStaticShipInterface.GetLBWeaponEquip().GetLowSlotGroup(this.m_lbStaticSlotGroup.GetGroupIndex());
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Sends hangar index, group index and the item's store index. A network error returns
        /// without calling onEnd, a non-zero ack shows its code and reports false, and zero goes to
        /// the shared success path.
        /// </summary>
        protected void SendAmmoReloadReq(Action<bool> onEnd)
        {
            ILBStoreItemClient item = this.GetCurrSelectItem() as ILBStoreItemClient;
            if (item == null)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-108);//装弹失败
                if (onEnd != null)
                {
                    onEnd.Invoke(false);
                }
                return;
            }

            // The cast requires the ship to be an LBStaticPlayerShipClient; only the personal
            // modes reach this request.
            HangarShipReloadAmmoReqNetTask hangarShipReloadAmmoReqNetTask = new HangarShipReloadAmmoReqNetTask(
                (this.m_ILBStaticShipInterface as Common.Client.LBStaticPlayerShipClient).GetHangarIndex(),
                this.m_lbStaticSlotGroup.GetGroupIndex(),
                item.GetStoreItemIndex());
            hangarShipReloadAmmoReqNetTask.EventOnStop += (Task task) =>
            {
                HangarShipReloadAmmoReqNetTask stoppedReqTask = task as HangarShipReloadAmmoReqNetTask;
                if (stoppedReqTask.IsNetworkError)
                {
                    return;
                }

                if (stoppedReqTask.AckResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(stoppedReqTask.AckResult);
                    Debug.LogError(string.Format("HangarShipReloadAmmoReqNetTaskStop error: AckResult != 0 errorCode : {0}", stoppedReqTask.AckResult));

                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                }
                else
                {
                    OnAssemblyNetTaskReqReturnSuccessed(onEnd);
                }
            };
            hangarShipReloadAmmoReqNetTask.Start();
        }

        /// <summary>
        /// The local check runs first, so a rejection it finds never reaches the server. A server
        /// rejection shows its code and reports false through onEnd.
        /// </summary>
        protected void SendAddWeaponEquipReq(Action<bool> onEnd)
        {
            ILBStoreItemClient item = this.GetCurrSelectItem() as ILBStoreItemClient;
            if (item == null)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-108);//装配失败
                if (onEnd != null)
                {
                    onEnd.Invoke(false);
                }
                return;
            }

            int resultCode = CheckIsAbleAddWeaponEquip(item);
            if (resultCode != (int)ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(resultCode);
                if (onEnd != null)
                {
                    onEnd.Invoke(false);
                }
                return;
            }

            HangarShipAddWeaponEquip2SlotReqNetTask hangarShipAddWeaponEquip2SlotReqNetTask = new HangarShipAddWeaponEquip2SlotReqNetTask(
                (this.m_ILBStaticShipInterface as Common.Client.LBStaticPlayerShipClient).GetHangarIndex(),
                (int)this.m_lbStaticSlotGroup.GetSlotType(),
                this.m_lbStaticSlotGroup.GetGroupIndex(),
                item.GetStoreItemIndex());
            hangarShipAddWeaponEquip2SlotReqNetTask.EventOnStop += delegate (Task task)
            {
                HangarShipAddWeaponEquip2SlotReqNetTask stoppedReqTask = task as HangarShipAddWeaponEquip2SlotReqNetTask;
                if (stoppedReqTask.IsNetworkError)
                {
                    return;
                }
                // A null ack is treated like a network error: no tip and no onEnd call.
                if (stoppedReqTask.m_ackResult == null)
                {
                    return;
                }
                if (stoppedReqTask.m_ackResult != (int)ErrorCodes.OK)
                {
                    Debug.Log(string.Format("HangarShipAddWeaponEquip2SlotReqReqNetTask error: AckResult != 0 errorCode = {0}", stoppedReqTask.m_ackResult));
                    TipWindowUITask.ShowTipWindowWithErrorCode(stoppedReqTask.m_ackResult.Value);
                    // When the ack says the item store context changed, the hangar intent is
                    // marked to refresh on return even though this task stays open.
                    if (stoppedReqTask.m_isItemStoreContextChanged)
                    {
                        this.SetToRefreshShipHangarWhenReturn(m_currIntent as UIIntentReturnable);
                    }
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                    return;
                }
                OnAssemblyNetTaskReqReturnSuccessed(onEnd);
            };
            hangarShipAddWeaponEquip2SlotReqNetTask.Start();
        }

        /// <summary>
        /// Checks tech prerequisites on the real ship, then CPU and power on the fake ship, which
        /// must already hold the candidate via SetItemToFakeShipSlotGroup. A limit fails only if
        /// the item itself costs something: CPU max 100, fake total 105, item cost 10 returns -418;
        /// the same totals with cost 0 pass.
        /// </summary>
        protected int CheckIsAbleAddWeaponEquip(ILBStoreItemClient item)
        {
            if (!(m_ILBStaticShipInterface as LBStaticPlayerShipClient).GetLBWeaponEquipSetup().IsDependTechReadyForWeaponEquip(
                item.GetItemType(), ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>())))
            {
                return -422;
            }

            var staticBasicCtx = this.m_ILBFakeStaticShipInterface.GetLBStaticBasicCtx() as LogicBlockShipCompStaticBasicCtxClient;
            float changeCPU = 0f;
            float changePower = 0f;
            // Only equipment and weapons carry CPU and power costs here; any other type keeps both
            // at 0 and so skips both limit checks.
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_Equip:
                    ConfigDataShipEquipInfo equipInfo = item.GetConfigInfo<ConfigDataShipEquipInfo>();
                    changeCPU = equipInfo.CPUCost;
                    changePower = equipInfo.PowerCost;
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    ConfigDataWeaponInfo weaponInfo = item.GetConfigInfo<ConfigDataWeaponInfo>();
                    changeCPU = weaponInfo.CPUCost;
                    changePower = weaponInfo.PowerCost;
                    break;
                default:
                    break;
            }

            float cpuMax = staticBasicCtx.GetShipCPUMaxVaule();
            float fakeCPU = (this.m_ILBFakeStaticShipInterface as ILBStaticPlayerShip).GetLBWeaponEquipSetupEnv().GetAllItemCostCPU();
            // The fake total already includes the candidate, so this compares the limit with the
            // ship after fitting; an equal total passes.
            if (changeCPU > 0f && cpuMax < fakeCPU)
            {
                return -418;
            }

            float powerMax = staticBasicCtx.GetShipPowerMaxValue();
            float fakePower = (this.m_ILBFakeStaticShipInterface as ILBStaticPlayerShip).GetLBWeaponEquipSetupEnv().GetAllItemCostPower();
            if (changePower > 0f && powerMax < fakePower)
            {
                return -419;
            }

            return (int)ErrorCodes.OK;
        }

        /// <summary>
        /// Refresh parameters are written, the task returns, then m_isWeaponEquipEquiped is
        /// cleared. The flag must be read in SetToRefreshShipHangarWhenReturn before that reset.
        /// </summary>
        protected void ReturnToShipHangarUITask(UIIntentReturnable uiIntent, Action<bool> onEnd)
        {
            SetToRefreshShipHangarWhenReturn(uiIntent);
            UIManager.Instance.ReturnUITask(uiIntent.PrevTaskIntent, onEnd);
            m_isWeaponEquipEquiped = false;
        }

        /// <summary>
        /// Restores the hangar's previous mode from ParamKey_PreTaskLastMode and asks it to refresh
        /// the current ship only, passing whether an item was actually fitted.
        /// </summary>
        private void SetToRefreshShipHangarWhenReturn(UIIntentReturnable uiIntent)
        {
            uiIntent.PrevTaskIntent.TargetMode = uiIntent.GetClassParam<string>(ParamKey_PreTaskLastMode);
            UIIntentCustom prevTaskIntentCustom = uiIntent.PrevTaskIntent as UIIntentCustom;
            prevTaskIntentCustom.SetParam(ShipHangarUITask.ParamKey_IsShipDataChanged, true);
            prevTaskIntentCustom.SetParam(ShipHangarUITask.ParamKey_ShipListRefreshMode, ShipHangarUITask.ShipListRefreshMode_RefreshSingle);
            prevTaskIntentCustom.SetParam(ShipHangarUITask.ParameKey_IsInRepeatUserGuide, false);
            prevTaskIntentCustom.SetParam(ShipHangarUITask.ParamKey_IsWeaponEquipEquiped, this.m_isWeaponEquipEquiped);
        }

        protected string GetTitleName()
        {
            // High slots pick an ammo or weapon title by mode; any other slot type falls back to
            // the high slot title.
            switch (this.m_lbStaticSlotGroup.GetSlotType())
            {
                case ShipEquipSlotType.ShipEquipSlotType_High:
                    if (this.m_isEditAmmo)
                    {
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponEquipSetTitle_HighSlotAmmo);
                    }
                    else
                    {
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponEquipSetTitle_HighSlot);
                    }
                case ShipEquipSlotType.ShipEquipSlotType_Middle:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponEquipSetTitle_MiddleSlot);
                case ShipEquipSlotType.ShipEquipSlotType_Low:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponEquipSetTitle_LowSlot);
            }
            return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponEquipSetTitle_HighSlot);
        }

        protected string GetFilterTitleName()
        {
            // Same slot mapping as GetTitleName but with filter names; other slot types fall back
            // to the same string as GetTitleName's fallback.
            switch (this.m_lbStaticSlotGroup.GetSlotType())
            {
                case ShipEquipSlotType.ShipEquipSlotType_High:
                    if (this.m_isEditAmmo)
                    {
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponEquipSetFilterName_HighSlotAmmo);
                    }
                    else
                    {
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponEquipSetFilterName_HighSlot);
                    }
                case ShipEquipSlotType.ShipEquipSlotType_Middle:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponEquipSetFilterName_MiddleSlot);
                case ShipEquipSlotType.ShipEquipSlotType_Low:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponEquipSetFilterName_LowSlot);
            }
            return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponEquipSetTitle_HighSlot);
        }

        /// <summary>
        /// Maps the personal filter's current tab to a shop category and a default type. Ammo takes
        /// its type from the slot's weapon category; unmatched cases keep the _Max values.
        /// </summary>
        private void GetItemBuyNpcShopItemType(out NpcShopItemCategory category, out NpcShopItemType type)
        {
            type = NpcShopItemType.NpcShopItemType_Max;
            category = NpcShopItemCategory.NpcShopItemCategory_Max;
            switch (this.m_itemStoreFilter.CurrItemTabType)
            {
                case ItemStoreListUIController.ItemStoreTabType.Ammo:
                    category = NpcShopItemCategory.NpcShopItemCategory_Ammo;
                    switch (this.m_lbStaticSlotGroup.GetWeaponCategory())
                    {
                        case WeaponCategory.WeaponCategory_Cannon:
                            type = NpcShopItemType.NpcShopItemType_Ammo_Cannon;
                            break;
                        case WeaponCategory.WeaponCategory_Drone:
                            type = NpcShopItemType.NpcShopItemType_Ammo_Drone;
                            break;
                        case WeaponCategory.WeaponCategory_Laser:
                            type = NpcShopItemType.NpcShopItemType_Ammo_Laser;
                            break;
                        case WeaponCategory.WeaponCategory_Missile:
                            type = NpcShopItemType.NpcShopItemType_Ammo_Missile;
                            break;
                        case WeaponCategory.WeaponCategory_Plasma:
                            type = NpcShopItemType.NpcShopItemType_Ammo_Plasma;
                            break;
                        case WeaponCategory.WeaponCategory_Railgun:
                            type = NpcShopItemType.NpcShopItemType_Ammo_Railgun;
                            break;
                        default:
                            break;
                    }
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Device:
                    category = NpcShopItemCategory.NpcShopItemCategory_Device;
                    type = NpcShopItemType.NpcShopItemType_Device_SelfEnhancer;
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Component:
                    category = NpcShopItemCategory.NpcShopItemCategory_Component;
                    type = NpcShopItemType.NpcShopItemType_Component_DamageEnhancer;
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Weapon:
                    category = NpcShopItemCategory.NpcShopItemCategory_Weapon;
                    type = NpcShopItemType.NpcShopItemType_Weapon_Railgun;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves the auction filter and dropdown into this intent before pausing, so the next
        /// InitDataFromUIIntent restores them, then clears the background's selected ship.
        /// </summary>
        private void EnterOtherTask()
        {
            (this.m_currIntent as UIIntentCustom).SetParam(ParamKey_SelectedItemFilterType, this.m_currAuctionFilter);
            (this.m_currIntent as UIIntentCustom).SetParam(ParamKey_SelectDropDownValue, m_itemStoreFilter.CurrDropdownValue);
            Pause();
            ShipHangarBGUITask shipHangarBGUITask = UIManager.Instance.FindUITaskWithName(ShipHangarBGUITask.TaskName, false) as ShipHangarBGUITask;
            if (shipHangarBGUITask != null)
            {
                shipHangarBGUITask.SetCurrSelectHangarShip(null);
            }
        }

        /// <summary>
        /// Accepts weapons and high-slot equipment; equipment with no config is rejected.
        /// </summary>
        protected List<Func<ILBStoreItemClient, bool>> GetHighSlotItemFilters()
        {
            return new List<Func<ILBStoreItemClient, bool>>()
            {
                delegate (ILBStoreItemClient storeItem)
                {
                    if (storeItem.GetItemType() == StoreItemType.StoreItemType_Equip
                        || storeItem.GetItemType() == StoreItemType.StoreItemType_Weapon)
                    {
                        if (storeItem.GetItemType() == StoreItemType.StoreItemType_Equip)
                        {
                            var equipInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                            if (equipInfo == null || equipInfo.SlotType != ShipEquipSlotType.ShipEquipSlotType_High)
                                return false;
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            };
        }

        /// <summary>
        /// Builds the item's own flag set from rank, sub-rank and size, and lets HasItemFilterType
        /// test it against m_currAuctionFilter.
        /// </summary>
        protected bool GetAuctionConditionFilter(ILBStoreItemClient item)
        {
            AuctionBuyItemFilterType auctionBuyItemFilter = AuctionBuyItemFilterType.None;
            RankType rankType = ClientStoreItemBaseHelper.GetItemRankLevel(item);
            auctionBuyItemFilter |= ItemFilterUIController.GetItemRankFilter(rankType);

            SubRankType subRankType = ClientStoreItemBaseHelper.GetItemSubRankLevel(item);
            auctionBuyItemFilter |= ItemFilterUIController.GetItemSubRankFilter(subRankType);

            ShipSizeType shipSizeType = ClientStoreItemBaseHelper.GetItemSizeType(item);
            auctionBuyItemFilter |= ItemFilterUIController.GetItemSizeFilter(shipSizeType);

            if (ItemFilterUIController.HasItemFilterType(m_currAuctionFilter, auctionBuyItemFilter))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each predicate captures the slot weapon's config. Drone and missile weapons accept only
        /// their own ammo item type; the other listed categories accept normal ammo of the same
        /// category. The ammo ID must always be in AvailableAmmoType, and any other weapon category
        /// accepts nothing.
        /// </summary>
        protected List<Func<ILBStoreItemClient, bool>> GetWeaponAmmoItemFilters(ConfigDataWeaponInfo weaponConfInfo)
        {
            return new List<Func<ILBStoreItemClient, bool>>()
            {
                delegate (ILBStoreItemClient storeItem)
                {
                    switch (weaponConfInfo.Category)
                    {
                        case WeaponCategory.WeaponCategory_Drone:
                            //无人机武器只能装填专属弹药
                            if (storeItem.GetItemType() == StoreItemType.StoreItemType_DroneAmmo)
                            {
                                var ammoInfo = storeItem.GetConfigInfo<ConfigDataDroneInfo>();
                                if (weaponConfInfo.AvailableAmmoType.Contains(ammoInfo.ID))
                                    return true;
                            }
                            break;
                        case WeaponCategory.WeaponCategory_Missile:
                            //导弹系统只能装填导弹
                            if (storeItem.GetItemType() == StoreItemType.StoreItemType_MissileAmmo)
                            {
                                var ammoInfo = storeItem.GetConfigInfo<ConfigDataMissileInfo>();
                                if (weaponConfInfo.AvailableAmmoType.Contains(ammoInfo.ID))
                                    return true;
                            }
                            break;
                        case WeaponCategory.WeaponCategory_Laser:
                            //激光武器
                            if (storeItem.GetItemType() == StoreItemType.StoreItemType_NormalAmmo)
                            {
                                var ammoInfo = storeItem.GetConfigInfo<ConfigDataAmmoInfo>();
                                if (ammoInfo.Category == WeaponCategory.WeaponCategory_Laser
                                  && weaponConfInfo.AvailableAmmoType.Contains(ammoInfo.ID))
                                    return true;
                            }
                            break;
                        case WeaponCategory.WeaponCategory_Plasma:
                            //等离子武器
                            if (storeItem.GetItemType() == StoreItemType.StoreItemType_NormalAmmo)
                            {
                                var ammoInfo = storeItem.GetConfigInfo<ConfigDataAmmoInfo>();
                                if (ammoInfo.Category == WeaponCategory.WeaponCategory_Plasma
                                    && weaponConfInfo.AvailableAmmoType.Contains(ammoInfo.ID))
                                    return true;
                            }
                            break;
                        case WeaponCategory.WeaponCategory_Railgun:
                            //磁轨炮只能装填重金属弹头
                            if (storeItem.GetItemType() == StoreItemType.StoreItemType_NormalAmmo)
                            {
                                var ammoInfo = storeItem.GetConfigInfo<ConfigDataAmmoInfo>();
                                if (ammoInfo.Category == WeaponCategory.WeaponCategory_Railgun
                                     && weaponConfInfo.AvailableAmmoType.Contains(ammoInfo.ID))
                                    return true;
                            }
                            break;
                        case WeaponCategory.WeaponCategory_Cannon:
                            //回旋炮
                            if (storeItem.GetItemType() == StoreItemType.StoreItemType_NormalAmmo)
                            {
                                var ammoInfo = storeItem.GetConfigInfo<ConfigDataAmmoInfo>();
                                if (ammoInfo.Category == WeaponCategory.WeaponCategory_Cannon
                                    && weaponConfInfo.AvailableAmmoType.Contains(ammoInfo.ID))
                                    return true;
                            }
                            break;
                    }
                    return false;
                }
            };
        }

        protected List<Func<ILBStoreItemClient, bool>> GetMiddleSlotItemFilters()
        {
            return new List<Func<ILBStoreItemClient, bool>>()
            {
                delegate (ILBStoreItemClient storeItem)
                {
                    if(storeItem.GetItemType() == StoreItemType.StoreItemType_Equip)
                    {
                        var equipInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                        return equipInfo != null && equipInfo.SlotType == ShipEquipSlotType.ShipEquipSlotType_Middle;
                    }
                    else
                    {
                        return false;
                    }
                }
            };
        }

        protected List<Func<ILBStoreItemClient, bool>> GetLowSlotItemFilters()
        {
            return new List<Func<ILBStoreItemClient, bool>>()
            {
                delegate (ILBStoreItemClient storeItem)
                {
                    if(storeItem.GetItemType() == StoreItemType.StoreItemType_Equip)
                    {
                        var equipInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                        return equipInfo != null && equipInfo.SlotType == ShipEquipSlotType.ShipEquipSlotType_Low;
                    }
                    else
                    {
                        return false;
                    }
                }
            };
        }

        /// <summary>
        /// Wrappers so the rest of the class passes the typed enum; its int value is the mask key
        /// in the pipeline context.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return this.m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            this.m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Guard read by OnItemStoreTypeChangeButtonClick; see UpdateView and
        /// ClearContextOnUpdateViewEnd.
        /// </summary>
        bool m_isDuringUpdateView = false;

        /// <summary>
        /// Recommended items sort first. Flags are 1 or 0, so bFlag - aFlag is -1 when only A is
        /// recommended, which puts A ahead; equal flags fall back to
        /// StoreItemUIHelper.StoreItemComparer.
        /// </summary>
        public int StoreItemComparerByRecommend(ILBStoreItemClient itemA, ILBStoreItemClient itemB)
        {
            int aFlag = GetRecommendFlagForSort(itemA);
            int bFlag = GetRecommendFlagForSort(itemB);
            if (aFlag != bFlag)
                return bFlag - aFlag;
            return StoreItemUIHelper.StoreItemComparer(itemA, itemB);
        }

        /// <summary>
        /// An item counts as recommended only if the store has a mark for its type, config and bind
        /// state and its size matches that of the item now in the slot group. Unlike
        /// GetRecommendFlag, this does not touch m_isRecommendChanged.
        /// </summary>
        private int GetRecommendFlagForSort(ILBStoreItemClient item)
        {
            int configId = ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>());
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockItemStoreClient lbItemStore = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
            bool recomend =
                lbItemStore.IsStoreItemAlreadyHaveRecommendMark(item.GetItemType(), configId, item.IsBind(), false);

            ShipSizeType recommendItemSizeType = GetStoreItemSizeType(m_lbStaticSlotGroup.GetItemType(), m_lbStaticSlotGroup.GetItemConfId());
            ShipSizeType curItemSizeType = GetStoreItemSizeType(item.GetItemType(), configId);
            // Only weapons and equipment resolve a size, so an ammo item resolves to Invalid and
            // keeps its mark only if the slot item also resolves to Invalid.
            if (curItemSizeType != recommendItemSizeType)
            {
                recomend = false;
            }

            return recomend ? 1 : 0;
        }

        /// <summary>
        /// Looks sizes up in config data by id; types other than weapon and equipment give Invalid.
        /// </summary>
        private ShipSizeType GetStoreItemSizeType(StoreItemType itemType, int itemId)
        {
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                var weaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                return weaponInfo.SizeType;
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                var equipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                return equipInfo.SizeType;
            }
            return ShipSizeType.ShipSizeType_Invalid;
        }

        /// <summary>
        /// The same store lookup as the sort, but finding a mark also sets m_isRecommendChanged for
        /// the Back button.
        /// </summary>
        private bool GetRecommendFlag(StoreItemType itemType, int configId, bool isBind)
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockItemStoreClient lbItemStore = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
            bool recomend =
                lbItemStore.IsStoreItemAlreadyHaveRecommendMark(itemType, configId, isBind, false);
            if (recomend)
            {
                m_isRecommendChanged = true;
            }
            return recomend;
        }

        /// <summary>
        /// Marks every recommendation for the equipped item's type and config as visited; null or
        /// empty groups are skipped.
        /// </summary>
        private void ClearAllRecomendFlag()
        {
            if (m_lbStaticSlotGroup != null && !m_lbStaticSlotGroup.IsGroupEmpty())
            {
                ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockItemStoreClient lbItemStore = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
                lbItemStore.SetAllRecommendMarkVisitedForCertainItem(
                   m_lbStaticSlotGroup.GetItemType(), m_lbStaticSlotGroup.GetItemConfId());
            }
        }

        /// <summary>
        /// Called for each list cell as it is filled. Guild cells never show the flag. Otherwise
        /// the flag shows when the item has a mark, the slot group is not empty and, if the slot
        /// holds a weapon or equipment, the sizes match.
        /// </summary>
        private void OnItemFilled(ILBStoreItemClient item, CommonItemIconUIController ctr)
        {
            if (m_currDepotType == DepotTpye.GuildShipHangarStore)
            {
                ctr.SetRecommendItemFlag(false);
                return;
            }

            if (m_lbStaticSlotGroup != null)
            {
                int configId = ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>());
                bool recommenFlag = GetRecommendFlag(item.GetItemType(), configId, item.IsBind());

                bool substanceRecommended = false;
                if (recommenFlag)
                {
                    if (this.m_lbStaticSlotGroup.GetItemType() == StoreItemType.StoreItemType_Equip || this.m_lbStaticSlotGroup.GetItemType() == StoreItemType.StoreItemType_Weapon)
                    {
                        ShipSizeType recommenItemSizeType = GetStoreItemSizeType(this.m_lbStaticSlotGroup.GetItemType(), this.m_lbStaticSlotGroup.GetItemConfId());
                        ShipSizeType curItemSizeType = GetStoreItemSizeType(item.GetItemType(), configId);
                        if (curItemSizeType == recommenItemSizeType)
                        {
                            substanceRecommended = true;
                        }
                    }
                    else
                    {
                        // Slot contents other than weapons and equipment skip the size check.
                        substanceRecommended = true;
                    }
                }

                ctr.SetRecommendItemFlag(recommenFlag && substanceRecommended
                    && !m_lbStaticSlotGroup.IsGroupEmpty());
            }
        }

        /// <summary>
        /// Guild counterpart of the success path. It raises no EventOnReturnToPreTask and returns
        /// only when the previous task is GuildFlagShipHangarUITask.
        /// </summary>
        protected void OnAssemblyNetTaskReqReturnSuccessedGuildFlagShip(Action<bool> onEnd)
        {
            m_isWeaponEquipEquiped = true;
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_ShipHangar_ChangeEquip);
            PlayUIProcess(this.m_mainCtrl.ShowItemDetailInfoPanel(false, false, false), true, (UIProcess process, bool result) =>
            {
                Pause();
                UIIntentReturnable uiIntent = this.m_currIntent as UIIntentReturnable;
                if (uiIntent != null && uiIntent.PrevTaskIntent != null && uiIntent.PrevTaskIntent.TargetTaskName == GuildFlagShipHangarUITask.TaskName)
                {
                    ReturnToShipHangarUITaskGuild(uiIntent, onEnd);
                }
            });
        }

        /// <summary>
        /// Writes keys as literal strings into the previous intent. A full refresh re-requests
        /// hangar and guild store info and sets the selected ship to -1; the default refreshes only
        /// the current ship. The fitted flag is reset after returning.
        /// </summary>
        protected void ReturnToShipHangarUITaskGuild(UIIntentReturnable uiIntent, Action<bool> onEnd, bool isNeedRefreshGuildShipHangar = false)
        {
            uiIntent.PrevTaskIntent.TargetMode = uiIntent.GetClassParam<string>(ParamKey_PreTaskLastMode);
            UIIntentCustom prevTaskIntentCustom = uiIntent.PrevTaskIntent as UIIntentCustom;
            if (isNeedRefreshGuildShipHangar)
            {
                prevTaskIntentCustom.SetParam("NeedRequsetShipHangarInfo", true);
                prevTaskIntentCustom.SetParam("NeedRequsetGuildStoreInfo", true);
                prevTaskIntentCustom.SetParam("ShipListRefreshMode", "RefreshAll");
                prevTaskIntentCustom.SetParam("SelectHangarShipIndex", -1);
            }
            else
            {
                prevTaskIntentCustom.SetParam("IsShipDataChanged", true);
                prevTaskIntentCustom.SetParam("ShipListRefreshMode", "RefreshSingle");
            }
            UIManager.Instance.ReturnUITask(uiIntent.PrevTaskIntent, onEnd);
            m_isWeaponEquipEquiped = false;
        }

        /// <summary>
        /// A local validity check runs first with the current server time; the guild hangar is then
        /// locked, and the request is sent only if the lock callback reports true.
        /// </summary>
        protected void SendAddWeaponEquipByGuildFlagReq(Action<bool> onEnd)
        {
            ILBStoreItemClient currItem = this.GetCurrSelectItem() as ILBStoreItemClient;
            if (currItem == null)
            { //装配失败
                TipWindowUITask.ShowTipWindowWithErrorCode(-108);
                if (onEnd != null)
                    onEnd(false);
                return;
            }

            ProjectXPlayerContext pplayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            bool isVaild = pplayerCtx.GetLBGuild()
                 .CheckForGuildFlagShipAddModuleEquip(this.m_GuildShipHangarInstanceId, (this.m_ILBStaticShipInterface as LBStaticFlagShipClient).GetHangarIndex(),
                 this.m_lbStaticSlotGroup.GetGroupIndex(), currItem.GetStoreItemIndex(),
                  pplayerCtx.GetCurrServerTime(), out int res);
            if (!isVaild)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(res);
                if (onEnd != null)
                    onEnd(false);
                return;
            }

            GuildUIHelper.TryLockingGuildFlagShipHangar(true, (bool end) =>
            {
                if (end)
                {
                    var mStaticShipInfo = (this.m_ILBStaticShipInterface.GetShipDataContainer() as IStaticFlagShipDataContainer).GetReadOnlyShipInstanceInfo();

                    // The module slot entry sent is taken from the ship's module slot list at the
                    // slot group's index.
                    GuildFlagShipHangarShipAddModuleEquip2SlotReqNetTask guildWeaponEquip2SlotReqNetTask = new GuildFlagShipHangarShipAddModuleEquip2SlotReqNetTask(
                        this.m_GuildShipHangarInstanceId,
                        mStaticShipInfo.m_shipHangarIndex,
                        mStaticShipInfo.m_storeItemIndex,
                        this.m_lbStaticSlotGroup.GetGroupIndex(),
                         currItem.GetStoreItemIndex(),
                        mStaticShipInfo.m_moduleSlotList[this.m_lbStaticSlotGroup.GetGroupIndex()]);

                    guildWeaponEquip2SlotReqNetTask.EventOnStop += delegate (Task task)
                    {
                        GuildFlagShipHangarShipAddModuleEquip2SlotReqNetTask netTask = task as GuildFlagShipHangarShipAddModuleEquip2SlotReqNetTask;
                        if (netTask.IsNetworkError)
                            return;

                        if (netTask.m_ackResult == null)
                            return;

                        // onEnd(false) is called before the error handler, which may pause and
                        // return.
                        if (netTask.m_ackResult != (int)ErrorCodes.OK)
                        {
                            if (onEnd != null)
                                onEnd(false);

                            OnGuildFlagShipAddModuleEquip2SlotError(netTask.m_ackResult.Value);
                        }
                        else
                        {
                            OnAssemblyNetTaskReqReturnSuccessedGuildFlagShip(onEnd);
                        }
                    };

                    guildWeaponEquip2SlotReqNetTask.Start();
                }
            });
        }

        /// <summary>
        /// For -3016 the guild store info is requested again and, when that succeeds, the pipeline
        /// reruns without enabling any masks here. Any other code pauses and returns to the guild
        /// hangar with a full refresh.
        /// </summary>
        private void OnGuildFlagShipAddModuleEquip2SlotError(int errorCode)
        {
            TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
            switch (errorCode)
            {
                case -3016:
                    var auctionGoodsItemReqNetTask = new GuildItemStoreInfoReqNetTask(false);
                    auctionGoodsItemReqNetTask.EventOnStop += (Task storeInfoTask) =>
                    {
                        GuildItemStoreInfoReqNetTask netTask = storeInfoTask as GuildItemStoreInfoReqNetTask;
                        if (netTask == null)
                        { return; }

                        if (netTask.m_result != (int)ErrorCodes.OK)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(netTask.m_result);
                            return;
                        }

                        StartUpdatePipeLine(null);
                    };
                    auctionGoodsItemReqNetTask.Start();
                    break;
                default:
                    Pause();
                    ReturnToShipHangarUITaskGuild(this.CurrentIntent as UIIntentReturnable, null, true);
                    break;
            }
        }

        /// <summary>
        /// Runs only when the intent asked for the repeatable guide and no regular guide is active.
        /// The flag is cleared when the guide is skipped or when its callback runs, so it fires
        /// once.
        /// </summary>
        private void StartRepeatUserGuide()
        {
            if (!m_isInRepeatUserGuide || UserGuideUITask.IsInUserGuide())
            {
                m_isInRepeatUserGuide = false;
                return;
            }

            RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(GetLayerCamera(), m_mainCtrl.ConfirmButton.transform as RectTransform, (bool isClick) =>
            {
                m_isInRepeatUserGuide = false;
            }, true);
        }

    }
}
