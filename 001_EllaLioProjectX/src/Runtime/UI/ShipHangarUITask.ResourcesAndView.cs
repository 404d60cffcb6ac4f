/*
 * Picks which UI layers and dynamic assets the hangar screen loads for its current mode
 * (m_currMode), then, once loading finishes, restacks layers, binds UI controllers to handlers and
 * refreshes the view for that mode. The static pass copies entries out of LayerDescArray. The
 * dynamic pass builds a list of asset paths from the ship list or the selected slot item, plus
 * fixed sprites on the init pipeline. Completion also waits on
 * m_isShipHangarBGUITaskResourceLoadComplete. Controllers are taken from m_uiCtrlArray at fixed
 * indices, so array order and m_currMode are the shared state every step relies on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.Utils;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 单个UI任务对应单个UITask
    /// 负责单个UI界面的相应以及显示，也负责调用具体的系统逻辑的函数来处理相应的界面数据
    /// </summary>
    public partial class ShipHangarUITask : UITaskBase
    {

        /// <summary>
        /// Returns the layer descriptors to load for m_currMode. Overview mode uses the base list.
        /// Weapon detail and ammo reload each return one copied entry (LayerDescArray index 1 or
        /// 2). Salvage appends a copy of entry 3. Any other mode, such as OnlyThreeDBackGroundMode,
        /// gets null.
        /// </summary>
        protected override List<LayerDesc> CollectAllStaticResDescForLoad()
        {
            if (m_currMode == ShipListOverviewMode)
            {
                return base.CollectAllStaticResDescForLoad();
            }
            if (m_currMode == WeaponEquipDetailInfoMode)
            {
                List<LayerDesc> componentList = new List<LayerDesc>();
                // Fields are copied into a new LayerDesc, so changes made to the returned list
                // entry do not touch LayerDescArray itself.
                LayerDesc layer = new LayerDesc();
                layer.m_layerName = this.LayerDescArray[1].m_layerName;
                layer.m_layerResPath = this.LayerDescArray[1].m_layerResPath;
                layer.m_isUILayer = this.LayerDescArray[1].m_isUILayer;
                layer.m_index = LayerDescArray[1].m_index;
                componentList.Add(layer);
                return componentList;
            }
            if (m_currMode == AmmoReloadMode)
            {
                List<LayerDesc> componentList = new List<LayerDesc>();
                LayerDesc layer = new LayerDesc();
                layer.m_layerName = this.LayerDescArray[2].m_layerName;
                layer.m_layerResPath = this.LayerDescArray[2].m_layerResPath;
                layer.m_isUILayer = this.LayerDescArray[2].m_isUILayer;
                layer.m_index = LayerDescArray[2].m_index;
                componentList.Add(layer);
                return componentList;
            }
            if (m_currMode == ShipSalvageMode)
            {
                // On the init pipeline the salvage layer is added on top of the full base layer
                // set; on a later pipeline only the salvage layer is requested. For example,
                // switching from overview into salvage loads just entry 3.
                List<LayerDesc> componentList = CurrPipeLineCtx.m_isInitPipeLine ? base.CollectAllStaticResDescForLoad() : new List<LayerDesc>();
                LayerDesc layer = new LayerDesc();
                layer.m_layerName = this.LayerDescArray[3].m_layerName;
                layer.m_layerResPath = this.LayerDescArray[3].m_layerResPath;
                layer.m_isUILayer = this.LayerDescArray[3].m_isUILayer;
                layer.m_index = LayerDescArray[3].m_index;
                componentList.Add(layer);
                return componentList;
            }

            return null;
        }

        /// <summary>
        /// Dynamic resources are reloaded only when the pipeline state mask carries the
        /// IsNeedLoadDynamicRes flag.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedLoadDynamicRes);
        }

        /// <summary>
        /// Builds the asset path list for loading. Weapon detail mode collects the item and related
        /// tech icons for the slot chosen by m_currSlotEditType and m_currSelectSlotIndex; every
        /// other mode collects ship icons from the cached ship list. Salvage adds the package icon,
        /// and the init pipeline adds the fixed shared sprites.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPath;
            if (m_currMode == WeaponEquipDetailInfoMode)
            {
                resPath = new List<string>();
                // GetEditSlotGroup must return a group for the current edit type and index, since
                // its item type and config are read without a null check.
                var editInfo = this.GetEditSlotGroup(m_currSlotEditType, m_currSelectSlotIndex);
                StoreItemUIHelper.CollectItemDepenceAndRelativeTechIcon(editInfo.GetItemType(), editInfo.GetConfInfo<object>(), resPath);
            }
            else
            {
                resPath = CollectDynamicResForLoadFromShipList();
            }

            if (m_currMode == ShipSalvageMode)
            {
                // The package icon is resolved as a normal store item from the ShipPackageSuitId
                // configurable constant. An empty or null path is skipped so no blank entry
                // reaches the loader.
                var packageIconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(
                      StoreItemType.StoreItemType_Normal,ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigDataConfigableConstParamCache.CacheId.ShipPackageSuitId).Value);
                if (!string.IsNullOrEmpty(packageIconResFullPath))
                {
                    resPath.Add(packageIconResFullPath);
                }
            }

            // The fixed hangar sprites and common item resources are requested only on the init
            // pipeline; later pipelines do not add them again.
            if (CurrPipeLineCtx.m_isInitPipeLine)
            {
                CollectDynmaicResForSlotItemBackGroundSprite(resPath);
                CollectDynmaicResForForceIcon(resPath);
                CollectDynmaicResForShipBGImage(resPath);
                CollectDynamicResForShipRank(resPath);
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPath);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resPath);
            }
            return resPath;
        }

        /// <summary>
        /// Collects the full icon set for the selected ship and only the large icon for every other
        /// non-null ship. For example, with three cached ships and index 1 selected, ship 1 gets
        /// all icons while ships 0 and 2 each add just their large icon.
        /// </summary>
        private List<string> CollectDynamicResForLoadFromShipList()
        {
            List<string> resPath;
            resPath = new List<string>();
            // m_currSelectShipListIndex must lie inside m_shipHangarShipInfoCacheList, otherwise
            // the indexer throws before any path is collected.
            var normalShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (normalShip != null)
            {
                // Each non-null entry is cast with as and used at once, so it must be an
                // LBStaticPlayerShipClient or the call fails on null.
                var lbResouce = (normalShip as LBStaticPlayerShipClient).GetLBResouce();
                lbResouce.CollectAllIconResources(resPath);
            }

            foreach (var shipInfo in this.m_shipHangarShipInfoCacheList)
            {
                // Comparing by reference with normalShip keeps the selected ship from also adding
                // its large icon in this loop.
                if (shipInfo == null || shipInfo == normalShip)
                {
                    continue;
                }
                var lbResouce = (shipInfo as LBStaticPlayerShipClient).GetLBResouce();
                lbResouce.CollectShipLargeIconResourcePath(resPath);
            }

            return resPath;
        }

        /// <summary>
        /// Adds the slot-group placeholder sprites shown on empty high, middle and low slots and on
        /// ammo. Each entry is an asset path, then "@" and the sprite name within that asset.
        /// </summary>
        private void CollectDynmaicResForSlotItemBackGroundSprite(List<string> resPath)
        {
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/HighSlotGroupAddImage.png@HighSlotGroupAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/MiddleSlotGroupAddImage.png@MiddleSlotGroupAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/MiddleSlotGroupAddImage.png@MiddleSlotGroupAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupAddImage.png@LowSlotGroupAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupAddImage.png@LowSlotGroupAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupsAddImage.png@LowSlotGroupsAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/AmmoAddImage.png@AmmoAddImage");
        }


        /// <summary>
        /// Adds the five fixed icons from the common Group02 folder, in the same path@sprite form.
        /// </summary>
        private void CollectDynmaicResForForceIcon(List<string> resPath)
        {
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/NEFIconImage.png@NEFIconImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/RIconImage.png@RIconImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/OEIconImage.png@OEIconImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/TIconImage.png@TIconImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/UIconImage.png@UIconImage");
        }

        /// <summary>
        /// Adds the three rank images, T1 to T3, from the hangar Group01 folder.
        /// </summary>
        private void CollectDynamicResForShipRank(List<string> resPath)
        {
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/T1BigImage.png@T1BigImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/T2BigImage.png@T2BigImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/T3BigImage.png@T3BigImage");
        }

        /// <summary>
        /// Delegates to StoreItemUIHelper for both the ship background images and the common item
        /// icon paths.
        /// </summary>
        private void CollectDynmaicResForShipBGImage(List<string> resPath)
        {
            StoreItemUIHelper.CollectShipBGImageResPath(resPath);
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPath);
        }

        /// <summary>
        /// Loading counts as complete only when the base check passes and
        /// m_isShipHangarBGUITaskResourceLoadComplete is true. Until that flag is set, this task
        /// keeps reporting incomplete even after its own assets are ready.
        /// </summary>
        protected override bool IsLoadAllResCompleted()
        {
            return base.IsLoadAllResCompleted() && m_isShipHangarBGUITaskResourceLoadComplete;
        }

        /// <summary>
        /// Layers are restacked only while the task is running and in overview or salvage mode. The
        /// main layer comes first, then the function-lock task, then the ammo reload, weapon detail
        /// and salvage layers when they exist. Each bring-to-top call lifts its layer above the
        /// previous ones, so the salvage layer ends highest.
        /// </summary>
        protected override void PostOnLoadAllResCompleted()
        {
            if (State == ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                if (m_currMode == ShipListOverviewMode ||
                    m_currMode == ShipSalvageMode)
                {
                    // On the init pipeline, m_bgTask is told that loading completed before any
                    // layer is moved.
                    if(m_currPipeLineCtx.m_isInitPipeLine)
                    {
                        m_bgTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                    }
                    SceneManager.Instance.BringLayerToTop(this.MainLayer as UISceneLayer);
                    GameFunctionLockAndUnlockUITask.Instance.BringToTop(this);
                    if (this.m_ammoReloadLayer != null)
                    {
                        SceneManager.Instance.BringLayerToTop(this.m_ammoReloadLayer as UISceneLayer);
                    }
                    if (this.m_weaponEquipDetailInfoLayer != null)
                    {
                        SceneManager.Instance.BringLayerToTop(this.m_weaponEquipDetailInfoLayer as UISceneLayer);
                    }

                    if (this.m_shipSalvageLayer != null)
                    {
                        SceneManager.Instance.BringLayerToTop(this.m_shipSalvageLayer as UISceneLayer);
                    }
                }
            }

            // The base handler runs in every case, after any restacking, so the new order is in
            // place before it continues.
            base.PostOnLoadAllResCompleted();
        }


        /// <summary>
        /// Binds controllers for the current mode after the base binding. Weapon detail uses index
        /// 5; ammo reload uses 6 and 10 for the auto-reload buy panel; salvage uses 12. These as
        /// casts are not null-checked, so each index must hold the expected controller type.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_currMode == ShipListOverviewMode)
            {
                this.RegisterShipListOverviewUI();
            }
            else if (m_currMode == WeaponEquipDetailInfoMode)
            {
                m_weaponEquipDetailInfoUICtrl = m_uiCtrlArray[5] as HangarShipWeaponEquipDetailInfoPanelUIController;
                this.m_weaponEquipDetailInfoUICtrl.SetButtonClickListener("BackGroundButton", OnWeaponEquipDetailInfoPanelBackGroundButtonClick);
                this.m_weaponEquipDetailInfoUICtrl.SetButtonClickListener("ReplaceButton", OnWeaponEquipDetailInfoPanelReplaceButtonClick);
                this.m_weaponEquipDetailInfoUICtrl.SetButtonClickListener("RemoveButton", OnWeaponEquipDetailInfoPanelRemoveButtonClick);
                this.m_weaponEquipDetailInfoUICtrl.EventOnDetailInfoUITabChanged += OnWeaponEquipDetailInfoToggleChanged;
                this.m_weaponEquipDetailInfoUICtrl.EventOnGotoTechButtonClick += OnGotoTechButtonClick;
            }
            else if (m_currMode == AmmoReloadMode)
            {
                m_ammoReloadUICtrl = m_uiCtrlArray[6] as HangarShipAmmoReloadUIController;
                this.m_ammoReloadUICtrl.SetButtonClickListener("CancelButton", OnAmmoReloadCancelButtonClick);
                this.m_ammoReloadUICtrl.SetButtonClickListener("ConfirmButton", OnAmmoReloadConfirmButtonClick);
                this.m_ammoReloadUICtrl.SetButtonClickListener("ItemSimpleInfoBackGroundButton", OnItemSimpleInfoBackGroundButtonClick);
                this.m_ammoReloadUICtrl.SetButtonClickListener("AutoRefillAllButton", OnAmmoReloadAutoRefillAllButtonClick);
                this.m_ammoReloadUICtrl.EventOnAmmoReloadSlotItemClick += OnAmmoReloadAmmoSlotItemClick;
                this.m_ammoReloadUICtrl.EventOnAmmoReloadSingleSlotRefillButtonClick += OnAmmoReloadSingleSlotRefillButtonClick;
                this.m_ammoReloadUICtrl.EventOnAmmoChangeButtonClick += OnAmmoChangeButtonClick;
                this.m_ammoReloadUICtrl.EventOnAmmoDetailButtonClick += OnAmmoDetailButtonClick;
                this.m_ammoReloadUICtrl.EventOnAmmoShareButtonClick += OnAmmoShareButtonClick;
                this.m_ammoReloadUICtrl.EventOnAmmoCountChanged += OnAmmoCountChange;
                this.m_autoReloadAmmoBuyPanelUICtrl = m_uiCtrlArray[10] as AutoReloadAmmoBuyPanelUIController;
                this.m_autoReloadAmmoBuyPanelUICtrl.SetButtonClickListener("BuyPanelConfirmButton", OnAmmoReloadBuyPanelConfirmButtonClick);
                this.m_autoReloadAmmoBuyPanelUICtrl.SetButtonClickListener("BuyPanelCancelButton", OnAmmoReloadBuyPanelCancelButtonClick);
                this.m_autoReloadAmmoBuyPanelUICtrl.EventOnBuyPanelAmmoIconClick += OnAmmoReloadBuyPanelAmmoItemClick;
            }
            else if (m_currMode == ShipSalvageMode)
            {
                // Overview controllers are bound here only when m_mainCtrl is still null. This
                // covers a direct open into salvage, and it keeps handlers from being subscribed a
                // second time with += when salvage follows overview.
                if (this.m_mainCtrl == null)
                {
                    this.RegisterShipListOverviewUI();
                }

                m_shipSalvageUICtrl = m_uiCtrlArray[12] as HangarShipSalvageUIController;

                this.RegisterShipSalvageUIEvent();
            }
        }

        /// <summary>
        /// Binds the overview controllers from m_uiCtrlArray: 0 main, 1 ship list, 2 slot panel, 3
        /// ship info, 4 detail panel, 7 low-slot assembly and 11 optimization panel. Most are
        /// null-checked. Entry 7 is used directly, so it must hold a
        /// HangarShipLowSlotGroupAssemblyUIController.
        /// </summary>
        void RegisterShipListOverviewUI()
        {
            // If the array is empty, m_mainCtrl keeps its earlier value and is used only when that
            // value is non-null.
            if (this.m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = this.m_uiCtrlArray[0] as ShipHangarUIController;
            }

            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.SetButtonClickListener("BackGroundButton", OnBackGroundButtonClick);
                this.m_mainCtrl.SetButtonClickListener("BackButton", OnBackButtonClick);
                this.m_mainCtrl.SetButtonClickListener("WatchButton", OnWatchButtonClick);
                // The watch and cancel-watch buttons share OnWatchButtonClick.
                this.m_mainCtrl.SetButtonClickListener("CancelWatchButton", OnWatchButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ShipPackConfirmButton", OnShipPackConfirmButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ShipPackCancelButton", OnShipPackCancelButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ShipRenameConfirmButton", OnShipRenameConfirmClick);
                this.m_mainCtrl.SetButtonClickListener("ShipRenameCancelButton", OnShipRenameCancelClick);
                this.m_mainCtrl.SetButtonClickListener("FeaturesButton", OnShipFeaturesButtonClick);
                // The error panel's background and cancel buttons share one handler, so tapping
                // outside the panel acts like cancel.
                this.m_mainCtrl.SetButtonClickListener("ErrorInfoPanelBackGroupButton", OnErrorInfoPanelCancelButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ErrorInfoPanelCancelButton", OnErrorInfoPanelCancelButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ErrorInfoPanelGoButton", OnErrorInfoPanelGoButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ErrorInfoPanelConfirmButton", OnErrorInfoPanelConfirmButtonClick);
                this.m_mainCtrl.SetButtonClickListener("AssemblyOptimizationNoticeButton", OnAssemblyOptimizationNoticeButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ShipPackButton", OnShipPackButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ItemStoreButton", OnShipHangarItemStoreButtonClick);
                this.m_mainCtrl.SetButtonClickListener("AmmoReloadButton", OnAmmoReloadButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ShipTemplateButton", OnShipTemplateButtonClick);
                // m_shipFeaturesTipWindowUICtrl is reached through m_mainCtrl and must be non-null
                // whenever the main controller exists.
                this.m_mainCtrl.m_shipFeaturesTipWindowUICtrl.SetButtonClickListener("ToDriverLicenseButton", OnToDriverLicenseButtonClick);
            }
            this.m_hangarShipListUICtrl = this.m_uiCtrlArray[1] as HangarShipListUIController;
            if (this.m_hangarShipListUICtrl != null)
            {
                this.m_hangarShipListUICtrl.EventOnShipListItemClick += OnHangarShipListItemClick;
                this.m_hangarShipListUICtrl.EventOnShipListItemFill += OnHangarShipListItemFill;
            }
            this.m_weaponEquipSlotPanelUICtrl = this.m_uiCtrlArray[2] as HangarShipWeaponEquipSlotPanelUIController;
            if (this.m_weaponEquipSlotPanelUICtrl != null)
            {
                this.m_weaponEquipSlotPanelUICtrl.EventOnHighSlotButtonClick += OnHighSlotItemClick;
                this.m_weaponEquipSlotPanelUICtrl.EventOnMiddleSlotButtonClick += OnMiddleSlotItemClick;
                this.m_weaponEquipSlotPanelUICtrl.EventOnLowSlotButtonClick += OnLowSlotGroupButtonClick;
            }
            this.m_shipInfoPanelUICtrl = this.m_uiCtrlArray[3] as HangarShipInfoPanelUIController;
            if (this.m_shipInfoPanelUICtrl != null)
            {
                this.m_shipInfoPanelUICtrl.SetButtonClickListener("SuperWeaponButton", OnShipSuperWeaponButtonClick);
                this.m_shipInfoPanelUICtrl.SetButtonClickListener("NormalWeaponButton", OnShipNormalWeaponButtonClick);
                this.m_shipInfoPanelUICtrl.SetButtonClickListener("RepairButton", OnShipRepairButtonClick);
                this.m_shipInfoPanelUICtrl.SetButtonClickListener("BoosterButton", OnShipBoosterButtonClick);
                this.m_shipInfoPanelUICtrl.SetButtonClickListener("ShipRenameButton", OnShipRenameButtonClick);
                this.m_shipInfoPanelUICtrl.SetButtonClickListener("TacticalEquipButton", OnShipTacticalEquipButtonClick);
            }
            this.m_shipDetailInfoPanelCtrl = this.m_uiCtrlArray[4] as HangarShipDetailInfoPanelUIController;
            if (this.m_shipDetailInfoPanelCtrl != null)
            {
                this.m_shipDetailInfoPanelCtrl.SetButtonClickListener("DisposeShipButton", OnDisposeShipButtonClick);
            }

            m_lowSlotGroupAssemblyUICtrl = m_uiCtrlArray[7] as HangarShipLowSlotGroupAssemblyUIController;
            m_lowSlotGroupAssemblyUICtrl.EventOnLowSlotAssemblyItemButtonClick += OnLowSlotItemClick;
            // The low-slot assembly background reuses the main OnBackGroundButtonClick handler.
            m_lowSlotGroupAssemblyUICtrl.SetButtonClickListener("BackGroundButton", OnBackGroundButtonClick);
            this.m_assemblyOptimizationInfoPanelUICtrl = this.m_uiCtrlArray[11] as HangarShipAssemblyOptimizationInfoPanelUIController;
            if (null != this.m_assemblyOptimizationInfoPanelUICtrl)
            {
                this.m_assemblyOptimizationInfoPanelUICtrl.SetButtonClickListener("m_backGroundButton", OnAssmeblyOptimizationInfoPanelBackGroundButtonClick);
            }
        }


        /// <summary>
        /// Clears m_isErrorInfoOpen on every refresh, then dispatches by m_currMode. m_mainCtrl is
        /// dereferenced in every mode, including weapon detail and ammo reload, which do not bind
        /// it here, so it must already be set, for example by an earlier overview or salvage
        /// initialization.
        /// </summary>
        protected override void UpdateView()
        {
            this.m_mainCtrl.m_isErrorInfoOpen = false;
            if (m_currMode == ShipListOverviewMode)
            {
                // Overview mode checks the mask flags in order: a watch-state-only change, then a
                // tip-window-only change, then a full refresh. If both flags are set, the watch
                // change wins and the tip window is not updated.
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsOnlyChangeShipOverViewWatchState))
                {
                    this.UpdateViewChangeWatchState();
                }
                else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsOnlyShowTipWnd))
                {
                    this.UpdateTipWndState();
                }
                else
                {
                    this.UpdateViewShipListOverviewMode();
                }
            }
            else if (m_currMode == AmmoReloadMode)
            {
                UpdateViewAmmoReloadMode();
            }
            else if (m_currMode == WeaponEquipDetailInfoMode)
            {
                UpdateViewWeaponEquipDetailInfoMode();
            }
            else if (m_currMode == OnlyThreeDBackGroundMode)
            {
                UpdateViewOnlyThreeDView();
            }
            else if (m_currMode == ShipSalvageMode)
            {
                UpdateViewShipSalvage();
            }
        }


        /// <summary>
        /// Toggles watch state based on the controller's current UI mode. Normal goes to Watch,
        /// Watch to Normal, NoShip to NoShipWatch and NoShipWatch to NoShip; any other mode does
        /// nothing. The function lock is shown again only when returning to Normal, and is hidden
        /// in every other branch.
        /// </summary>
        protected void UpdateViewChangeWatchState()
        {
            if (this.m_mainCtrl.GetUIMode() == ShipHangarUIController.UIMode.ShipListOverViewNormal)
            {
                this.ShowOrHideFunctionLock(false);
                // Going into watch mode hides the function lock right away and plays the mode
                // change alone, without hiding panels.
                this.PlayUIProcess(this.m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.ShipListOverViewWatch), true, null);
            }
            else if (this.m_mainCtrl.GetUIMode() == ShipHangarUIController.UIMode.ShipListOverViewWatch)
            {
                this.HideWeaponEquipInfoPanel(false);
                this.m_mainCtrl.EnableBackGroundButton(false);
                // Parallel mode runs the low-slot hide and the mode switch together rather than
                // one after the other.
                var playProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
                this.AddHideLowSlotProcessToMainProcess(playProcess, false, false, false);
                playProcess.AddChild(this.m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.ShipListOverViewNormal));
                // The function lock reappears only in the completion callback, so it stays hidden
                // until the return-to-normal transition has finished.
                this.PlayUIProcess(playProcess, true, (p, r) => {
                    this.ShowOrHideFunctionLock(true);
                }, false);
            }
            else if (this.m_mainCtrl.GetUIMode() == ShipHangarUIController.UIMode.ShipListOverViewNoShip)
            {
                this.HideWeaponEquipInfoPanel(false);
                this.m_mainCtrl.EnableBackGroundButton(false);
                // In the no-ship branches the function lock is hidden before the transition and is
                // not shown again afterwards.
                this.ShowOrHideFunctionLock(false);
                var playProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
                this.AddHideLowSlotProcessToMainProcess(playProcess, false, false, false);
                playProcess.AddChild(this.m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.ShipListOverViewNoShipWatch));
                this.PlayUIProcess(playProcess, true, null);
            }
            else if (this.m_mainCtrl.GetUIMode() == ShipHangarUIController.UIMode.ShipListOverViewNoShipWatch)
            {
                this.HideWeaponEquipInfoPanel(false);
                this.m_mainCtrl.EnableBackGroundButton(false);
                this.ShowOrHideFunctionLock(false);
                var playProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
                this.AddHideLowSlotProcessToMainProcess(playProcess, false, false, false);
                playProcess.AddChild(this.m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.ShipListOverViewNoShip));
                this.PlayUIProcess(playProcess, true, null);
            }
        }

    }
}
