/*
 * Drives a two-mode screen that either unlocks or repairs a hired captain's ship. The intent
 * supplies the captain and a ship index, and UpdateDataCache asks the hired-captain management for
 * the component list and money the action needs. CollectAllDynamicResForLoad gathers icons for the
 * ship and each component, and UpdateView fills the main controller according to the current mode.
 * Clicking Unlock or Repair re-runs the check; when money is needed it sets the IsShowBuyItemPanel
 * pipeline mask and restarts the update pipeline, which lazily loads a second layer holding a buy
 * panel. Confirming the purchase, or needing no money, sends a network request, and success leads
 * back to the ship management task through EventOnReturnToShipManangerUITask.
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
using EllaLio.Utils;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task with two registered modes whose layers and controllers are described by index: 0 is
    /// the main window and 1 is the lazily loaded buy panel.
    /// </summary>
    public class CaptainShipUnlockAndRepairUITask : UITaskBase
    {
        #region TaskMode

        /// <summary>
        /// Mode strings compared against m_currMode in UpdateDataCache, UpdateView and the
        /// buy-confirm callback.
        /// </summary>
        public const string TaskMode_UnlockShip = "UnlockShip";
        public const string TaskMode_RepairShip = "RepairShip";
        /// <summary>
        /// Aliases with the same values, so either spelling selects the same mode.
        /// </summary>
        public const string TaskModeUnlockShip = TaskMode_UnlockShip;
        public const string TaskModeRepairShip = TaskMode_RepairShip;

        /// <summary>
        /// The name the task is registered under: its type's name.
        /// </summary>
        public const string TaskName = "CaptainShipUnlockAndRepairUITask";

        #endregion

        #region Task Intent Param Key

        public static string ParamKey_MainUIIntent = "MainUIIntent";
        /// <summary>
        /// The captain is stored as an LBStaticHiredCaptain object; the ship is stored as a boxed
        /// int index into that captain's GetShipList().
        /// </summary>
        public static string ParamKey_SelectedCaptain = "SelectedCaptain";
        public static string ParamKey_SelectedShip = "SelectedShip";
        #endregion
        
        #region PipeLineStateMask Type Enum Define

        /// <summary>
        /// Values are cast to int and used as bit indexes in the current pipeline context's update
        /// mask.
        /// </summary>
        protected enum PipeLineStateMaskType: int
        {
            /// <summary>
            /// Set by the Unlock/Repair handlers to make the next pipeline load, wire and show the
            /// buy panel instead of rebuilding the main window's controllers.
            /// </summary>
            IsShowBuyItemPanel = 0,
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Captain and ship read from the intent; OnStop clears both so the next start takes them
        /// from the new intent.
        /// </summary>
        private LBStaticHiredCaptain m_selCaptain;
        private LBStaticHiredCaptain.ShipInfo m_selShipInfo;

        #region For UnlockShip_and_RepairShip

        /// <summary>
        /// Every component the action needs, refreshed on each pipeline by UpdateDataCache;
        /// OnModuleItemClick indexes into it.
        /// </summary>
        private List<ShipCompListConfInfo> m_unlockOrRepairShipCompList;
        /// <summary>
        /// Only the components still lacking, filled by CheckUnlockShip or CheckRepairShip on a
        /// button click and shown by the buy panel.
        /// </summary>
        private List<ShipCompListConfInfo> m_unlockOrRepairLackShipCompList;
        /// <summary>
        /// Money needed; a value above zero is what opens the buy panel, and
        /// OnBuyPanelConfirmButtonClick compares it with the player's bind money.
        /// </summary>
        private float m_needMoney;

        /// <summary>
        /// Raised when a module or the ship is clicked so a listener can show the item info panel.
        /// </summary>
        public event EllaLio.ProjectX.Common.Action<ILBStoreItemClient, UnityEngine.Vector3, string, ItemSimpleInfoUITask.PositionType, bool> EventOnShowItemSimpleInfo;

        #endregion

        private CaptainShipUnlockAndRepairUIController m_mainCtrl;
        /// <summary>
        /// Remains null until the buy panel has been loaded once; BringLayerToTop,
        /// IsNeedLoadStaticRes and InitLayerStateOnResume treat a non-null value as "buy layer
        /// exists".
        /// </summary>
        private CaptainShipUnLockAndRepairItemBuyPanelUIController m_itemBuyPanelUICtrl;

        /// <summary>
        /// Order must match m_uiCtrlDescArray, because index 1 of m_layerArray and m_uiCtrlArray is
        /// taken to be the buy panel throughout.
        /// </summary>
        private LayerDesc[] m_layerDescArray = { new LayerDesc("CaptainShipUnlockAndRepairUILayer"), new LayerDesc("CaptainShipUnLockAndRepairItemBuyPanelUILayer") { m_isLazyLoad = true } };
        private UIControllerDesc[] m_uiCtrlDescArray = {
            new UIControllerDesc("CaptainShipUnlockAndRepairUILayer", "CaptainShipUnlockAndRepairUIController") { m_prefabResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Captain/CaptainShipUnlockAndRepairUIPrefab.prefab" },
            new UIControllerDesc("CaptainShipUnLockAndRepairItemBuyPanelUILayer", "CaptainShipUnLockAndRepairItemBuyPanelUIController") { m_prefabResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Captain/CaptainShipUnLockAndRepairItemBuyPanelUIPrefab.prefab" } };

        #endregion

        #region Methods

        /// <summary>
        /// The name argument is not used; the base always gets the type's name, which equals
        /// TaskName.
        /// </summary>
        public CaptainShipUnlockAndRepairUITask(string name) : base(typeof(CaptainShipUnlockAndRepairUITask).Name)
        {
        }

        /// <summary>
        /// 界面控制接口
        /// </summary>
        public void ShowOrHideUI(bool isShow)
        {
            // m_mainCtrl is assigned in InitAllUIControllers, so this must not be called before
            // the first pipeline has run.
            m_mainCtrl.ShowPanel(isShow);
        }

        public void BringLayerToTop()
        {
            // The main layer is raised first and the buy layer after it, so the buy panel ends up
            // above the main window.
            if (MainLayer != null)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }

            if (m_itemBuyPanelUICtrl != null)
            {
                SceneManager.Instance.BringLayerToTop(m_layerArray[1] as UISceneLayer);
            }
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            // Registers the two modes, which m_currMode is later compared against.
            RegisterModesDefine(TaskMode_UnlockShip, TaskMode_RepairShip);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Layers popped while the task was paused are pushed back before the base resume
            // pipeline runs.
            InitLayerStateOnResume();
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Removes the listeners and handlers added in InitAllUIControllers, so a restarted
            // task does not subscribe twice.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("CloseButton", null);
                m_mainCtrl.SetButtonClickListener("UnlockButton", null);
                m_mainCtrl.SetButtonClickListener("RepairButton", null);
                m_mainCtrl.EventOnModuleItemClick -= OnModuleItemClick;
                m_mainCtrl.EventOnShipItemClick -= OnShipItemClick;
            }

            m_selCaptain = null;
            m_selShipInfo = null;

            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Always true, so every pipeline, including the buy-panel one, recomputes the
            // component list and money.
            return true;
        }

        protected override void UpdateDataCache()
        {
            // Must come first, because both checks below read m_selShipInfo.
            GetParamValueFromIntent();

            var projectCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            int result = 0;
            // Reset before the switch so values from an earlier pipeline are not kept.
            m_unlockOrRepairShipCompList = null;
            m_needMoney = 0;
            
            switch (m_currMode)
            {
                case TaskMode_UnlockShip:
                    // A false result only ends the method early; the list and money still hold
                    // whatever the check assigned, since out arguments are always assigned by the
                    // callee.
                    if (!projectCtx.GetLBHiredCaptainManagement().CheckUnlockShipCompList(m_selShipInfo, out result, out m_unlockOrRepairShipCompList, out m_needMoney))
                        return;
                    
                    break;
                
                case TaskMode_RepairShip:
                    if (!projectCtx.GetLBHiredCaptainManagement().CheckRepairShipCompList(m_selShipInfo, out result, out m_unlockOrRepairShipCompList, out m_needMoney))
                        return;
                    break;
            }
        }

        protected override bool IsNeedLoadStaticRes()
        {
            // On a buy-panel pipeline, static resources are loaded only the first time; later
            // purchases reuse the existing controller.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowBuyItemPanel))
            {
                return m_itemBuyPanelUICtrl == null;
            }
            
            return base.IsNeedLoadStaticRes();
        }

        protected override List<LayerDesc> CollectAllStaticResDescForLoad()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowBuyItemPanel))
            {
                // Returns a copy of layer 1's description alone, so the buy-panel pipeline loads
                // only that layer and not the main one again.
                var loadList = new List<LayerDesc>();

                var buyPanelDesc = new LayerDesc()
                {
                    m_layerName = LayerDescArray[1].m_layerName,
                    m_layerResPath = LayerDescArray[1].m_layerResPath,
                    m_isUILayer = LayerDescArray[1].m_isUILayer,
                    m_index = LayerDescArray[1].m_index,
                };

                loadList.Add(buyPanelDesc);

                return loadList;
            }

            return base.CollectAllStaticResDescForLoad();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Dynamic resources are collected on every pipeline, because the component list may
            // have changed.
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            // The Contains checks below keep each path in the list only once.
            var retList = new List<string>();

            // The resource path comes from the client ship object; the cast assumes m_ship is an
            // LBStaticHiredCaptainShipClient.
            var ship = m_selShipInfo.m_ship as Common.Client.LBStaticHiredCaptainShipClient;
            string shipIconResPath = ship.GetLBResouce().GetIconArtResourcePath();
            if (!string.IsNullOrEmpty(shipIconResPath) && !retList.Contains(shipIconResPath))
                retList.Add(shipIconResPath);
            
            // Config is looked up by NPC captain ship id; its Rank and GrandFaction choose the
            // quality and background resources.
            ConfigDataSpaceShipInfo shipConfInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(m_selShipInfo.m_npcCaptainShipId);
            string qualityResStr = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(shipConfInfo.Rank);
            // A non-empty rank path triggers StoreItemUIHelper to add the common item icon
            // resources to the list.
            if (!string.IsNullOrEmpty(qualityResStr) && !retList.Contains(qualityResStr))
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(retList);

            string shipIconBGResPath = StoreItemUIHelper.GetShipBGIconPathByFaction(shipConfInfo.GrandFaction);
            if (!string.IsNullOrEmpty(shipIconBGResPath) && !retList.Contains(shipIconBGResPath))
                retList.Add(shipIconBGResPath);

            // Each component is treated as a normal store item, and its icon path comes from the
            // normal-item config of shipCompId.
            foreach (var shipCompInfo in m_unlockOrRepairShipCompList)
            {
                var compItemConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(shipCompInfo.shipCompId);
                string itemIconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Normal, compItemConfig);

                if (!string.IsNullOrEmpty(itemIconResPath) && !retList.Contains(itemIconResPath))
                    retList.Add(itemIconResPath);
            }
            
            return retList;
        }

        protected override void InitAllUIControllers()
        {
            // The base call runs first so that m_uiCtrlArray is populated before the casts below.
            base.InitAllUIControllers();

            // On a buy-panel pipeline only controller 1 is wired and its layer pushed onto the
            // scene stack; the main controller from the first pipeline stays in place.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowBuyItemPanel))
            {
                m_itemBuyPanelUICtrl = m_uiCtrlArray[1] as CaptainShipUnLockAndRepairItemBuyPanelUIController;
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(m_layerArray[1]);
                
                if (m_itemBuyPanelUICtrl != null)
                {
                    m_itemBuyPanelUICtrl.SetButtonClickListener("m_buyPanelConfirmButton", OnBuyPanelConfirmButtonClick);
                    m_itemBuyPanelUICtrl.SetButtonClickListener("m_buyPanelCancelButton", OnBuyPanelCancelButtonClick);
                }
            }
            else
            {
                // Main-window branch: takes controller 0 and wires its three buttons and two
                // item-click events, which OnStop removes.
                if (m_uiCtrlArray.Length > 0)
                {
                    m_mainCtrl = m_uiCtrlArray[0] as CaptainShipUnlockAndRepairUIController;
                }

                if (m_mainCtrl != null)
                {
                    m_mainCtrl.SetButtonClickListener("CloseButton", OnCloseButtonClick);
                    m_mainCtrl.SetButtonClickListener("UnlockButton", OnUnlockButtonClick);
                    m_mainCtrl.SetButtonClickListener("RepairButton", OnRepairButtonClick);
                    m_mainCtrl.EventOnModuleItemClick += OnModuleItemClick;
                    m_mainCtrl.EventOnShipItemClick += OnShipItemClick;
                }
            }
        }

        protected override void UpdateView()
        {
            // The mode picks the setter; only unlock passes the captain.
            switch (m_currMode)
            {
                case TaskMode_UnlockShip:
                    m_mainCtrl.SetUnlockShipInfo(m_selCaptain, m_selShipInfo, m_unlockOrRepairShipCompList, m_dynamicResCacheDict);
                    break;
                
                case TaskMode_RepairShip:
                    m_mainCtrl.SetRepairShipInfo(m_selShipInfo, m_unlockOrRepairShipCompList, m_dynamicResCacheDict);
                    break;
            }

            var commStateEffectProc = UIProcessFactory.CreateCommonUIStateEffectProcess();
            // The main window's show process is added only on the first pipeline or on resume, so
            // a buy-panel pipeline does not replay it.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                commStateEffectProc.AddChild(m_mainCtrl.CreateMainWindowProcess(true, false, true));
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowBuyItemPanel))
            {
                // The float money is cast to ulong, which drops any fraction: 1500.7 is shown as
                // 1500.
                m_itemBuyPanelUICtrl.UpdateShipConfComponentBuyPanel(m_unlockOrRepairLackShipCompList, (ulong) m_needMoney,
                    m_dynamicResCacheDict);
                commStateEffectProc.AddChild(m_itemBuyPanelUICtrl.CreateBuyWindowProcess(true, false, false));
            }

            // The main-window and buy-panel show processes are played together as one combined
            // process.
            PlayUIProcess(commStateEffectProc, true, null);
        }

        private void InitLayerStateOnResume()
        {
            // Pushes the main layer only when it is not already on the scene stack.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            { 
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            }
            
            // The buy layer is re-pushed only if it has been loaded before.
            if (m_itemBuyPanelUICtrl != null && m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
        }

        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            // Tests the bit with the enum's int value in the current pipeline context.
            return m_currPipeLineCtx.IsNeedUpdate((int) state);
        }
        
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int) state);
        }

        #region EventHandle

        public void OnCloseButtonClick(UIControllerBase ctrl)
        {
            // Passing false tells the listener that the ship state did not change.
            ReturnToCaptainShipManageUITask(false);
        }

        public void OnUnlockButtonClick(UIControllerBase ctrl)
        {
            int result = 0;
            m_unlockOrRepairLackShipCompList = null;
            var projCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            
            // On failure, result holds the error code, and the lacking list and money are still
            // filled by the check.
            if (!projCtx.GetLBHiredCaptainManagement().CheckUnlockShip(m_selCaptain.GetInstanceId(), m_selShipInfo.m_npcCaptainShipId, out result, out m_unlockOrRepairLackShipCompList, out m_needMoney))
            {
                switch (result)
                {
                    // -1307 and -1309 map to specific tips; -1310 opens the buy panel when money
                    // is needed and otherwise shows a module tip; other codes are shown as errors.
                    case -1307:
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CaptainShipUnlockFail_CaptainLvNotEnough);
                        break;
                    
                    case -1309:
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CaptainShipUnlockFail_DependShipNotUnlock);
                        break;
                    
                    case -1310:
                        if (m_needMoney > 0)
                        {
                            EnablePipelineStateMask(PipeLineStateMaskType.IsShowBuyItemPanel);
                            StartUpdatePipeLine(null, false, false, true);
                        }
                        else
                        {
                            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CaptainShipUnlockFail_ModuleNotEnough);
                        }
                        
                        break;
                    
                    default:
                        TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                        break;
                }

                // Every failure branch re-enables UI input before leaving.
                EnableUIInput(true);
                return;
            }

            // The check passed: if money is needed the buy panel opens first, otherwise the
            // request is sent at once. Example: m_needMoney 0 sends the request, with
            // needStartPipeLineWhenFailed left false.
            if (m_needMoney > 0)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsShowBuyItemPanel);
                StartUpdatePipeLine(null, false, false, true);
            }
            else
            {
                SendCaptainUnlockShipReq();
            }
        }

        public void OnRepairButtonClick(UIControllerBase ctrl)
        {
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable)
                return;

            int result = 0;
            m_unlockOrRepairLackShipCompList = null;
            var projCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (!projCtx.GetLBHiredCaptainManagement().CheckRepairShip(m_selCaptain.GetInstanceId(), m_selShipInfo.m_npcCaptainShipId, out result,
                    out m_unlockOrRepairLackShipCompList, out m_needMoney))
            {
                // -1315 is the only repair code handled apart; like -1310 for unlock, it opens the
                // buy panel when money is needed.
                if (result == -1315)
                {
                    if (m_needMoney > 0)
                    {
                        EnablePipelineStateMask(PipeLineStateMaskType.IsShowBuyItemPanel);
                        StartUpdatePipeLine(null, false, false, true);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CaptainShipRepairFail_ModuleNotEnough);
                    }
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                }

                return;
            }

            if (m_needMoney > 0)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsShowBuyItemPanel);
                StartUpdatePipeLine(null, false, false, true);
            }
            else
            {
                SendCaptainRepairShipReq();
            }
        }

        public void OnModuleItemClick(int index)
        {
            if (!IsUIInputEnable)
                return;

            // An index at or past Count is logged and ignored.
            if (index >= m_unlockOrRepairShipCompList.Count)
            {
                Debug.LogError("Module Item index out of range");
                return;
            }
            
            // 弹出模块的详情页面
            var itemClient = new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, m_unlockOrRepairShipCompList[index].shipCompId, false, false, 1);
            // Callback name handed to the info panel together with the item.
            string noBtnCallback = "NoButton";
            // The main controller supplies the anchor position; the panel is placed on its left.
            var dummyPos = m_mainCtrl.GetItemSimpleInfoPanelDummyPos();
            
            // Without a subscriber the click has no effect.
            if (EventOnShowItemSimpleInfo != null)
                EventOnShowItemSimpleInfo(itemClient, dummyPos, noBtnCallback, ItemSimpleInfoUITask.PositionType.OnLeft, true);
        }

        public void OnShipItemClick()
        {
            if (!IsUIInputEnable)
                return;

            // The ship detail is built from the config entry's ID, not from the NPC captain ship
            // id.
            var configInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(m_selShipInfo.m_npcCaptainShipId);
            
            var itemClient = new FakeLBStoreItem(StoreItemType.StoreItemType_Ship, configInfo.ID, false, false, 1);
            string noBtnCallback = "NoButton";
            var dummyPos = m_mainCtrl.GetItemSimpleInfoPanelDummyPos();
            
            if (EventOnShowItemSimpleInfo != null)
                EventOnShowItemSimpleInfo(itemClient, dummyPos, noBtnCallback, ItemSimpleInfoUITask.PositionType.OnLeft, true);
        }

        private void OnBuyPanelCancelButtonClick(UIControllerBase controllerBase)
        {
            // Cancel only plays the buy panel's hide process; no request is sent.
            PlayUIProcess(m_itemBuyPanelUICtrl.CreateBuyWindowProcess(false, false, false), true, null);
        }

        private void OnBuyPanelConfirmButtonClick(UIControllerBase controllerBase)
        {
            // Too little bind money shows a tip and leaves the buy panel open.
            if ((GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBCharacter().GetBindMoney() < m_needMoney)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_LackOfBindMoney);
                return;
            }
            
            // The panel is hidden first, and the request is sent in the completion callback with
            // needStartPipeLineWhenFailed true, so a failure reruns the pipeline to refresh the
            // lists.
            PlayUIProcess(m_itemBuyPanelUICtrl.CreateBuyWindowProcess(false, false, false), true,
                (p, r) =>
                {
                    switch (m_currMode)
                    {
                        case TaskMode_RepairShip:
                            SendCaptainRepairShipReq(true);
                            break;
                        
                        case TaskMode_UnlockShip:
                            SendCaptainUnlockShipReq(true);
                            break;
                    }
                });
        }

        #endregion

        private void GetParamValueFromIntent()
        {
            // Intents of any other type leave the selected captain and ship unchanged.
            var currIntentCustom = m_currIntent as UIIntentCustom;

            if (currIntentCustom == null)
                return;
            
            object storedObj;
            if (currIntentCustom.TryGetParam(ParamKey_SelectedCaptain, out storedObj))
            {
                m_selCaptain = storedObj as LBStaticHiredCaptain;
            }

            if (currIntentCustom.TryGetParam(ParamKey_SelectedShip, out storedObj))
            {
                // The index is resolved against m_selCaptain, so the captain key has to be read
                // first, as it is above.
                int selectedShipIndex = (int) storedObj;
                m_selShipInfo = m_selCaptain.GetShipList()[selectedShipIndex];
            }
        }

        /// <summary>
        /// The argument tells the listener whether the ship's state was changed.
        /// </summary>
        public event Action<bool> EventOnReturnToShipManangerUITask;

        void ReturnToCaptainShipManageUITask(bool changeShipState)
        {
            // The main window hides first; only after its process ends is the task paused and the
            // event raised.
            PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(false, false, true), true, (p, r) =>
            {
                Pause();

                if (EventOnReturnToShipManangerUITask != null)
                    EventOnReturnToShipManangerUITask(changeShipState);
            });
        }

        private void SendCaptainUnlockShipReq(bool needStartPipeLineWhenFailed = false)
        {
            // The request carries the captain's instance id and the NPC captain ship id.
            var captainUnlockShipReqNetTask = new CaptainUnlockShipReqNetTask(m_selCaptain.GetInstanceId(), m_selShipInfo.m_npcCaptainShipId);
            captainUnlockShipReqNetTask.EventOnStop += (Task task) =>
            {
                var captainUnlockShipReqTask = task as CaptainUnlockShipReqNetTask;

                // On a network error nothing happens here: no tip, no return, no pipeline rerun.
                if (captainUnlockShipReqTask.IsNetworkError)
                {
                    return;
                }

                // A result of 0 means success: the player is asked whether to make the ship
                // current, and a success tip is shown.
                if (captainUnlockShipReqTask.UnlockShipResult == 0)
                {
                    ShowSetCurrShipConfirmMsgBox();
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CaptainShipUnlockSuccess);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(captainUnlockShipReqTask.UnlockShipResult, true);
                    // Only purchase-driven requests rerun the pipeline, so the buy panel's data
                    // reflects the new state.
                    if (needStartPipeLineWhenFailed)
                    {
                        StartUpdatePipeLine(null, false, false, true);
                    }
                }
            };

            captainUnlockShipReqNetTask.Start();
        }

        private void SendCaptainRepairShipReq(bool needStartPipeLineWhenFailed = false)
        {
            var captainRepairShipReqNetTask =
                new CaptainRepairShipReqNetTask(m_selCaptain.GetInstanceId(), m_selShipInfo.m_npcCaptainShipId);
            captainRepairShipReqNetTask.EventOnStop += (Task task) =>
            {
                var captainRepairShipReqTask = task as CaptainRepairShipReqNetTask;

                // A result of 0 shows the success tip and returns with changeShipState true.
                if (captainRepairShipReqTask.RepairShipResult == 0)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CaptainShipRepairSuccess);
                    ReturnToCaptainShipManageUITask(true);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(captainRepairShipReqTask.RepairShipResult, true);
                    if (needStartPipeLineWhenFailed)
                    {
                        StartUpdatePipeLine(null, false, false, true);
                    }
                }
            };

            captainRepairShipReqNetTask.Start();
        }

        private void ShowSetCurrShipConfirmMsgBox()
        {
            // Both buttons lead back with true; the confirm button first sends the set-current
            // request and returns whatever its result.
            MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CaptainSetCurrShipWhenShipUnlocked),
                () =>
                {
                    StartSetCurrentShipReqTask((bool res) =>
                    {
                        ReturnToCaptainShipManageUITask(true);
                    });
                },
                () =>
                {
                    ReturnToCaptainShipManageUITask(true);
                });
        }

        private void StartSetCurrentShipReqTask(Action<bool> onEnd)
        {
            var captainSetCurrShipReqNetTask = new CaptainSetCurrShipReqNetTask(m_selCaptain.GetInstanceId(), m_selShipInfo.m_npcCaptainShipId);
            captainSetCurrShipReqNetTask.EventOnStop += (Task task) =>
            {
                var setShipReqTask = task as CaptainSetCurrShipReqNetTask;

                // On a network error onEnd is not called, so the screen stays open.
                if (setShipReqTask.IsNetworkError)
                {
                    return;
                }

                if (setShipReqTask.SetReqResult == 0)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CaptainShipSetCurrentShipSuccess);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(setShipReqTask.SetReqResult, true);
                }

                // onEnd receives true only when SetReqResult is 0.
                if (onEnd != null)
                    onEnd(setShipReqTask.SetReqResult == 0 ? true : false);
            };

            captainSetCurrShipReqNetTask.Start();
        }

        #endregion

        #region Override Properties

        /// <summary>
        /// Supplies the layer descriptions to the base, whose index order the code above relies on.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        /// <summary>
        /// Supplies the controller descriptions, whose order matches the layer descriptions.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        #endregion
    }
}
