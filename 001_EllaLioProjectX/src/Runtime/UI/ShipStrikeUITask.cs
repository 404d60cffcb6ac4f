/*
 * Strike screen where the player picks a hangar ship to launch and, before launching, manages
 * wingmen, automatic ammo reloading and fast loading of a trade item. It follows the UITaskBase
 * pipeline: OnStart and OnResume read intent params through InitDataFromUIIntent and set mask
 * bits; IsNeedUpdateDataCache and UpdateDataCache rebuild the sorted ship and captain lists;
 * CollectAllDynamicResForLoad lists icons to load; UpdateView dispatches on the current mode; and
 * PostUpdateViewBeforeClearContext fires guide triggers. Button handlers either open another UI
 * task after pausing this one, or send network tasks whose replies set mask bits and restart the
 * pipeline. The launch itself goes through the callback supplied in the intent.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ConfigData = EllaLio.ConfigData;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipStrikeUITask : UITaskBase
    {
        /// <summary>
        /// Values are bit positions passed to the pipeline context's AddUpdateMask and
        /// IsNeedUpdate. Each bit stays set only for the pipeline run that consumes it.
        /// </summary>
        protected enum PipeLineStateMaskType : int
        {
            IsNeedUpdateDataCache = 0,
            IsNeedUpdateDynamicResource = 1,
            IsUpdateShipList = 2,
            IsUpdateCurrSelectShip = 3,
            IsShowCaptainSelectShipPanel = 4,
            IsUpdateCaptainSelectShipPanel = 5,
            IsReloadAmmo = 6,
        }

        /// <summary>
        /// Result of IsAvailableForHireCaptain. Only WithPermission lets the wingman panel open,
        /// and the other two values choose which tip to show.
        /// </summary>
        protected enum HireCaptainErrorCode
        {
            WithPermission = 0,
            FunctionUnOpened = 1,
            SceneDoNotAllowHireCaptain = 2,
        }

        /// <summary>
        /// Also reported by CollectResPathForReserve, so callers can preload the prefab.
        /// </summary>
        protected static string ShipStrikeUILayerAssetName =  
            "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/ShipStrike/ShipStrikeUIPrefab.prefab";

        protected static string AllowInShipGroupUILayerAssetName =
            "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/AllowInShipGroupUIPrefab.prefab";

        /// <summary>
        /// Taken from m_uiCtrlArray[0]. The order of m_uiCtrlDescArray fixes which index holds each
        /// controller.
        /// </summary>
        private ShipStrikeUIController m_mainCtrl;

        private AutoReloadAmmoBuyPanelUIController m_autoReloadAmmoBuyPanelUICtrl;

        private AllowInShipGroupUIController m_allowInShipGroupUIController;

        private TradeLoadingPanelUIController m_tradeLoadingPanelUIController;

        /// <summary>
        /// Ships that can strike, sorted by ShipHangarShipInfoComparer. m_currSelectShipIndex and
        /// the shipIdx arguments from the list controller are positions in this list, not hangar
        /// indices.
        /// </summary>
        private List<ILBStaticPlayerShip> m_cachedShipList;

        /// <summary>
        /// Recomputed on each reload pass: it is true when any ammo entry to reload has config id
        /// 0, which cannot be bought through the buy panel.
        /// </summary>
        private bool m_isShowTradeAuction = false;

        /// <summary>
        /// Number of buy requests still waiting. Each successful reply decrements it, and the buy
        /// panel closes when it reaches 0.
        /// </summary>
        private int m_buyAmmoReqCount = 0;

        /// <summary>
        /// -1 means nothing is selected yet. UpdateViewForNormal clamps it into range when the list
        /// is redrawn.
        /// </summary>
        private int m_currSelectShipIndex;

        /// <summary>
        /// Compared with the hangar's LastShipHangerListUpdateTime to detect hangar changes made
        /// elsewhere, such as in the hangar screen opened from here.
        /// </summary>
        private DateTime m_lastShiphangarUpdateTime;

        /// <summary>
        /// Null or empty means every ship type is allowed; see FilterForNormalQuest.
        /// </summary>
        private List<ShipType> m_currAllowInShipTypeList;

        /// <summary>
        /// Launch callback supplied by the caller. Once it is cleared after a successful launch or
        /// a cancel, ShipForStrike does nothing.
        /// </summary>
        protected Action<ulong, Action<bool>> m_onSelectShipForStrikeFunc;

        protected bool m_useSpaceStationBgUITask;

        /// <summary>
        /// Both -1 and 0 mean no trade item; see CanFastLoadTradeItem.
        /// </summary>
        private int m_fastLoadTradeItemId;

        private bool m_isAllowHireCaptain;

        /// <summary>
        /// Null or empty accepts every faction; see CheckShipGrandFaction.
        /// </summary>
        private List<GrandFaction> m_validGrandFaction;

        private IUIBackgroundManager m_backgroundManager;

        /// <summary>
        /// Param keys the static start methods write into the intent and InitDataFromUIIntent reads
        /// back.
        /// </summary>
        public const string ParamKey_UseDefaultBgTask = "ParamKey_UseDefaultBgTask";

        public const string ParamKey_AllowInShipTypeList = "ParamKey_AllowInShipTypeList";

        public const string ParamKey_OnSelectShipForStrikeAction = "ParamKey_OnSelectShipForStrikeAction";

        public const string ParamKey_AllowHireCaptain = "ParamKey_AllowHireCaptain";

        public const string ParamKey_ValidGrandFaction = "ParamKey_ValidGrandFaction";

        public const string ParamKey_FastLoadTradeItemID = "ParamKey_FastLoadTradeItemID";

        public const string ParamKey_BackgroundManager = "BackgroundManager";

        /// <summary>
        /// Order matters: InitLayerStateOnLoadAllResCompleted and InitLayerStateOnResume refer to
        /// these layers by array index.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "ShipStrikeUILayer",
                m_layerResPath = ShipStrikeUILayerAssetName,
                m_isUILayer = true
            },
            new UITaskBase.LayerDesc
            {
                m_layerName = "AllowInShipGroupForStrikeUILayer",
                m_layerResPath = AllowInShipGroupUILayerAssetName,
                m_isUILayer = true
            }
        };

        /// <summary>
        /// InitAllUIControllers reads these controllers by index 0 to 3, so reordering this array
        /// would swap the controllers it assigns.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "ShipStrikeUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipStrikeUIController"),
                m_ctrlName = "ShipStrikeUIController"
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "ShipStrikeUILayer",
                m_attachPath = "./AutoReloadAmmoBuyPanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AutoReloadAmmoBuyPanelUIController"),
                m_ctrlName = "AutoReloadAmmoBuyPanelUIController"
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "AllowInShipGroupForStrikeUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AllowInShipGroupUIController"),
                m_ctrlName = "AllowInShipGroupUIController"
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "ShipStrikeUILayer",
                m_attachPath = "./TradeLoadingPanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TradeLoadingPanelUIController"),
                m_ctrlName = "TradeLoadingPanelUIController"
            }
        };

        /// <summary>
        /// Both modes are registered in InitlizeBeforeManagerStartIt, and UpdateView and
        /// UpdateSwitchButtonState switch on them.
        /// </summary>
        public const string ShipStrikeUITaskMode_Normal = "ShipStrikeUITaskMode_Normal";

        public const string ShipStrikeUITaskMode_HireCaptain = "ShipStrikeUITaskMode_HireCaptain";

        public const string TaskName = "ShipStrikeUITask";

        /// <summary>
        /// Starts with no selection and no trade item, wingmen allowed, and the hangar timestamp
        /// taken from the current timer.
        /// </summary>
        public ShipStrikeUITask(string name)
            : base(name)
        {
            m_currSelectShipIndex = -1;

            m_lastShiphangarUpdateTime = Timer.m_currTime;
            m_fastLoadTradeItemId = -1;
            m_isAllowHireCaptain = true;
        }

        /// <summary>
        /// Builds a returnable intent in normal mode so that cancelling can return to preIntent,
        /// and packs every option as an intent param.
        /// </summary>
        static public void StartShipStrikeUITask(UIIntent preIntent,
            List<ShipType> allowInShipTypes,
            Action<ulong, Action<bool>> onSelectShip4Strike,
            List<GrandFaction> validGrandFaction,
            bool useDefaultBgTask = true,
            bool allowHireCaptain = true,
            IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable intent = new UIIntentReturnable(preIntent, TaskName, ShipStrikeUITaskMode_Normal);
            intent.SetParam(ParamKey_AllowInShipTypeList, allowInShipTypes);
            intent.SetParam(ParamKey_OnSelectShipForStrikeAction, onSelectShip4Strike);
            intent.SetParam(ParamKey_UseDefaultBgTask, useDefaultBgTask);
            intent.SetParam(ParamKey_AllowHireCaptain, allowHireCaptain);
            intent.SetParam(ParamKey_ValidGrandFaction, validGrandFaction);
            intent.SetParam(ParamKey_BackgroundManager, backgroundManager);

            // The fast-load id is only copied when the previous intent targets TradeUITask, and it
            // is read from that intent's own params.
            if (preIntent.TargetTaskName == "TradeUITask")
            {
                intent.SetParam(ParamKey_FastLoadTradeItemID, ((UIIntentCustom)preIntent).GetStructParam<int>(ParamKey_FastLoadTradeItemID));
            }

            var task = UIManager.Instance.StartUITask(intent) as ShipStrikeUITask;
            if (task == null)
            {
                Debug.Log("ShipStrikeUITask start fail");
            }
        }

        static public void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(ShipStrikeUILayerAssetName);
            resList.Add(AllowInShipGroupUILayerAssetName);
        }

        /// <summary>
        /// Registers the two modes before the manager starts the task, so intents that target
        /// either mode are accepted.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(ShipStrikeUITaskMode_Normal, ShipStrikeUITaskMode_HireCaptain);
        }

        /// <summary>
        /// The pipeline context is fetched before InitDataFromUIIntent because that method writes
        /// mask bits into it.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();

            SceneManager.Instance.Enable3DLayerBlur(true);

            InitDataFromUIIntent(intent);

            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Returning from a task opened here, such as the hangar or the captain manager, comes
        /// through this method. Reading the intent again sets IsNeedUpdateDataCache, so the lists
        /// are rebuilt with any changes made there.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);

            InitDataFromUIIntent(intent);
            if (m_backgroundManager != null)
            {
                m_backgroundManager.OnReEnterBackground(TaskName);
            }

            InitLayerStateOnResume();
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Clears every listener registered in InitAllUIControllers so the controllers stop calling
        /// into this task. The intent is removed from the stack only after the base stop.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("ShipStrikeButton", null);
                m_mainCtrl.SetButtonClickListener("CancelButton", null);
                m_mainCtrl.SetButtonClickListener("SwitchShipPanelButton", null);
                m_mainCtrl.SetButtonClickListener("SwitchHireCaptainButton", null);
                m_mainCtrl.SetButtonClickListener("HireCaptainShipSelectPanelBgButton", null);

                m_mainCtrl.EventOnShipInfoUIItemClick -= OnShipInfoItemClick;
                m_mainCtrl.EventOnShipAssembleButtonClick -= OnShipAssembleButtonClick;
                m_mainCtrl.EventOnShipInfoItemFill -= OnShipInfoItemFill;
                m_mainCtrl.EventOnAutoReloadAmmoButtonClick -= OnShipAutoReloadAmmoButtonClick;
                m_mainCtrl.EventOnAllowInShipButtonClick -= OnAllowInShipTypeButtonClick;
                m_mainCtrl.EventOnDisposeButtonClick -= OnDisposeButtonClick;
                m_mainCtrl.EventOnCaptainItemClick -= OnHireCaptainItemClick;
                m_mainCtrl.EventOnCaptainDownButtonClick -= OnCaptainDownButtonClick;
                m_mainCtrl.EventOnCaptainUpButtonClick -= OnCaptainUpButtonClick;
                m_mainCtrl.EventOnCaptainIconButtonClick -= OnCaptainIconButtonClick;
                m_mainCtrl.EventOnHireCaptainItemFill -= OnHireCaptainItemFill;
                m_mainCtrl.EventOnCaptainSelectShipButtonClick -= OnCaptainSelectShipButtonClick;
                m_mainCtrl.EventOnCaptainSelectShipItemClick -= OnCaptainSelectShipItemClick;

                if (m_tradeLoadingPanelUIController != null) {
                    m_tradeLoadingPanelUIController.EventOnLoadingTradeItemOkButtonClick -= this.OnTradeLoadingOkButtonClick;
                }                
            }

            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
            UIManager.Instance.RemoveIntentFromStack(m_currIntent);
        }

        /// <summary>
        /// Blur is turned off while paused, matching OnResume, which turns it back on.
        /// </summary>
        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        /// <summary>
        /// There are two triggers for a rebuild: the explicit mask bit, or a hangar list timestamp
        /// that no longer matches the one stored at the last rebuild. Either one also asks for
        /// dynamic resources to be reloaded.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedUpdateDataCache))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedUpdateDynamicResource);
                return true;
            }

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbHangar = playerCtx.GetLBShipHangars() as LogicBlockShipHangarsClient;
            if (m_lastShiphangarUpdateTime != lbHangar.LastShipHangerListUpdateTime)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedUpdateDynamicResource);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the wingman cache and then the ship cache. Both sort through comparers that
        /// read m_currAllowInShipTypeList, so the intent has to be read first.
        /// </summary>
        protected override void UpdateDataCache()
        {
            UpdateDataCacheForHireCaptain();
            UpdateDataCacheForNormal();
        }

        /// <summary>
        /// Sorts, applies any guide preselection, and then records the hangar timestamp, so
        /// IsNeedUpdateDataCache stays false until the hangar changes again.
        /// </summary>
        protected void UpdateDataCacheForNormal()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbHangar = playerCtx.GetLBShipHangars() as LogicBlockShipHangarsClient;
            
            m_cachedShipList = lbHangar.GetShipList4Strike();
            m_cachedShipList.Sort(ShipHangarShipInfoComparer);

            UpdateRepatableUserGuideDataCache();
            m_lastShiphangarUpdateTime = lbHangar.LastShipHangerListUpdateTime;
        }

        /// <summary>
        /// Pushes both layers in m_layerDescArray order once all resources have loaded.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            SceneManager.Instance.PushLayer(m_layerArray[0]);
            SceneManager.Instance.PushLayer(m_layerArray[1]);
        }

        /// <summary>
        /// Only the mask bit set by IsNeedUpdateDataCache triggers a load, so dynamic resources are
        /// collected only after a data rebuild.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedUpdateDynamicResource))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shared icon sets are only added on the first pipeline run. Per-ship, per-captain,
        /// faction and trade item paths are collected on every load.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                NpcUIHelper.CollectProfessionTypeIconResPath(resList);
                StoreItemUIHelper.CollectShipBGImageResPath(resList);
            }
            
            CollectDynamicResForNormal(resList);

            // 副官出征
            CollectDynamicResForHireCaptain(resList);
            CollectDynamicResForValidGrandFaction(resList);

            CollectDynamicResForFastLoadTradeItem(resList);
            return resList;
        }

        /// <summary>
        /// For each ship it adds the large icon, plus a weapon icon and an ammo icon for every high
        /// slot group. A ship with 3 groups adds 7 paths.
        /// </summary>
        protected void CollectDynamicResForNormal(List<string> resList)
        {
            for (int i = 0; i < m_cachedShipList.Count; i++)
            {
                var lbShipClient = m_cachedShipList[i] as LBStaticPlayerShipClient;
                var lbResClient = lbShipClient.GetLBResouce();
                resList.Add(lbResClient.GetShipLargeIconArtResourcePath());
                
                for(int j = 0, count = lbShipClient.GetLBWeaponEquip().GetHighSlotGroupCount(); j < count; j ++)
                {
                    var slotGroup = lbShipClient.GetLBWeaponEquip().GetHighSlotGroup(j);
                    resList.Add(lbResClient.GetWeaponEquipIconResPath(slotGroup));
                    resList.Add(lbResClient.GetAmmoIconResPath(slotGroup));
                }
            }
        }

        /// <summary>
        /// The trade item icon is added once, and only when a fast-load item is set.
        /// </summary>
        protected void CollectDynamicResForFastLoadTradeItem(List<string> resList)
        {
            if (CanFastLoadTradeItem())
            {
                var iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(
                    StoreItemType.StoreItemType_Normal,
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(m_fastLoadTradeItemId));
                if (!string.IsNullOrEmpty(iconResPath) && !resList.Contains(iconResPath))
                {
                    resList.Add(iconResPath);
                }
            }
        }

        /// <summary>
        /// After the base class builds the controllers, they are picked out by index and all
        /// listeners are attached. OnStop detaches the same set.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ShipStrikeUIController;
                m_allowInShipGroupUIController = m_uiCtrlArray[2] as AllowInShipGroupUIController;
                // The allowed-ship-type group panel is placed at a fixed position in its own
                // layer.
                m_allowInShipGroupUIController.SetPostion(new Vector2(390.0f, 100.0f));
                m_tradeLoadingPanelUIController = m_uiCtrlArray[3] as TradeLoadingPanelUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("ShipStrikeButton", OnShipStrikeButtonClick);
                m_mainCtrl.SetButtonClickListener("CancelButton", OnCancelButtonClick);
                m_mainCtrl.SetButtonClickListener("SwitchShipPanelButton", OnSwitchShipPanelButtonClick);
                m_mainCtrl.SetButtonClickListener("SwitchHireCaptainButton", OnSwitchHireCaptainPanelButtonClick);
                m_mainCtrl.SetButtonClickListener("HireCaptainShipSelectPanelBgButton", OnHireCaptainShipSelectPanelBgButton);

                m_mainCtrl.EventOnShipInfoUIItemClick += OnShipInfoItemClick;
                m_mainCtrl.EventOnShipAssembleButtonClick += OnShipAssembleButtonClick;
                m_mainCtrl.EventOnShipInfoItemFill += OnShipInfoItemFill;
                m_mainCtrl.EventOnAutoReloadAmmoButtonClick += OnShipAutoReloadAmmoButtonClick;
                m_mainCtrl.EventOnAllowInShipButtonClick += OnAllowInShipTypeButtonClick;
                m_mainCtrl.EventOnDisposeButtonClick += OnDisposeButtonClick;
                m_mainCtrl.EventOnCaptainItemClick += OnHireCaptainItemClick;
                m_mainCtrl.EventOnCaptainDownButtonClick += OnCaptainDownButtonClick;
                m_mainCtrl.EventOnCaptainUpButtonClick += OnCaptainUpButtonClick;
                m_mainCtrl.EventOnCaptainIconButtonClick += OnCaptainIconButtonClick;
                m_mainCtrl.EventOnHireCaptainItemFill += OnHireCaptainItemFill;
                m_mainCtrl.EventOnCaptainSelectShipButtonClick += OnCaptainSelectShipButtonClick;
                m_mainCtrl.EventOnCaptainSelectShipItemClick += OnCaptainSelectShipItemClick;
            }

            if (m_allowInShipGroupUIController != null)
            {
                m_allowInShipGroupUIController.SetButtonClickListener("BGButton", OnBGButtonClick);
            }

            // The ammo buy panel is read outside the length check, so index 1 has to exist.
            m_autoReloadAmmoBuyPanelUICtrl = m_uiCtrlArray[1] as AutoReloadAmmoBuyPanelUIController;
            m_autoReloadAmmoBuyPanelUICtrl.SetButtonClickListener("BuyPanelConfirmButton", OnAmmoReloadBuyPanelConfirmButtonClick);
            m_autoReloadAmmoBuyPanelUICtrl.SetButtonClickListener("BuyPanelCancelButton", OnAmmoReloadBuyPanelCancelButtonClick);

            if (m_tradeLoadingPanelUIController != null) {
                m_tradeLoadingPanelUIController.SetButtonClickListener("NoButton", 
                    (ctrl) => {
                        this.PlayUIProcess(m_tradeLoadingPanelUIController.CreateUIProcess(false));
                    });
                m_tradeLoadingPanelUIController.EventOnLoadingTradeItemOkButtonClick += this.OnTradeLoadingOkButtonClick;
            }
        }

        /// <summary>
        /// Switch button states are refreshed first on every pass, then the mode-specific view is
        /// drawn.
        /// </summary>
        protected override void UpdateView()
        {
            UpdateSwitchButtonState();
            
            switch (m_currMode)
            {
                case ShipStrikeUITaskMode_Normal:
                    UpdateViewForNormal();
                    break;
                case ShipStrikeUITaskMode_HireCaptain:
                    UpdateViewForHireCaptain();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The two mask branches exclude each other: refreshing one ship takes priority over
        /// redrawing the whole list. The ammo reload pass and the strike button update run after
        /// either branch.
        /// </summary>
        protected void UpdateViewForNormal()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateCurrSelectShip))
            {
                //仅更新当前飞船显示
                if (m_currSelectShipIndex != -1 && m_currSelectShipIndex < m_cachedShipList.Count)
                {
                    m_mainCtrl.UpdateSingleShipHangar(m_currSelectShipIndex,m_cachedShipList[m_currSelectShipIndex],m_dynamicResCacheDict);
                }
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateShipList))
            {
                // Keeps the selection inside the list. With 5 ships, -1 becomes 0 and 7 becomes 4.
                m_currSelectShipIndex = Mathf.Clamp(m_currSelectShipIndex, 0, m_cachedShipList.Count - 1);
                var startIndex = GetSuitableShipListStartIndexFromCurrSelectIndex(m_currSelectShipIndex);
                m_mainCtrl.UpdateAllowInShipTypeList(m_currAllowInShipTypeList);
                m_mainCtrl.UpdateAllowGrandFaction(m_validGrandFaction, m_dynamicResCacheDict);
                m_mainCtrl.UpdateShipListSelectState(m_currSelectShipIndex);
                PlayUIProcess(m_mainCtrl.CreateShipStrikePanelShowProcess(true));
                UpdateStrikeShipList(startIndex);
            }

            // Set by a successful auto-reload reply. It works out what ammo is still missing and
            // how much bind money it would cost.
            if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineStateMaskType.IsReloadAmmo))
            {
                var currShip = m_cachedShipList[m_currSelectShipIndex] as LBStaticPlayerShipClient;
                List<AmmoInfo> needReloadAmmo;
                var bindMoney = currShip.GetLBWeaponEquipSetupEnv().CalcAutoReloadAmmoUseBindMoney(out needReloadAmmo);
                var hasTradeAmmo = false;
                m_isShowTradeAuction = false;

                foreach (var currInfo in needReloadAmmo)
                {
                    if (currInfo == null)
                    {
                        continue;
                    }
                    // Entries with config id 0 only raise the tip below. Any other entry opens the
                    // buy panel, which is filled right after its show process starts.
                    if (currInfo.m_ammoConfigId == 0)
                    {
                        m_isShowTradeAuction = true;
                        continue;
                    }
                    hasTradeAmmo = true;
                }

                if (hasTradeAmmo)
                {
                    PlayUIProcess(m_autoReloadAmmoBuyPanelUICtrl.CreateBuyWindowProcess(true));
                    m_autoReloadAmmoBuyPanelUICtrl.UpdateAmmoBuyPanel(currShip, needReloadAmmo, bindMoney, m_dynamicResCacheDict);
                }

                if (m_isShowTradeAuction)
                {
                    TipWindowUITask.ShowTipWindow(
                            StringFormatUtil.GetStringInStringTableWithId(ConfigData.StringTableId.StringTableId_AmmoCannotBuyInNPCShop));
                }
            }

            UpdateStrikeButtonState();
        }

        /// <summary>
        /// Pushes the two layers back only if the main layer has left the stack while this task was
        /// paused.
        /// </summary>
        private void InitLayerStateOnResume()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
        }

        /// <summary>
        /// In normal mode the wingman button's first flag is true when wingmen are not allowed, and
        /// the second flag asks it to flicker. In wingman mode the button is shown as the current
        /// tab.
        /// </summary>
        private void UpdateSwitchButtonState()
        {
            switch (m_currMode)
            {
                case ShipStrikeUITaskMode_Normal:
                    m_mainCtrl.SetSwitchShipPanelButtonState(true);
                    // IsFlickerForHireCaptain is true when captains are hired but none can strike
                    // with their current ship.
                    m_mainCtrl.SetSwitchHireCaptainButtonState(IsAvailableForHireCaptain() != HireCaptainErrorCode.WithPermission, IsFlickerForHireCaptain(),false);
                    break;
                case ShipStrikeUITaskMode_HireCaptain:
                    m_mainCtrl.SetSwitchShipPanelButtonState(false);
                    m_mainCtrl.SetSwitchHireCaptainButtonState(false, false, true);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// The enter-screen guide trigger and the replayable guide run only on the first run or a
        /// resume. The wingman trigger fires on every pass made in wingman mode.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterStrikeUI);
            }

            if (m_currMode == ShipStrikeUITaskMode_HireCaptain)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterStrikeUI_Captain);
            }

            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                StartRepeatableUserGuide();
            }
        }

        /// <summary>
        /// Validates the selected ship, then takes one of three paths: open the trade loading
        /// panel, ask to confirm a launch without suitable wingmen, or launch straight away.
        /// </summary>
        private void OnShipStrikeButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnShipStrikeButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            // The index may be -1 or out of range; GetHangarShipByIndex returns null for both,
            // which gives the unsuitable tip.
            var ship = GetHangarShipByIndex(m_currSelectShipIndex);
            //这里的检查是确定选出来的飞船满足条件
            //但可能由于选出来飞船中waring str的货物与仓库里的不足，导致出征时不满足条件
            //这种情况我们目前的策略为：允许出征并在出征时扣除仓库中实际的货物
            if (ship == null)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_HangarShipNotSuitableToStrike);
                return;
            }
            if (ship.GetLBStaticBasicCtx().GetShipDestroyState() != ShipDestroyState.ShipDestroyState_Normal)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SelectedStrikeShipIsDetoryed);
                return;
            }

            // This covers license, CPU and power, and ship type. The faction check only appears as
            // an item warning in OnShipInfoItemFill.
            if (CheckShipSuitableToStrike(ship) == false)
            {
                Debug.LogError("OnShipStrikeButtonClick error : CheckCanCurrShipStrike == false ");
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_HangarShipNotSuitableToStrike);
                return;
            }

            // With a fast-load item set, the launch is deferred to OnTradeLoadingOkButtonClick,
            // and the wingman checks below are skipped.
            if (CanFastLoadTradeItem()) {
                // 判断是否需要补充货物
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var lbItemStore = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;

                var storeItem = lbItemStore.GetMSStoreItemById(StoreItemType.StoreItemType_Normal, m_fastLoadTradeItemId, true);
                // A missing store entry counts as 0 items, both in the station store and in the
                // ship's hold.
                var storeItemCount = storeItem != null ? storeItem.GetItemCount() : 0;

                var shipItem = GetHangarShipByIndex(m_currSelectShipIndex).GetLBShipItemStore();
                    
                var shipStoreItem = shipItem.GetShipStoreItemByConfigId(StoreItemType.StoreItemType_Normal, m_fastLoadTradeItemId, true);
                var shipItemCount = shipStoreItem != null ? shipStoreItem.GetItemCount() : 0;

                // 进入更新货物界面
                m_tradeLoadingPanelUIController.UpdateTradeItemInfo(
                    m_fastLoadTradeItemId,
                    storeItemCount,
                    shipItemCount,
                    shipItem.GetSpaceMax(),
                    shipItem.GetSpaceUsed(),
                    m_dynamicResCacheDict);
                this.PlayUIProcess(m_tradeLoadingPanelUIController.CreateUIProcess(true));
            }
            else if (HasHiredCaptain() && IsAvailableForHireCaptain() == HireCaptainErrorCode.WithPermission)
            {
                // Takes priority over the ship-type check: with every slot empty, the player is
                // asked to confirm launching without wingmen.
                if (CheckHireCaptainIsEmpty())
                {
                    MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NoCaptainSetUpIsStillAttacked), true, () =>
                    {
                        ShipForStrike(ship);
                    });
                    return;
                }
                // Asks for confirmation when no slotted captain can strike with their current
                // ship. Confirming launches anyway.
                if (!CheckAssistantShipSuitableToStrike())
                {
                    MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TheTypeOfCaptainShipNotMeetTheRequirements), true, () =>
                    {
                        ShipForStrike(ship);
                    });
                    return;
                }
                ShipForStrike(ship);
            }
            else
            {
                ShipForStrike(ship);
            }

        }

        /// <summary>
        /// Hands the ship's instance id to the caller's launch callback. The screen pauses only
        /// when that callback reports success.
        /// </summary>
        private void ShipForStrike(ILBStaticPlayerShip ship)
        {

            // Launching a ship other than the current one resets the stored camera offset
            // preference to 0.
            if (ship.GetLBStaticBasicCtx().GetShipInstanceId() != PlayerCtx.GetLBCharacter().GetCurrShipInstanceId())
            {
                CommonUIUtil.SetClientPlayerPrefsInt("UseCachedCameraOffsetZ", 0);
            }

            ulong currStrikeShipInstanceId = ship.GetShipDataContainer().GetInstanceId();
            //此时直接callback，允许callback 中开启右侧飞船仓库UI
            if (m_onSelectShipForStrikeFunc != null)
            {
                m_onSelectShipForStrikeFunc(currStrikeShipInstanceId, (res) => 
                {
                    // Clearing the callback after a successful launch means a later click cannot
                    // trigger a second launch.
                    if (res == true)
                    {
                        Pause();
                        m_onSelectShipForStrikeFunc = null;
                    }
                });
            }
        }

        /// <summary>
        /// Changes the selection and redraws its highlight directly, without running the pipeline.
        /// Clicking the already selected index does nothing.
        /// </summary>
        private void OnShipInfoItemClick(int shipIdx)
        {
            Debug.Log("OnShipInfoItemClick");
            if (shipIdx == m_currSelectShipIndex)
            {
                return;
            }
            m_currSelectShipIndex = shipIdx;
            m_mainCtrl.SetShipSelectedIndex(shipIdx);
            m_mainCtrl.UpdateShipListSelectState(m_currSelectShipIndex);
            UpdateStrikeButtonState();        
        }

        /// <summary>
        /// Opens the hangar overview for this ship as a returnable task. When that task returns,
        /// OnResume rebuilds the data.
        /// </summary>
        private void OnShipAssembleButtonClick(int shipIdx)
        {
            Debug.Log("OnShipAssembleButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            var lbFunctionOpenState = this.PlayerCtx.GetLBFunctionOpenState();
            if (!lbFunctionOpenState.IsFunctionOpen(SystemFuncType.SystemFuncType_ShipHangar))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow( SystemFuncType.SystemFuncType_ShipHangar);
                return;
            }
            
            // Input is disabled and the ship is selected first, so m_currSelectShipIndex equals
            // shipIdx by the time the ship is read below.
            this.EnableUIInput(false);
            OnShipInfoItemClick(shipIdx);
            LeaveBackground();
            Pause();

            if (m_useSpaceStationBgUITask)
            {
                SpaceStationBGTask.PauseStationBgTask();
            }

            var lbShip = m_cachedShipList[m_currSelectShipIndex] as LBStaticPlayerShipClient;

            var intent = new UIIntentReturnable(
                m_currIntent,
                "ShipHangarUITask",
                ShipHangarUITask.ShipListOverviewMode);
            intent.SetParam(ShipHangarUITask.ParamKey_ShipListRefreshMode, ShipHangarUITask.ShipListRefreshMode_RefreshAll);
            intent.SetParam(ShipHangarUITask.ParamKey_SelectHangarShipIndex, lbShip.GetHangarIndex());
            intent.SetParam(ShipHangarUITask.ParamKey_ComingSource, ShipHangarUITask.ComingSourceType.ShipStrike);
            var task = UIManager.Instance.StartUITask(intent);
            if (task == null)
            {
                Debug.LogError("start ShipHangarUITask task fail");
                return;
            }
        }

        /// <summary>
        /// Chooses one warning for a list item. The checks run in the order cost, type, license,
        /// faction, and the first one that fails is the warning shown.
        /// </summary>
        private void OnShipInfoItemFill(ShipInfoItemUIController itemCtrl, int shipIdx)
        {
            var strErrInfo = string.Empty;
            var warningStr = string.Empty;
            var currShip = m_cachedShipList[shipIdx] as LBStaticPlayerShipClient;

            if (!CheckShipCostRequest(currShip)) //星舰能力
            {
                warningStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ShipStrikeFail_CostNotEnough);
                strErrInfo = ShipInfoItemUIController.ErrorState_Show;
            }
            else if (!CheckShipTypeRequest(currShip))
            {
                warningStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ShipStrikeFail_ShipTypeError);
                strErrInfo = ShipInfoItemUIController.ErrorState_Show;
            }
            else if (!CheckShipDrivingLicenseRequest(currShip))
            {
                warningStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ShipStrikeFail_LicenseError);
                strErrInfo = ShipInfoItemUIController.ErrorState_Show;
            }
            else if (!CheckShipGrandFaction(currShip))
            {
                warningStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GrandFactionError);
                strErrInfo = ShipInfoItemUIController.ErrorState_Show;
            }
            else
            {
                strErrInfo = ShipInfoItemUIController.ErrorState_Hide;
            }
            itemCtrl.ShowShipStrikeErrorState(strErrInfo, warningStr);
        }

        /// <summary>
        /// Asks the server to auto-reload this ship. Whatever the result, the ship is then selected
        /// and the pipeline restarted.
        /// </summary>
        private void OnShipAutoReloadAmmoButtonClick(int shipIdx)
        {
            var currShip = m_cachedShipList[shipIdx] as LBStaticPlayerShipClient;
            var hangarIndex = currShip.GetHangarIndex();

            AutoReloadAmmoReqNetTask netTask = new AutoReloadAmmoReqNetTask(hangarIndex, false);
            netTask.EventOnStop += (Task task) =>
            {
                var returnTask = task as AutoReloadAmmoReqNetTask;
                if (returnTask.IsNetworkError == true)
                {
                    return;
                }

                if (returnTask.AckResult != 0)
                {
                    Debug.LogError(string.Format("AutoReloadAmmoReqNetTask error:  returnTask.m_ackResult != 0 errorCode = {0}", returnTask.AckResult));
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.AckResult);
                }
                else
                {
                    //进行第二次补充判断，用于交易所购买的弹药
                    EnablePipelineStateMask(PipeLineStateMaskType.IsReloadAmmo);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateCurrSelectShip);
                }

                OnShipInfoItemClick(shipIdx);
                this.StartUpdatePipeLine(m_currIntent, true);
            };
            netTask.Start();
        }

        /// <summary>
        /// Same flow as OnShipAssembleButtonClick, but it opens the hangar in salvage mode and asks
        /// it to reset its salvage UI state.
        /// </summary>
        private void OnDisposeButtonClick(int shipIdx)
        {
            Debug.Log("OnDisposeButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            var lbFunctionOpenState = this.PlayerCtx.GetLBFunctionOpenState();
            if (!lbFunctionOpenState.IsFunctionOpen(SystemFuncType.SystemFuncType_ShipHangar))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_ShipHangar);
                return;
            }

            this.EnableUIInput(false);
            OnShipInfoItemClick(shipIdx);
            LeaveBackground();
            Pause();

            if (m_useSpaceStationBgUITask)
            {
                SpaceStationBGTask.PauseStationBgTask();
            }

            var lbShip = m_cachedShipList[m_currSelectShipIndex] as LBStaticPlayerShipClient;

            var intent = new UIIntentReturnable(
                m_currIntent,
                "ShipHangarUITask",
                ShipHangarUITask.ShipSalvageMode);
            intent.SetParam(ShipHangarUITask.ParamKey_ShipListRefreshMode, ShipHangarUITask.ShipListRefreshMode_RefreshAll);
            intent.SetParam(ShipHangarUITask.ParamKey_SelectHangarShipIndex, lbShip.GetHangarIndex());
            intent.SetParam(ShipHangarUITask.ParamKey_ComingSource, ShipHangarUITask.ComingSourceType.ShipStrike);
            intent.SetParam(ShipHangarUITask.ParamKey_ResetSalvageUIMode, true);
            var task = UIManager.Instance.StartUITask(intent);
            if (task == null)
            {
                Debug.LogError("start ShipHangarUITask task fail");
                return;
            }
        }

        /// <summary>
        /// Recomputes the missing ammo and sends one buy request per entry that has a non-zero
        /// config id. The slot index sent is the entry's position in needReloadAmmo.
        /// </summary>
        private void OnAmmoReloadBuyPanelConfirmButtonClick(UIControllerBase ctrl)
        {
            var currShip = m_cachedShipList[m_currSelectShipIndex] as LBStaticPlayerShipClient;
            {
                List<AmmoInfo> needReloadAmmo;
                var bindMoney = currShip.GetLBWeaponEquipSetupEnv().CalcAutoReloadAmmoUseBindMoney(out needReloadAmmo);
                // The counter is reset before sending. It counts the requests made in this click,
                // and the panel closes when it returns to 0.
                m_buyAmmoReqCount = 0;
                for (int i = 0; i < needReloadAmmo.Count; i++)
                {
                    if (needReloadAmmo[i] == null)
                    {
                        continue;
                    }
                    if (needReloadAmmo[i].m_ammoConfigId == 0)
                    {
                        continue;
                    }
                    m_buyAmmoReqCount++;
                    SendBuyAmmoRequest(currShip.GetHangarIndex(), i);
                }
            }
        }

        private void OnAmmoReloadBuyPanelCancelButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_autoReloadAmmoBuyPanelUICtrl.CreateBuyWindowProcess(false));
        }

        /// <summary>
        /// Drops the launch callback and resets the selection, then returns to the previous task
        /// once the panel is hidden.
        /// </summary>
        private void OnCancelButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnCancelButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            m_currSelectShipIndex = 0;
            m_onSelectShipForStrikeFunc = null;

            PlayUIProcess(m_mainCtrl.CreateShipStrikePanelShowProcess(false),
                (UIProcess process, bool result) =>
                {
                    Pause();
                    var intent = m_currIntent as UIIntentReturnable;
                    if (intent != null)
                    {
                        UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                    }
                }
            );
        }

        /// <summary>
        /// Switching back to normal mode does not read the intent again, so the ship list mask has
        /// to be set here for the list to be redrawn.
        /// </summary>
        private void OnSwitchShipPanelButtonClick(UIControllerBase controllerBase)
        {
            if (m_currMode == ShipStrikeUITaskMode_Normal)
            {
                return;
            }

            m_currIntent.TargetMode = ShipStrikeUITaskMode_Normal;

            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipList);
            this.StartUpdatePipeLine(m_currIntent, false);
        }

        private void OnBGButtonClick(UIControllerBase controllerBase)
        {
            var process = m_allowInShipGroupUIController.GetEffectProcess();
            PlayUIProcess(process,
                (UIProcess Process, bool bo) =>
                {
                    m_allowInShipGroupUIController.gameObject.SetActive(false);
                }
            );
        }

        /// <summary>
        /// Permission is checked before the mode, so a refused switch always shows a tip, even when
        /// the screen is already in wingman mode.
        /// </summary>
        private void OnSwitchHireCaptainPanelButtonClick(UIControllerBase controllerBase)
        {
            var tmpErrorCode = IsAvailableForHireCaptain();
            if (tmpErrorCode == HireCaptainErrorCode.FunctionUnOpened)
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_CrewManager);
                return;
            }
            else if (tmpErrorCode == HireCaptainErrorCode.SceneDoNotAllowHireCaptain)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SceneDoNotAllowHireCaptain));
                return;
            }

            if (m_currMode == ShipStrikeUITaskMode_HireCaptain)
            {
                return;
            }

            m_currIntent.TargetMode = ShipStrikeUITaskMode_HireCaptain;
            this.StartUpdatePipeLine(m_currIntent, false);
        }

        #region Events
        private void OnAllowInShipTypeButtonClick()
        {
            var process = m_allowInShipGroupUIController.ShowAllowInShipTypePanel(m_currAllowInShipTypeList);
            PlayUIProcess(process);
        }

        #endregion

        /// <summary>
        /// Wrapper that turns the enum into the pipeline context's integer mask bit.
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
        /// Copies every option from the intent into fields and marks the data cache stale on each
        /// start or resume. The intent is expected to be a UIIntentCustom.
        /// </summary>
        protected void InitDataFromUIIntent(UIIntent intent)
        {
            var intentCustom = intent as UIIntentCustom;

            m_useSpaceStationBgUITask = intentCustom.GetStructParam<bool>(ParamKey_UseDefaultBgTask);
            if (m_useSpaceStationBgUITask)
            {
                // Resumes the station background task when the intent asks for it. The matching
                // pauses happen where this task opens other UI tasks.
                SpaceStationBGTask.ResumeStationBgTask();
            }

            m_currAllowInShipTypeList = intentCustom.GetClassParam<List<ShipType>>(ParamKey_AllowInShipTypeList);
            m_onSelectShipForStrikeFunc = intentCustom.GetClassParam<Action<ulong, Action<bool>>>(ParamKey_OnSelectShipForStrikeAction);
            m_isAllowHireCaptain = intentCustom.GetStructParam<bool>(ParamKey_AllowHireCaptain);
            m_validGrandFaction = intentCustom.GetClassParam<List<GrandFaction>>(ParamKey_ValidGrandFaction);
            m_fastLoadTradeItemId = intentCustom.GetStructParam<int>(ParamKey_FastLoadTradeItemID);

            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedUpdateDataCache);

            // Normal mode also asks for a full list redraw. Wingman mode needs nothing extra,
            // because UpdateViewForHireCaptain always redraws its list.
            if (intent.TargetMode == ShipStrikeUITaskMode_Normal)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipList);
            }
            else if (intent.TargetMode == ShipStrikeUITaskMode_HireCaptain)
            {
                
            }

            m_backgroundManager = intentCustom.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);

            InitRepatableUserGuideData(intent);
        }

        /// <summary>
        /// Sort order: ships able to strike first, then the most recently unpacked, then the lower
        /// hangar index. Two suitable ships unpacked at the same moment, at hangar 2 and hangar 5,
        /// return -3, so hangar 2 goes first.
        /// </summary>
        private int ShipHangarShipInfoComparer(ILBStaticPlayerShip shipA, ILBStaticPlayerShip shipB)
        {
            bool isSuitableA = CheckShipSuitableToStrike(shipA);
            bool isSuitableB = CheckShipSuitableToStrike(shipB);
            if (isSuitableA == true && isSuitableB == false)
            { 
                return -1;
            }
            if (isSuitableA == false && isSuitableB == true)
            {
                return 1;
            }

            DateTime unpackTimeA = (shipA as LBStaticPlayerShipClient).GetUnpackTime();
            DateTime unpackTimeB = (shipB as LBStaticPlayerShipClient).GetUnpackTime();
            if (unpackTimeA > unpackTimeB)
            {
                return -1;
            }
            else if(unpackTimeA < unpackTimeB)
            {
                return 1;
            }

            int hangarIndexA = (shipA as LBStaticPlayerShipClient).GetHangarIndex();
            int hangarIndexB = (shipB as LBStaticPlayerShipClient).GetHangarIndex();

            return hangarIndexA - hangarIndexB;
        }

        /// <summary>
        /// Requires a driving license (unless the ship waives it), enough CPU and power, and an
        /// allowed ship type.
        /// </summary>
        private bool CheckShipSuitableToStrike(ILBStaticPlayerShip ship)
        {
            if (CheckShipDrivingLicenseRequest(ship) == false)
            {
                return false;
            }
            if (CheckShipCostRequest(ship) == false)
            {
                return false;
            }
            if (CheckShipTypeRequest(ship) == false)
            {
                return false;
            }
              
            return true;
        }

        /// <summary>
        /// True when wingmen are permitted and at least one slotted captain can strike with the
        /// ship they currently fly.
        /// </summary>
        private bool CheckAssistantShipSuitableToStrike()
        {
            if (IsAvailableForHireCaptain() == HireCaptainErrorCode.WithPermission)
            {
                foreach (var captain in m_hireCaptainList)
                {
                    if (captain == null || captain.LBHireCaptain == null)
                    {
                        continue;
                    }

                    if (CommonStrikeUtil.IsCaptainAbleToStrike(m_currAllowInShipTypeList, captain.LBHireCaptain, captain.LBHireCaptain.GetCurrShip()))
                    {
                        return true;
                    }
                }  
            }
            return false;
        }

        /// <summary>
        /// True when every slot is empty, and also when there are no slots.
        /// </summary>
        private bool CheckHireCaptainIsEmpty()
        {
            foreach (var captain in m_hireCaptainList)
            {
                if (captain != null && captain.LBHireCaptain != null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Ships carrying the no-license flag pass straight away. Any other ship needs the player
        /// to own its license id.
        /// </summary>
        private bool CheckShipDrivingLicenseRequest(ILBStaticPlayerShip ship)
        {
            var staticShip = ship as LBStaticShipBase;
            if(staticShip != null && staticShip.CheckShipFlag(ConfigData.ShipFlag.ShipFlag_StrikeWithoutDrivingLicense))
            {
                return true;
            }

            var basicCtx = ship.GetLBStaticBasicCtx();
            var drivingLicenseId = basicCtx.GetDrivingLicenseId();
            if (PlayerCtx.GetLBDrivingLicense().GetDrivingLicense(drivingLicenseId) == null)
            {
                return false;
            }
            return true;

        }


        /// <summary>
        /// Compares the ship's config grand faction with each allowed faction.
        /// </summary>
        private bool CheckShipGrandFaction(ILBStaticPlayerShip ship)
        {
            if (m_validGrandFaction == null || m_validGrandFaction.Count == 0)
            {
                return true;
            }

            foreach (var faction in m_validGrandFaction)
            {
                if (faction == ship.GetShipConfInfo().GrandFaction)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Both CPU and power have to be enough for takeoff.
        /// </summary>
        private bool CheckShipCostRequest(ILBStaticPlayerShip ship)
        {
            var lbbasicCtx = ship.GetLBStaticBasicCtx() as LogicBlockShipCompStaticBasicCtxClient;
            if ( !lbbasicCtx.IsCPUEnough4TackOff() || !lbbasicCtx.IsPowerEnough4TackOff())
            {
                return false;
            }
            return true;
        }

        private bool CheckShipTypeRequest(ILBStaticPlayerShip ship)
        {
            return FilterForNormalQuest(ship);
        }

        /// <summary>
        /// Returns null for any index outside the cached list, including -1.
        /// </summary>
        private ILBStaticPlayerShip GetHangarShipByIndex(int index)
        {
            if (index < 0 || index >= m_cachedShipList.Count)
            {
                return null;
            }
            return m_cachedShipList[index];
        }

        /// <summary>
        /// With an allowed-type list, the ship's config type has to appear in it.
        /// </summary>
        private bool FilterForNormalQuest(ILBStaticPlayerShip ship)
        {
            if (m_currAllowInShipTypeList == null || m_currAllowInShipTypeList.Count == 0)
            {
                return true;
            }

            foreach(var shipType in m_currAllowInShipTypeList)
            {
                if (shipType == ship.GetShipConfInfo().Type)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Starts the visible list two items before the selection so the selection is not at the
        /// top edge. Selection 5 starts at 3, and selection 1 starts at 0.
        /// </summary>
        protected int GetSuitableShipListStartIndexFromCurrSelectIndex(int selectIndex)
        {
            int startIndex = selectIndex - 2;
            if (startIndex < 0)
            { 
                startIndex = 0; 
            }
            return startIndex;
        }

        /// <summary>
        /// Buys ammo for one slot with bind money. Only a successful reply counts toward closing
        /// the buy panel.
        /// </summary>
        protected void SendBuyAmmoRequest(int shipIndex, int slotIndex)
        {
            HangarShipBindMoneyBuyAmmoAndRoloadReqNetTask netTask = new HangarShipBindMoneyBuyAmmoAndRoloadReqNetTask(shipIndex,slotIndex);
            netTask.EventOnStop += (Task task) =>
            {
                // The captured netTask is used instead of casting the task argument.
                var returnTask = netTask;
                if (returnTask.IsNetworkError == true)
                {
                    return;
                }

                // A failed request shows its error but leaves the counter unchanged, so the panel
                // stays open.
                if (returnTask.AckResult != 0)
                {
                    Debug.LogError(string.Format("OnAmmoReloadBuyPanelConfirmButtonClick error: HangarShipBindMoneyBuyAmmoAndRoloadReqNetTask\r\n                        ackResult != 0, errCode= {0}", returnTask.AckResult));
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.AckResult);
                }
                else
                {
                    m_buyAmmoReqCount--;
                    if (m_buyAmmoReqCount == 0)
                    {
                        PlayUIProcess(m_autoReloadAmmoBuyPanelUICtrl.CreateBuyWindowProcess(false), (p, r) =>
                        {
                            //更新界面
                            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateCurrSelectShip);
                            // When the last purchase succeeds, the panel closes and only the
                            // selected ship is redrawn.
                            StartUpdatePipeLine(null, true);
                        });
                    }
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// A closed crew manager function is reported before the scene's permission flag is
        /// checked.
        /// </summary>
        protected HireCaptainErrorCode IsAvailableForHireCaptain()
        {
            if(!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(ConfigData.SystemFuncType.SystemFuncType_CrewManager))
            {
                return HireCaptainErrorCode.FunctionUnOpened;
            }

            if (m_isAllowHireCaptain)
            {
                return HireCaptainErrorCode.WithPermission;
            }

            return HireCaptainErrorCode.SceneDoNotAllowHireCaptain;
        }

        /// <summary>
        /// False when no captain is hired at all. When captains are hired but every slot is empty,
        /// the loop finds nothing and returns true.
        /// </summary>
        protected bool IsFlickerForHireCaptain()
        {
            if (!HasHiredCaptain())
            {
                return false;
            }
            foreach (var captain in m_hireCaptainList)
            {
                if (captain.LBHireCaptain == null)
                { continue; }

                if (CommonStrikeUtil.IsCaptainAbleToStrike(m_currAllowInShipTypeList, captain.LBHireCaptain, captain.LBHireCaptain.GetCurrShip()))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Counts all hired captains, not just the ones in wingman slots.
        /// </summary>
        protected bool HasHiredCaptain()
        {
            var lbHiredCaptainManagement = PlayerCtx.GetLBHiredCaptainManagement();
            return lbHiredCaptainManagement.GetCaptainList().Count > 0;
        }

        private bool CanFastLoadTradeItem() {
            return m_fastLoadTradeItemId != -1 && m_fastLoadTradeItemId != 0;
        }

        /// <summary>
        /// True when the selected ship's hold already contains the fast-load trade item.
        /// </summary>
        private bool CheckHasLoadTradeItem()
        {
            var shipHangar = GetHangarShipByIndex(m_currSelectShipIndex);
            var lbShipItemStore = shipHangar.GetLBShipItemStore();
            var itemCount = lbShipItemStore.GetShipStoreItemCountByConfigId(StoreItemType.StoreItemType_Normal, m_fastLoadTradeItemId);
            return itemCount > 0;
        }

        private void UpdateStrikeButtonState()
        {
            m_mainCtrl.UpdateStrikeButtonState(false);
        }

        private void UpdateStrikeShipList(int startIdx)
        {
            m_mainCtrl.UpdateStrikeShipInfoList(m_cachedShipList, m_currAllowInShipTypeList, m_dynamicResCacheDict, m_currSelectShipIndex, startIdx, CanFastLoadTradeItem());
        }

        /// <summary>
        /// loadingNum is the amount to move from the station store now. preloadNum only takes part
        /// in the zero check: if both are 0, the tip is shown and nothing else happens.
        /// </summary>
        private void OnTradeLoadingOkButtonClick(int tradeItemId, int loadingNum, int preloadNum) {
            Debug.Log(string.Format("ShipStrikeUITask:OnTradeLoadingOKButtonClick tradeItemId:{0} loadingNum:{1}", tradeItemId, loadingNum));

            if (loadingNum + preloadNum <= 0)
            {
                Debug.LogError("ShipStrikeUITask:OnTradeLoadingOKButtonClick error : loadingNum <= 0 ");
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_TradeItemLoadNumIsZero);
                return;
            }

            if (loadingNum != 0)
            {
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var lbItemStore = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
                var item = lbItemStore.GetMSStoreItemById(
                    StoreItemType.StoreItemType_Normal,
                    m_fastLoadTradeItemId, true) as ILBStoreItemClient;
                SendMoveItemToHangarShipItemStore(item, loadingNum);
            }

            // The launch waits for the panel's hide process, not for the reply to the move
            // request.
            this.PlayUIProcess(m_tradeLoadingPanelUIController.CreateUIProcess(false),
                (process, result) => {
                    if (result) {
                        var staticShip = GetHangarShipByIndex(m_currSelectShipIndex);
                        ShipForStrike(staticShip);
                    }
            });
        }

        /// <summary>
        /// Checks the move locally before sending it. The server needs the ship's position in the
        /// full hangar list, which is found by matching the object reference, because
        /// m_currSelectShipIndex points into the sorted strike list.
        /// </summary>
        protected void SendMoveItemToHangarShipItemStore(ILBStoreItemClient item, int count) {
            var staticShip = GetHangarShipByIndex(m_currSelectShipIndex);
            var lbShipItem = staticShip.GetLBShipItemStore();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbShipHangars = playerCtx.GetLBShipHangars() as LogicBlockShipHangarsClient;
            var shipIndex = lbShipHangars.GetShipHangarList().FindIndex(ship => ship == staticShip);

            var retCheck = lbShipItem.CheckTransformItemFromMSStore2Ship(item as LBStoreItem, count);
            if (retCheck != (int)ErrorCodes.OK) {
                TipWindowUITask.ShowTipWindowWithErrorCode(retCheck);
                return;
            }

            var netTask = new HangarShipTransformSingleItemFormMSStoreReqNetTask(
                shipIndex,
                item.GetStoreItemIndex(),
                count);
            netTask.EventOnStop += (task) => {
                var returnTask = task as HangarShipTransformSingleItemFormMSStoreReqNetTask;
                if (returnTask.IsNetworkError == true)
                {
                    return;
                }

                // On success only the strike button is refreshed; the screen does not run the
                // pipeline again.
                if (returnTask.AckResult == 0)
                {
                    UpdateStrikeButtonState();
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.AckResult);
                    Debug.LogError("ShipStrikeUITask:: HangarShipTransformSingleItemFormMSStoreReqNetTask    failed code:" + returnTask.AckResult);
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// Lets an external background manager react when this task hands the screen to another
        /// task.
        /// </summary>
        private void LeaveBackground()
        {
            if (m_backgroundManager != null)
            {
                m_backgroundManager.OnLeaveBackground(TaskName);
            }
        }

        /// <summary>
        /// Looked up on each access rather than cached in a field.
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
    }
}
