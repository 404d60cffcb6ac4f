/*
 * Runs the guild wallet and guild store screen as one UI task with two modes. It switches between
 * them by setting CurrentIntent.TargetMode and rerunning the update pipeline. Before start or
 * resume it fetches server data for the target mode; UpdateDataCache then turns that data and the
 * current menu selection into a filtered item list or money snapshots, CollectAllDynamicResForLoad
 * gathers the icons they need, and UpdateView feeds six UI controllers and plays one parallel
 * show/hide process. Button and menu handlers change shared selection fields (tab, drop-down
 * index, selected item, currency tip) and enable pipeline mask bits that tell the next pass which
 * parts to refresh. Network replies arrive in EventOnStop callbacks, which store results in fields
 * before the caller's continuation runs.
 */
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.Events;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Keeps selection and server data across pipeline passes: handlers and network callbacks write
    /// the fields, and the next UpdateDataCache and UpdateView read them.
    /// </summary>
    public sealed class GuildStoreUITask : GuildUITaskBase
    {
        private int InputStringValidSize = 200;
        /// <summary>
        /// Both mode names are compared against intent.TargetMode and m_currMode in every mode
        /// switch; PrepareForStartOrResume sends an intent with any mode other than the store one
        /// down the wallet request path.
        /// </summary>
        public const string TaskModeWallet = "WalletDetail";
        public const string TaskModeStore = "StoreDetail";
        /// <summary>
        /// Daily donation limit in trade money, read from config on the first pipeline pass and
        /// used both as the donate panel's limit and as the upper bound of its reachable amount.
        /// </summary>
        private int m_maxDonateCount;
        /// <summary>
        /// Player money snapshot taken only when the donate panel is requested, then passed
        /// unchanged to that panel.
        /// </summary>
        private ulong m_bindMoney;
        private ulong m_tradeMoney;
        private ulong m_readMoney;
        /// <summary>
        /// Intent parameter keys; a positive tab-type value under ParamKeySelectTabType makes the
        /// store open on that tab, after which UpdateDataCache writes 0 to both keys.
        /// </summary>
        public const string ParamKeySelectTabType = "ParamKeySelectTabType";
        public const string ParamKeySelectDropDown = "ParamKeySelectDropDown";
        /// <summary>
        /// Refreshed from the guild resource-view permission on every UpdateView; while false,
        /// category clicks show a no-permission tip and change nothing.
        /// </summary>
        private bool m_hasStorePermission;
        /// <summary>
        /// Wallet data copied from the last successful wallet info reply and handed to the wallet
        /// controller when UpdateWalletInfo is flagged.
        /// </summary>
        private string m_announcementStr;
        private int m_occupySolarSystemCount;
        private ulong m_informationPointAddValue;
        /// <summary>
        /// Index of the highlighted item in the store list; -1 means none and is restored whenever
        /// the tab or drop-down changes or the selection is cleared.
        /// </summary>
        private int m_selectIdx = -1;
        /// <summary>
        /// 1-based index into a tab's drop-down entries as numbered by InitAllItemDic; 0 means no
        /// drop-down entry is chosen.
        /// </summary>
        private int m_currSelectDropDown;
        /// <summary>
        /// Which currency detail popup is open in wallet mode; it stays set across passes until the
        /// background button returns it to None.
        /// </summary>
        private GuildCurrencyTipType m_guildCurrencyTipType;
        /// <summary>
        /// Tab that owns m_currSelectDropDown; a category click on this same tab restores its
        /// highlighted child, and the menu tree highlights it.
        /// </summary>
        private GuildItemListUIController.GuildStoreTabType m_lastSelectTabType;
        /// <summary>
        /// The one category item kept expanded in the menu tree, or null when none is open.
        /// </summary>
        private GuildItemCategoryMenuItemUIController m_currSelectCategoryCtrl;
        private GuildStoreDefaultUIFilter m_guildStoreDefaultUIFilter = new GuildStoreDefaultUIFilter();
        /// <summary>
        /// Per tab, the drop-down entries shown as child menu items; filled once by InitAllItemDic
        /// for tab values 1 to 8.
        /// </summary>
        private Dictionary<GuildItemListUIController.GuildStoreTabType, List<GuildItemTypeMenuItemData>> m_guildType2ItemType = new Dictionary<GuildItemListUIController.GuildStoreTabType, List<GuildItemTypeMenuItemData>>();
        /// <summary>
        /// Items passing the current filter; replaced only when IsSelectedItemTypeChanged is
        /// flagged, and its count decides whether the store shows the empty-state process.
        /// </summary>
        private List<ILBStoreItemClient> m_guildStoreShowItemList = new List<ILBStoreItemClient>();
        private List<ProGuildDonateRankingItemInfo> m_guildDonateRankingList = new List<ProGuildDonateRankingItemInfo>();
        private List<GuildCurrencyLogInfo> m_guildDonateLogList = new List<GuildCurrencyLogInfo>();
        private GuildStoreUIController m_guildStoreUIController;
        private GuildItemListUIController m_guildItemListUIController;
        private GuildWalletUIController m_guildWalletUIController;
        private DonateTradeMoneyPanelUIController m_donateTradeMoneyPanelUIController;
        private GuildItemMenuTreeUIController m_guildItemMenuTreeUIController;
        private GuildCurrencyDetailInfoPanelUIController m_guildCurrencyDetailInfoPanelUIController;

        /// <summary>
        /// OnResume and InitLayerStateOnLoadAllResCompleted address layers by index 0 and 1, so
        /// this order must stay in step with them.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "GuildStoreUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Warehouse/GuildStoreUIPrefab.prefab",
                m_isUILayer = true
            },
            new UITaskBase.LayerDesc
            {
                m_layerName = "GuildCurrencyDetailInfoPanelUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Warehouse/GuildCurrencyDetailInfoPanelUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        /// <summary>
        /// Order must match the indices 0 to 5 that AutomationInitUIControllers casts from
        /// m_uiCtrlArray; each controller attaches at a path inside its named layer.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildStoreUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildStoreUIController"),
                m_ctrlName = "GuildStoreUIController"
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildStoreUILayer",
                m_attachPath = "./ItemGroup",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildItemListUIController"),
                m_ctrlName = "GuildItemListUIController"
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildStoreUILayer",
                m_attachPath = "./WalletGroup",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildWalletUIController"),
                m_ctrlName = "GuildWalletUIController"
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildStoreUILayer",
                m_attachPath = "./DonatePanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DonateTradeMoneyPanelUIController"),
                m_ctrlName = "DonateTradeMoneyPanelUIController"
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildStoreUILayer",
                m_attachPath = "./GuildWarehouseItemCategoryToggleGroup/GuildWarehouseItemCategoryToggleGroupUIPrefab/Viewport/Content/GuildItemMenuTree",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildItemMenuTreeUIController"),
                m_ctrlName = "GuildItemMenuTreeUIController"
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildCurrencyDetailInfoPanelUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildCurrencyDetailInfoPanelUIController"),
                m_ctrlName = "GuildCurrencyDetailInfoPanelUIController"
            }
        };

        public GuildStoreUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Fetches server data before the task starts or resumes and reports success through
        /// onPrepareEnd: store mode forces a fresh item store request, and any other mode loads
        /// wallet info followed by forced guild currency info.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, System.Action<bool> onPrepareEnd)
        {
            switch (intent.TargetMode)
            {
                case TaskModeStore:
                    SendGuildItemStoreInfoReq(onPrepareEnd, true, true);
                    break;
                default:
                    SendGuildWalletInfoReq(onPrepareEnd, true);
                    break;
            }
        }

        /// <summary>
        /// Registers the wallet and store modes with the base task so an intent can target either
        /// one.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(TaskModeWallet, new string[] { TaskModeStore });
        }

        /// <summary>
        /// Blurs the 3D layer behind the screen; OnStop and OnPause turn the blur off and OnResume
        /// turns it back on, so it is active only while this task is shown.
        /// </summary>
        protected override bool OnStart(UIIntent intent, System.Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Detaches every button and event handler before the base stop so controllers no longer
        /// call into a stopped task.
        /// </summary>
        protected override void OnStop()
        {
            UnregisterUIEvent();
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        /// <summary>
        /// Either layer may have left the scene stack while paused; each is pushed again only when
        /// its state is not InStack, so no layer is pushed twice.
        /// </summary>
        protected override bool OnResume(UIIntent intent, System.Action<bool> onPipelineEnd)
        {
            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Always true, so UpdateDataCache runs on every pipeline pass; the mask bits and pipeline
        /// flags inside it decide what is actually recomputed.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            // The config limit and the tab dictionary are set up only on the first pass; later
            // passes reuse them.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_maxDonateCount = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildDonateTradeMoneySumLimitOneDay).Value;
                InitAllItemDic();
            }
            switch (m_currMode)
            {
                case TaskModeStore:
                    // Tab parameter applied on first entry or resume. For example, a parameter of
                    // tab 3 whose entry list is non-empty picks drop-down 1 (the first entry's
                    // 1-based index) and sets the filter to tab 3, drop-down 1; a tab with no
                    // entries keeps drop-down 0.
                    if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
                    {
                        UIIntentCustom intent = (UIIntentCustom)CurrentIntent;
                        GuildItemListUIController.GuildStoreTabType selectTabType = intent.GetStructParam<GuildItemListUIController.GuildStoreTabType>(ParamKeySelectTabType);
                        if ((int)selectTabType > 0)
                        {
                            EnablePipelineStateMask(PipeLineStateMaskType.ResetToggleState);
                            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateAllStoreItem);
                            EnablePipelineStateMask(PipeLineStateMaskType.IsSelectedItemTypeChanged);
                            m_lastSelectTabType = selectTabType;
                            m_currSelectDropDown = 0;
                            List<GuildItemTypeMenuItemData> itemTypeList;
                            if (m_guildType2ItemType.TryGetValue(selectTabType, out itemTypeList) && itemTypeList.Count > 0)
                            {
                                m_currSelectDropDown = itemTypeList[0].m_itemTypeIndex;
                            }
                            m_guildStoreDefaultUIFilter.SetFixedItemType(selectTabType);
                            m_guildStoreDefaultUIFilter.SetFixedDropDownType(m_currSelectDropDown);
                            // Writing 0 back means later resumes with the same intent no longer
                            // force this tab selection, because 0 fails the positive check above.
                            intent.SetParam(ParamKeySelectTabType, 0);
                            intent.SetParam(ParamKeySelectDropDown, 0);
                        }
                    }
                    // The filtered list is rebuilt only when the item type changed, so clicking a
                    // single item reuses the existing list.
                    if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsSelectedItemTypeChanged))
                    {
                        List<System.Func<ILBStoreItemClient, bool>> itemFilters = m_guildStoreDefaultUIFilter.GetItemFilters();
                        m_guildStoreShowItemList = GuildUIHelper.GetGuildFilteredItemList(itemFilters);
                    }
                    break;
                case TaskModeWallet:
                    // Money values are read only when the donate panel is about to open, so the
                    // panel shows the player's balances at that moment.
                    if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowDonatePanel))
                    {
                        m_bindMoney = PlayerCtx.GetLBCharacter().GetBindMoney();
                        m_tradeMoney = PlayerCtx.GetLBCharacter().GetTradeMoney();
                        m_readMoney = PlayerCtx.GetLBCharacter().GetRealMoney();
                    }
                    break;
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Collects icon paths to load for this pass: common item, profession and tab icons on the
        /// first pass, then icons for what the current mode will display.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resList);
                NpcUIHelper.CollectProfessionTypeIconResPath(resList);
                // Tab values 1 to 8 are the same range InitAllItemDic builds, so every tab toggle
                // has its sprite loaded.
                for (int i = 1; i < 9; i++)
                {
                    resList.Add(StringFormatUtil.GetGuildItemStoreTabSpriteIconPath((GuildItemListUIController.GuildStoreTabType)i));
                }
            }
            switch (m_currMode)
            {
                case TaskModeStore:
                    // Uses the currently cached m_guildStoreShowItemList, so the icons match the
                    // list UpdateViewStore will draw.
                    foreach (ILBStoreItemClient item in m_guildStoreShowItemList)
                    {
                        resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(item));
                        // Blueprints also show their cost items, so each cost of item type adds
                        // that item's icon; empty paths are skipped.
                        if (item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
                        {
                            foreach (CostInfo cost in item.GetConfigInfo<ConfigDataProduceBlueprintInfo>().CostList)
                            {
                                if (cost.CostType == CostType.CostType_Item)
                                {
                                    string iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)cost.P1, cost.P2);
                                    if (!string.IsNullOrEmpty(iconPath))
                                    {
                                        resList.Add(iconPath);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case TaskModeWallet:
                    // Wallet mode needs a square avatar icon for every entry in the donation
                    // ranking.
                    foreach (ProGuildDonateRankingItemInfo rankingItem in m_guildDonateRankingList)
                    {
                        resList.Add(CharacterUIHelper.GetSquareIconFromAvatarId(rankingItem.Player.AvatarId));
                    }
                    break;
            }
            return resList;
        }

        /// <summary>
        /// After resources load, the currency detail layer (index 1) is also put on the scene
        /// stack, again only if it is not already there.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
        }

        /// <summary>
        /// Binds the controller fields by index, then subscribes to the announcement field and to
        /// the menu tree and item list events; UnregisterUIEvent removes the same set.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            AutomationInitUIControllers();
            if (m_guildWalletUIController != null)
            {
                m_guildWalletUIController.ChangeImageInputField.onEndEdit.AddListener(new UnityAction<string>(OnAnnoucementEditEnd));
            }
            if (m_guildItemMenuTreeUIController != null)
            {
                m_guildItemMenuTreeUIController.EventOnMenuItemClick += OnMenuItemClick;
            }
            if (m_guildItemListUIController != null)
            {
                m_guildItemListUIController.EventOnItemClicked += OnItemListItemClick;
                m_guildItemListUIController.EventOnItemDetailButtonClick += OnItemDetailButtonClick;
                m_guildItemListUIController.EventOnItemShareButtonClick += OnItemShareButtonClick;
            }
        }

        private void AutomationInitUIControllers()
        {
            // Relies on m_uiCtrlArray following m_uiCtrlDescArray order; with fewer than six
            // entries no field is assigned here and the null checks below skip the listeners.
            if (m_uiCtrlArray.Length >= 6)
            {
                m_guildStoreUIController = m_uiCtrlArray[0] as GuildStoreUIController;
                m_guildItemListUIController = m_uiCtrlArray[1] as GuildItemListUIController;
                m_guildWalletUIController = m_uiCtrlArray[2] as GuildWalletUIController;
                m_donateTradeMoneyPanelUIController = m_uiCtrlArray[3] as DonateTradeMoneyPanelUIController;
                m_guildItemMenuTreeUIController = m_uiCtrlArray[4] as GuildItemMenuTreeUIController;
                m_guildCurrencyDetailInfoPanelUIController = m_uiCtrlArray[5] as GuildCurrencyDetailInfoPanelUIController;
            }
            // The button names here are the same ones cleared to null in UnregisterUIEvent, so the
            // two lists must be changed together.
            if (m_guildStoreUIController != null)
            {
                m_guildStoreUIController.SetButtonClickListener("BackButton", OnBackButtonClick);
                m_guildStoreUIController.SetButtonClickListener("ShipWalletMenuItemButton", OnShipWalletMenuItemButtonClick);
            }
            if (m_guildWalletUIController != null)
            {
                m_guildWalletUIController.SetButtonClickListener("TacticalPointDetailButton", OnTacticalPointDetailButtonClick);
                m_guildWalletUIController.SetButtonClickListener("DonateButton", OnDonateButtonClick);
                m_guildWalletUIController.SetButtonClickListener("BuyButton", OnBuyButtonClick);
                m_guildWalletUIController.SetButtonClickListener("LogButton", OnLogButtonClick);
                m_guildWalletUIController.SetButtonClickListener("InformationPointDetailButton", OnInformationPointDetailButtonClick);
                m_guildWalletUIController.SetButtonClickListener("TradeMoneyDetailButton", OnTradeMoneyDetailButtonClick);
            }
            if (m_donateTradeMoneyPanelUIController != null)
            {
                m_donateTradeMoneyPanelUIController.SetButtonClickListener("CancelButton", OnCancelButtonClick);
                m_donateTradeMoneyPanelUIController.SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
                m_donateTradeMoneyPanelUIController.SetButtonClickListener("AddButton", OnAddButtonClick);
                m_donateTradeMoneyPanelUIController.SetButtonClickListener("RemoveButton", OnRemoveButtonClick);
            }
            if (m_guildCurrencyDetailInfoPanelUIController != null)
            {
                m_guildCurrencyDetailInfoPanelUIController.SetButtonClickListener("BackGroundButton", OnBackGroundButtonClick);
            }
        }

        /// <summary>
        /// Applies cached data to the controllers and plays one parallel process that shows or
        /// hides every panel for the current mode.
        /// </summary>
        protected override void UpdateView()
        {
            // The menu tree toggles are built once, from the tab dictionary and the tab icons
            // loaded on the first pass.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_guildItemMenuTreeUIController.CreateAllToggle(m_guildType2ItemType, m_dynamicResCacheDict);
            }
            // When the guild id is 0 the screen returns to the previous task without animation and
            // draws nothing.
            if (PlayerCtx.GetLBGuild().GetGuildId() == 0u)
            {
                ReturnToPreTask(false);
                return;
            }
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
            // Enabling UpdateWalletInfo here makes UpateViewWallet refresh the wallet panel on
            // every first entry and every resume.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                process.AddChild(m_guildStoreUIController.GetMainUIProcess(true, false, false));
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateWalletInfo);
            }
            // Read on each pass so a permission change takes effect at the next update, both for
            // category clicks and the tree's selected state.
            m_hasStorePermission = PlayerCtx.GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_GuildResourceView);
            switch (m_currMode)
            {
                // In wallet mode the first flag is true for the wallet panel and false for the
                // item list and empty-state process; the detail popup gets true for any tip type
                // other than None.
                case TaskModeWallet:
                    UpateViewWallet();
                    process.AddChild(m_guildItemListUIController.GetItemListUIProcess(false, true, false));
                    process.AddChild(m_guildWalletUIController.GetGuildWalletUIProcess(true, false, false));
                    process.AddChild(m_guildStoreUIController.GetEmptyUIProcess(false, true, false));
                    switch (m_guildCurrencyTipType)
                    {
                        case GuildCurrencyTipType.None:
                            process.AddChild(m_guildCurrencyDetailInfoPanelUIController.GetGuildCurrencyDetailInfoPanelUIProcess(false, false, false));
                            break;
                        case GuildCurrencyTipType.TradeMoney:
                        case GuildCurrencyTipType.InformationPoint:
                        case GuildCurrencyTipType.TacticalPoint:
                            process.AddChild(m_guildCurrencyDetailInfoPanelUIController.GetGuildCurrencyDetailInfoPanelUIProcess(true, false, false));
                            break;
                    }
                    break;
                // Store mode hides the detail popup and the wallet and shows the item list; the
                // empty-state process gets true only when the filtered list has no items.
                case TaskModeStore:
                    UpdateViewStore();
                    process.AddChild(m_guildCurrencyDetailInfoPanelUIController.GetGuildCurrencyDetailInfoPanelUIProcess(false, true, false));
                    process.AddChild(m_guildWalletUIController.GetGuildWalletUIProcess(false, true, false));
                    process.AddChild(m_guildItemListUIController.GetItemListUIProcess(true, false, false));
                    process.AddChild(m_guildStoreUIController.GetEmptyUIProcess(m_guildStoreShowItemList.Count == 0, false, false));
                    break;
            }
            // Runs in both modes so the category highlight follows the current mode, the last tab
            // and the permission.
            UpdateMenuItemCategorySelectedState();
            PlayUIProcess(process, true, null, false);
        }

        /// <summary>
        /// Refreshes the wallet panel, positions any open currency popup and opens the donate panel
        /// when requested.
        /// </summary>
        private void UpateViewWallet()
        {
            // Entering the wallet drops the store selection and highlights the wallet menu button;
            // the management permission is passed to the wallet controller with the cached data.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateWalletInfo))
            {
                ClearSelectedItemType();
                m_guildStoreUIController.SetWalletMenuItemButtonSelect(true);
                bool hasManagePermission = PlayerCtx.GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_GuildSuppliesManager);
                m_guildWalletUIController.UpdateWalletUIInfo(m_announcementStr, m_guildDonateRankingList, m_guildDonateLogList, hasManagePermission, m_occupySolarSystemCount, m_informationPointAddValue, m_dynamicResCacheDict);
            }
            // The popup is placed at the position the wallet controller reports for the detail
            // button that opened it.
            switch (m_guildCurrencyTipType)
            {
                case GuildCurrencyTipType.InformationPoint:
                    m_guildCurrencyDetailInfoPanelUIController.UpdateInformationPointDetail(m_guildWalletUIController.GetInformationPointDetailPos());
                    break;
                case GuildCurrencyTipType.TacticalPoint:
                    m_guildCurrencyDetailInfoPanelUIController.UpdateTacticalPointDetail(m_guildWalletUIController.GetTacticalPointDetailPos());
                    break;
                case GuildCurrencyTipType.TradeMoney:
                    m_guildCurrencyDetailInfoPanelUIController.UpdateTrdeMoneyDetail(m_guildWalletUIController.GetTradeMoneyDetailPos());
                    break;
            }
            // The reachable amount shown is the smaller of the daily limit and today's donations
            // plus trade money: with a limit of 1000, 300 already donated and 500 trade money it
            // is min(1000, 800) = 800.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowDonatePanel))
            {
                PlayUIProcess(m_donateTradeMoneyPanelUIController.GetGuildWalletUIProcess(true, false, true), true, null, false);
                LogicBlockGuildClient lbGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
                long donateToday = lbGuild.GetSelfDonateTradeMoneyToday();
                m_donateTradeMoneyPanelUIController.UpdateDonateTradeMoneyPanelUI((int)donateToday, m_maxDonateCount, (int)System.Math.Min((ulong)m_maxDonateCount, PlayerCtx.GetLBCharacter().GetTradeMoney() + (ulong)donateToday));
                m_donateTradeMoneyPanelUIController.UpdatePlayerMoneyUI(m_bindMoney, m_tradeMoney, m_readMoney);
            }
        }

        /// <summary>
        /// Applies store selection changes in order: restore the tab toggle, refresh the whole
        /// list, then highlight the single selected item.
        /// </summary>
        private void UpdateViewStore()
        {
            // Replays a category click on m_lastSelectTabType so the menu tree expands to the tab
            // chosen by the intent parameter.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ResetToggleState))
            {
                GuildItemCategoryMenuItemUIController categoryCtrl = m_guildItemMenuTreeUIController.GetGuildItemCategoryMenuItemUIControllerByType(m_lastSelectTabType);
                OnMenuItemCategoryClick(categoryCtrl);
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsSelectedItemTypeChanged))
            {
                m_guildStoreUIController.SetWalletMenuItemButtonSelect(false);
                // Entering the store also clears the wallet menu button highlight before the list
                // is redrawn.
                m_guildItemListUIController.UpdateItemStoreList(m_guildStoreShowItemList, m_dynamicResCacheDict, 0, -1);
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsSelectedItemChanged))
            {
                m_guildItemListUIController.UpdateSingleSelectItem(m_selectIdx);
            }
        }

        protected override void PostUpdateView()
        {
        }

        /// <summary>
        /// Every registered handler first checks IsUIInputEnable and ignores the input while it is
        /// false.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            ReturnToPreTask(true);
        }

        /// <summary>
        /// Switches to wallet only from store mode, and only after the wallet and currency requests
        /// both succeed; on failure the store view stays as it was.
        /// </summary>
        private void OnShipWalletMenuItemButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_currMode == TaskModeStore)
            {
                SendGuildWalletInfoReq(res =>
                {
                    if (res)
                    {
                        CurrentIntent.TargetMode = TaskModeWallet;
                        ClearSelectedItemType();
                        EnablePipelineStateMask(PipeLineStateMaskType.UpdateWalletInfo);
                        StartUpdatePipeLine(CurrentIntent, false, false, true, null);
                    }
                }, true);
            }
        }

        /// <summary>
        /// Opens the donate panel through the next pipeline pass, which snapshots money in
        /// UpdateDataCache and shows the panel in UpateViewWallet.
        /// </summary>
        private void OnDonateButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            EnablePipelineStateMask(PipeLineStateMaskType.IsShowDonatePanel);
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Hides the donate panel without sending anything.
        /// </summary>
        private void OnCancelButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_donateTradeMoneyPanelUIController.GetGuildWalletUIProcess(false, false, false), true, null, false);
        }

        /// <summary>
        /// The amount is read before the panel's hide process starts. The donation request goes out
        /// only after that process ends; on success a tip is shown and wallet data is fetched again
        /// before the wallet redraws.
        /// </summary>
        private void OnConfirmButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            int donateValue = m_donateTradeMoneyPanelUIController.GetNeedDonateCount();
            PlayUIProcess(m_donateTradeMoneyPanelUIController.GetGuildWalletUIProcess(false, false, false), true, (p, r) =>
            {
                SendGuildDonateTradeMoneyReq(donateValue, donateRes =>
                {
                    if (donateRes)
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildDonateSucceed, new object[0]);
                        SendGuildWalletInfoReq(res =>
                        {
                            if (res)
                            {
                                EnablePipelineStateMask(PipeLineStateMaskType.UpdateWalletInfo);
                                StartUpdatePipeLine(null, false, false, true, null);
                            }
                        }, true);
                    }
                }, true);
            }, false);
        }

        /// <summary>
        /// Add and Remove only ask the donate panel controller to raise or lower its amount.
        /// </summary>
        private void OnAddButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_donateTradeMoneyPanelUIController.ChangeDonateCountByButton(true);
        }

        private void OnRemoveButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_donateTradeMoneyPanelUIController.ChangeDonateCountByButton(false);
        }

        /// <summary>
        /// Opens the resource shop on its guild shop category; this task pauses only once that
        /// task's preparation succeeds, so a failure leaves this screen usable.
        /// </summary>
        private void OnBuyButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            BlackMarketManagerUITask.StartBlackMarketManagerUItaskToResourceShopWithPrepare(CurrentIntent, res =>
            {
                if (res)
                {
                    Pause();
                }
            }, ResourceShopItemCategory.ResourceShopItemCategory_GuildShop, null);
        }

        /// <summary>
        /// Hides this screen and pauses before starting the wallet log task; if that task fails to
        /// prepare, this task resumes.
        /// </summary>
        private void OnLogButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            CloseUIAndPause(() =>
            {
                GuildWalletLogUITask.StartGuildStoreUITask(CurrentIntent, prepare =>
                {
                    if (!prepare)
                    {
                        Resume(null, null);
                    }
                });
            }, true);
        }

        /// <summary>
        /// Each detail button sets the popup type and reruns the pipeline, where UpateViewWallet
        /// positions the popup and UpdateView shows it.
        /// </summary>
        private void OnInformationPointDetailButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_guildCurrencyTipType = GuildCurrencyTipType.InformationPoint;
            StartUpdatePipeLine(null, false, false, true, null);
        }

        private void OnTradeMoneyDetailButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_guildCurrencyTipType = GuildCurrencyTipType.TradeMoney;
            StartUpdatePipeLine(null, false, false, true, null);
        }

        private void OnTacticalPointDetailButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_guildCurrencyTipType = GuildCurrencyTipType.TacticalPoint;
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Closes the currency popup by setting the tip type back to None, which hides it on the
        /// next pass.
        /// </summary>
        private void OnBackGroundButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_guildCurrencyTipType = GuildCurrencyTipType.None;
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Stores the clicked index and flags IsSelectedItemChanged so UpdateViewStore highlights
        /// only that item without rebuilding the list.
        /// </summary>
        private void OnItemListItemClick(int idx)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            Debug.Log("OnItemListItemClick");
            EnablePipelineStateMask(PipeLineStateMaskType.IsSelectedItemChanged);
            m_selectIdx = idx;
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Closes this screen without the main animation and opens item details with an intent that
        /// returns here; ctrl must be an ItemSimpleInfoUIController.
        /// </summary>
        private void OnItemDetailButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            CloseUIAndPause(() =>
            {
                ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(((ItemSimpleInfoUIController)ctrl).CurrentSelectItem, CurrentIntent, null, true);
            }, false);
        }

        /// <summary>
        /// Sends an edited announcement; text equal to m_announcementStr sends nothing.
        /// </summary>
        private void OnAnnoucementEditEnd(string announcement)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (announcement == m_announcementStr)
            {
                return;
            }
            // The text sent is what the wallet controller returns after post-processing, not the
            // raw argument.
            m_guildWalletUIController.PostProcessAnnouncementInputText();
            SendGuildWalletAnnouncementSetReq(m_guildWalletUIController.GetDonateAnnouncement(), res =>
            {
                // While the task is still running the field is reset to m_announcementStr, which
                // holds the new text after success and the old one after failure.
                if (State == Task.TaskState.Running)
                {
                    m_guildWalletUIController.UpdateDonateAnnouncement(m_announcementStr);
                }
            }, true);
        }

        /// <summary>
        /// Checks input text and shows a tip for each failure kind; only Ok returns true, and Empty
        /// returns false with no tip.
        /// </summary>
        public static bool CheckInputStringValidWithTips(string inputString, int lengthLimit, EllaLio.ConfigData.InputType inputType, InputStringCheckFlag flag = InputStringCheckFlag.CheckAll)
        {
            string resultString;
            InputStringCheckResult result = InputStringValidCheckHelper.CheckInputStringValid(inputString, lengthLimit, flag, out resultString, inputType, null, null);
            switch (result)
            {
                case InputStringCheckResult.Empty:
                    break;
                case InputStringCheckResult.LengthError:
                    // The tip gets half the limit and the limit itself, e.g. 100 and 200 for a
                    // limit of 200.
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_InputStringValidError, new object[] { lengthLimit / 2, lengthLimit });
                    break;
                case InputStringCheckResult.CharacterIllegal:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1503, true);
                    break;
                case InputStringCheckResult.SensitiveWord:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1503, true);
                    break;
            }
            return result == InputStringCheckResult.Ok;
        }

        /// <summary>
        /// Dispatches by tree level: the item-type level goes to the drop-down handler and the
        /// category level to the category handler; other levels are ignored.
        /// </summary>
        private void OnMenuItemClick(CommonMenuItemUIController menuCtrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (menuCtrl.MenuItemKey.m_menuLevel == m_guildItemMenuTreeUIController.m_menuItemTypeLevel)
            {
                OnNpcShopItemTypeMenuItemClick(menuCtrl);
            }
            else if (menuCtrl.MenuItemKey.m_menuLevel == m_guildItemMenuTreeUIController.m_menuItemCategoryLevel)
            {
                OnMenuItemCategoryClick(menuCtrl);
            }
        }

        /// <summary>
        /// Sends a chat link built from the selected item's type and config id.
        /// </summary>
        private void OnItemShareButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            ILBStoreItemClient item = ((ItemSimpleInfoUIController)ctrl).CurrentSelectItem;
            ChatLinkSendUITask.SendItemChatLink(item.GetItemType(), ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>()), null);
        }

        /// <summary>
        /// Always opens in wallet mode, with an intent that returns to returnIntent when the screen
        /// closes.
        /// </summary>
        public static void StartGuildStoreUITask(UIIntent returnIntent, System.Action<bool> onPrepareEnd)
        {
            string mode = TaskModeWallet;
            UIIntentReturnable intent = new UIIntentReturnable(returnIntent, "GuildStoreUITask", mode);
            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, true, null, null);
        }

        /// <summary>
        /// Mirrors AutomationInitUIControllers and InitAllUIControllers. The new UnityAction
        /// removes the one added earlier because delegates for the same method on the same instance
        /// compare equal.
        /// </summary>
        private void UnregisterUIEvent()
        {
            if (m_guildStoreUIController != null)
            {
                m_guildStoreUIController.SetButtonClickListener("BackButton", null);
                m_guildStoreUIController.SetButtonClickListener("ShipWalletMenuItemButton", null);
            }
            if (m_guildWalletUIController != null)
            {
                m_guildWalletUIController.SetButtonClickListener("TacticalPointDetailButton", null);
                m_guildWalletUIController.SetButtonClickListener("DonateButton", null);
                m_guildWalletUIController.SetButtonClickListener("BuyButton", null);
                m_guildWalletUIController.SetButtonClickListener("LogButton", null);
                m_guildWalletUIController.SetButtonClickListener("InformationPointDetailButton", null);
                m_guildWalletUIController.SetButtonClickListener("TradeMoneyDetailButton", null);
                m_guildWalletUIController.ChangeImageInputField.onEndEdit.RemoveListener(new UnityAction<string>(OnAnnoucementEditEnd));
            }
            if (m_donateTradeMoneyPanelUIController != null)
            {
                m_donateTradeMoneyPanelUIController.SetButtonClickListener("CancelButton", null);
                m_donateTradeMoneyPanelUIController.SetButtonClickListener("ConfirmButton", null);
                m_donateTradeMoneyPanelUIController.SetButtonClickListener("AddButton", null);
                m_donateTradeMoneyPanelUIController.SetButtonClickListener("RemoveButton", null);
            }
            if (m_guildCurrencyDetailInfoPanelUIController != null)
            {
                m_guildCurrencyDetailInfoPanelUIController.SetButtonClickListener("BackGroundButton", null);
            }
            if (m_guildItemMenuTreeUIController != null)
            {
                m_guildItemMenuTreeUIController.EventOnMenuItemClick -= OnMenuItemClick;
            }
            if (m_guildItemListUIController != null)
            {
                m_guildItemListUIController.EventOnItemClicked -= OnItemListItemClick;
                m_guildItemListUIController.EventOnItemDetailButtonClick -= OnItemDetailButtonClick;
                m_guildItemListUIController.EventOnItemShareButtonClick -= OnItemShareButtonClick;
            }
        }

        /// <summary>
        /// Enum values are used as the integer mask bits held in the current pipeline context.
        /// </summary>
        private bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        private void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Plays a serial process that hides the current mode's panel and then the main UI, then
        /// pauses and calls onEnd; showAnim false passes true as the main UI process's second flag.
        /// </summary>
        private void CloseUIAndPause(System.Action onEnd, bool showAnim = true)
        {
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[0]);
            switch (m_currMode)
            {
                case TaskModeStore:
                    process.AddChild(m_guildItemListUIController.GetItemListUIProcess(false, true, true));
                    break;
                case TaskModeWallet:
                    process.AddChild(m_guildWalletUIController.GetGuildWalletUIProcess(false, true, true));
                    break;
            }
            process.AddChild(m_guildStoreUIController.GetMainUIProcess(false, !showAnim, true));
            PlayUIProcess(process, true, (p, r) =>
            {
                Pause();
                if (onEnd != null)
                {
                    onEnd();
                }
            }, false);
        }

        /// <summary>
        /// Requires m_currIntent to be a UIIntentReturnable, as StartGuildStoreUITask creates; the
        /// selection is cleared first so the next start opens with no tab chosen.
        /// </summary>
        private void ReturnToPreTask(bool showAnim = true)
        {
            CloseUIAndPause(() =>
            {
                ClearSelectedItemType();
                UIManager.Instance.ReturnUITask(((UIIntentReturnable)m_currIntent).PrevTaskIntent, null);
            }, showAnim);
        }

        /// <summary>
        /// Toggles a category's expansion; when it opens, it becomes the single expanded category
        /// and the filter moves to its tab.
        /// </summary>
        private void OnMenuItemCategoryClick(CommonMenuItemUIController menuCtrl)
        {
            if (!m_hasStorePermission)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_NoAccessPermission, new object[0]);
                return;
            }
            // MenuItemData holds the tab type; the dictionary lookup below expects a tab from 1 to
            // 8.
            GuildItemListUIController.GuildStoreTabType tabType = (GuildItemListUIController.GuildStoreTabType)menuCtrl.MenuItemData;
            menuCtrl.SwitchMenuItemExpand();
            if (menuCtrl.IsExpand)
            {
                if (m_currSelectCategoryCtrl != null && m_currSelectCategoryCtrl != menuCtrl)
                {
                    m_currSelectCategoryCtrl.SetMenuItemExpand(false);
                }
                m_currSelectCategoryCtrl = (GuildItemCategoryMenuItemUIController)menuCtrl;
                List<GuildItemTypeMenuItemData> itemTypeList = m_guildType2ItemType[tabType];
                // A tab without drop-down entries resets the drop-down to 0 and gets no child
                // items.
                if (itemTypeList.Count == 0)
                {
                    m_currSelectDropDown = 0;
                }
                else
                {
                    menuCtrl.CreateChildMenuItems(GenerateDataList(itemTypeList), m_dynamicResCacheDict);
                }
                // Reopening the tab that owns the current drop-down restores its highlighted
                // child.
                if (tabType == m_lastSelectTabType)
                {
                    m_currSelectCategoryCtrl.SetChildSelected(m_currSelectDropDown);
                }
                m_guildStoreDefaultUIFilter.SetFixedItemType(tabType);
            }
            UpdateMenuItemCategorySelectedState();
        }

        /// <summary>
        /// Applies a drop-down choice; choosing the current tab and drop-down again does nothing.
        /// m_currSelectCategoryCtrl is the expanded category that created these child items.
        /// </summary>
        private void OnNpcShopItemTypeMenuItemClick(CommonMenuItemUIController menuCtrl)
        {
            int npcShopItemType = ((GuildItemTypeMenuItemData)menuCtrl.MenuItemData).m_itemTypeIndex;
            if ((GuildItemListUIController.GuildStoreTabType)m_currSelectCategoryCtrl.MenuItemData == m_lastSelectTabType && m_currSelectDropDown == npcShopItemType)
            {
                return;
            }
            // From wallet mode the store data is requested first, not forced, and the mode
            // switches only on success; in store mode the choice applies at once.
            switch (m_currMode)
            {
                case TaskModeWallet:
                    SendGuildItemStoreInfoReq(res =>
                    {
                        if (res)
                        {
                            CurrentIntent.TargetMode = TaskModeStore;
                            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateAllStoreItem);
                            UpdateAfterSelectedChanged(npcShopItemType);
                        }
                    }, true, false);
                    break;
                case TaskModeStore:
                    UpdateAfterSelectedChanged(npcShopItemType);
                    break;
            }
        }

        /// <summary>
        /// Records the drop-down, clears the item selection and takes the tab from the filter set
        /// by the last category click, then reruns the pipeline to rebuild and redraw the list.
        /// </summary>
        private void UpdateAfterSelectedChanged(int npcShopItemType)
        {
            m_currSelectDropDown = npcShopItemType;
            m_selectIdx = -1;
            m_lastSelectTabType = m_guildStoreDefaultUIFilter.CurrGuildTabType;
            m_guildStoreDefaultUIFilter.SetFixedDropDownType(m_currSelectDropDown);
            EnablePipelineStateMask(PipeLineStateMaskType.IsSelectedItemTypeChanged);
            EnablePipelineStateMask(PipeLineStateMaskType.IsSelectedItemChanged);
            StartUpdatePipeLine(CurrentIntent, false, false, true, null);
        }

        /// <summary>
        /// Fetches wallet data, stores it on success and chains a forced currency request with the
        /// same onEnd, so onEnd fires once, after both succeed or either fails.
        /// </summary>
        private void SendGuildWalletInfoReq(System.Action<bool> onEnd, bool showErrorTip = true)
        {
            GuildWalletInfoReqNetTask netTask = new GuildWalletInfoReqNetTask();
            netTask.EventOnStop += task =>
            {
                GuildWalletInfoReqNetTask reqTask = (GuildWalletInfoReqNetTask)task;
                // Network errors report false without a tip; a non-zero server result reports
                // false and shows a tip when showErrorTip is set.
                if (reqTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                if (reqTask.m_result != 0)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    if (showErrorTip)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.m_result, true);
                    }
                    return;
                }
                m_announcementStr = reqTask.m_walletAnnouncement;
                m_occupySolarSystemCount = reqTask.m_solarSystemCount;
                m_informationPointAddValue = reqTask.m_informationPointAddValue;
                // The lists are cleared and refilled rather than replaced, so the same list
                // objects stay in use.
                m_guildDonateRankingList.Clear();
                m_guildDonateRankingList.AddRange(reqTask.m_guildDonateRankingList);
                m_guildDonateLogList.Clear();
                m_guildDonateLogList.AddRange(reqTask.m_guildDonateLogList);
                // The wallet's balances are the guild's currency, which the wallet info does not carry.
                SendGuildMoneyInfoReq(onEnd, showErrorTip, true);
            };
            netTask.Start(null, null);
        }

        /// <summary>
        /// Sends the new announcement and stores it in m_announcementStr only when the server
        /// returns 0.
        /// </summary>
        private void SendGuildWalletAnnouncementSetReq(string announcement, System.Action<bool> onEnd, bool showErrorTip = true)
        {
            GuildWalletAnnouncementSetReqNetTask netTask = new GuildWalletAnnouncementSetReqNetTask(announcement, false);
            netTask.EventOnStop += task =>
            {
                GuildWalletAnnouncementSetReqNetTask reqTask = (GuildWalletAnnouncementSetReqNetTask)task;
                if (reqTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                if (reqTask.m_result != 0 && showErrorTip)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.m_result, true);
                }
                else if (reqTask.m_result == 0)
                {
                    m_announcementStr = announcement;
                }
                if (onEnd != null)
                {
                    onEnd(reqTask.m_result == 0);
                }
            };
            netTask.Start(null, null);
        }

        /// <summary>
        /// A zero amount sends nothing and never calls onEnd, so confirming 0 only closes the
        /// panel.
        /// </summary>
        private void SendGuildDonateTradeMoneyReq(int donateTradeMoney, System.Action<bool> onEnd, bool showErrorTip = true)
        {
            if (donateTradeMoney == 0)
            {
                return;
            }
            GuildDonateTradeMoneyReqNetTask netTask = new GuildDonateTradeMoneyReqNetTask(donateTradeMoney);
            netTask.EventOnStop += task =>
            {
                GuildDonateTradeMoneyReqNetTask reqTask = (GuildDonateTradeMoneyReqNetTask)task;
                if (reqTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                if (reqTask.m_result != 0 && showErrorTip)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.m_result, true);
                }
                if (onEnd != null)
                {
                    onEnd(reqTask.m_result == 0);
                }
            };
            netTask.Start(null, null);
        }

        /// <summary>
        /// Requests guild store items, forced when forceSend is set; onEnd gets true only for
        /// result 0, and network errors show no tip.
        /// </summary>
        public static void SendGuildItemStoreInfoReq(System.Action<bool> onEnd, bool showErrorTip = true, bool forceSend = false)
        {
            GuildItemStoreInfoReqNetTask netTask = new GuildItemStoreInfoReqNetTask(forceSend);
            netTask.EventOnStop += task =>
            {
                GuildItemStoreInfoReqNetTask reqTask = (GuildItemStoreInfoReqNetTask)task;
                if (reqTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                if (reqTask.m_result != 0 && showErrorTip)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.m_result, true);
                }
                if (onEnd != null)
                {
                    onEnd(reqTask.m_result == 0);
                }
            };
            netTask.Start(null, null);
        }

        /// <summary>
        /// Requests guild currency info in the same way, passing isForceSend to the net task.
        /// </summary>
        public static void SendGuildMoneyInfoReq(System.Action<bool> onEnd, bool showErrorTip = true, bool isForceSend = false)
        {
            GuildCurrencyInfoReqNetTask netTask = new GuildCurrencyInfoReqNetTask(isForceSend);
            netTask.EventOnStop += task =>
            {
                GuildCurrencyInfoReqNetTask reqTask = (GuildCurrencyInfoReqNetTask)task;
                if (reqTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                if (reqTask.m_result != 0 && showErrorTip)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.m_result, true);
                }
                if (onEnd != null)
                {
                    onEnd(reqTask.m_result == 0);
                }
            };
            netTask.Start(null, null);
        }

        /// <summary>
        /// Builds the tab-to-drop-down map for tabs 1 to 8, numbering entries from 1 so 0 stays
        /// free for none; Dictionary.Add throws on a repeated tab, and only the first pass calls
        /// this.
        /// </summary>
        private void InitAllItemDic()
        {
            for (int i = 1; i < 9; i++)
            {
                GuildItemListUIController.GuildStoreTabType tabType = (GuildItemListUIController.GuildStoreTabType)i;
                List<GuildItemTypeMenuItemData> itemTypeList = new List<GuildItemTypeMenuItemData>();
                List<string> dropDownList = m_guildStoreDefaultUIFilter.GetDropDownListByType(tabType, false);
                for (int j = 0; j < dropDownList.Count; j++)
                {
                    GuildItemTypeMenuItemData itemTypeData = new GuildItemTypeMenuItemData();
                    itemTypeData.m_itemTypeIndex = j + 1;
                    itemTypeData.m_itemTypeName = dropDownList[j];
                    itemTypeList.Add(itemTypeData);
                }
                m_guildType2ItemType.Add(tabType, itemTypeList);
            }
        }

        /// <summary>
        /// Collapses the expanded category and resets the tab to All, the drop-down to 0 and the
        /// item to -1, pushing the same values into the filter.
        /// </summary>
        private void ClearSelectedItemType()
        {
            if (m_currSelectCategoryCtrl != null && m_currSelectCategoryCtrl.IsExpand)
            {
                m_currSelectCategoryCtrl.SwitchMenuItemExpand();
            }
            m_lastSelectTabType = GuildItemListUIController.GuildStoreTabType.All;
            m_currSelectDropDown = 0;
            m_selectIdx = -1;
            m_currSelectCategoryCtrl = null;
            m_guildStoreDefaultUIFilter.SetFixedItemType(m_lastSelectTabType);
            m_guildStoreDefaultUIFilter.SetFixedDropDownType(m_currSelectDropDown);
        }

        /// <summary>
        /// Copies any enumerable into a List&lt;object&gt;, the form CreateChildMenuItems is given.
        /// </summary>
        private List<object> GenerateDataList(IEnumerable dataSrcList)
        {
            List<object> dataList = new List<object>();
            foreach (object data in dataSrcList)
            {
                dataList.Add(data);
            }
            return dataList;
        }

        /// <summary>
        /// Passes the last tab, whether store mode is active and the permission to the menu tree.
        /// </summary>
        private void UpdateMenuItemCategorySelectedState()
        {
            bool isStoreMode = m_currMode == TaskModeStore;
            m_guildItemMenuTreeUIController.UpdateMenuItemCategorySelectedState(m_lastSelectTabType, isStoreMode, m_hasStorePermission);
        }

        /// <summary>
        /// Null when the game's player context is not a ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Selects which currency detail popup UpateViewWallet positions; None hides the popup.
        /// </summary>
        private enum GuildCurrencyTipType
        {
            None = 0,
            TradeMoney = 1,
            InformationPoint = 2,
            TacticalPoint = 3,
        }

        /// <summary>
        /// Bit indices for the pipeline context's update mask.
        /// </summary>
        private enum PipeLineStateMaskType
        {
            IsSelectedItemTypeChanged = 0,
            IsUpdateAllStoreItem = 1,
            IsSelectedItemChanged = 2,
            IsShowDonatePanel = 3,
            UpdateWalletInfo = 4,
            ResetToggleState = 5,
        }
    }
}
