/*
 * Drives the ship hangar screen: it starts, pauses, resumes and stops itself together with a
 * companion ShipHangarBGUITask that shows the selected ship, and it keeps the dock loop sound in
 * step with that lifecycle. Each start or resume first turns one-shot intent parameters into
 * pipeline state (refresh modes, masks, guide flags) and then writes neutral values back onto the
 * intent so they are not applied twice. Layers are pushed for the current mode once resources
 * load, and pushed again on resume. Most button handlers check IsUIInputEnable, set a pipeline
 * state mask and rerun the update pipeline, while rename and pack send a network request first and
 * refresh from its callback.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipHangarUITask : UITaskBase
    {
        /// <summary>
        /// The pipeline context is fetched before the intent is read, so the state setters write
        /// into this run's context. The background task starts only after base.OnStart returns, and
        /// it reads the ship cache at m_currSelectShipListIndex, so that entry must exist by then.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            InitPipeLineCtxStateFromUIIntent(intent);
            m_needInitFuncLock = true;

            var ret = base.OnStart(intent, onPipelineEnd);

            // The background task opens in ShipHangarShipMode with the same ship selected, and
            // OnShipHangarBGUITaskAllResourceLoadComplete is passed as its load callback. The "as"
            // cast gives null for any other task type, and the event subscription below would then
            // throw.
            var bgUIIntent = new UIIntentCustom("ShipHangarBGUITask");
            var wantedStartSelectShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            bgUIIntent.SetParam(ShipHangarBGUITask.ParamKey_SelectHangarShip, wantedStartSelectShip);
            bgUIIntent.TargetMode = "ShipHangarShipMode";
            m_bgTask = UIManager.Instance.StartUITask(bgUIIntent, false, false, OnShipHangarBGUITaskAllResourceLoadComplete) as ShipHangarBGUITask;
            // These long-press handlers are removed in OnStop and in OnBackButtonClick, and added
            // again in OnResume when the background task is paused.
            m_bgTask.EventOnLongPressd += OnLongPressed;
            m_bgTask.EventOnLongPressReleased += OnLongPressReleased;
            // The dock loop is stopped in OnStop and OnPause and started again in OnResume, so it
            // only plays while this task is active.
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_ShipHangar_DockLoop);

            return ret;
        }

        /// <summary>
        /// Teardown goes in this order: stop the background task and detach its handlers, stop the
        /// weapon equip info sub-task and drop the reference, stop the loop sound, and call
        /// base.OnStop last.
        /// </summary>
        protected override void OnStop()
        {
            if (m_bgTask != null)
            {
                m_bgTask.Stop();
                m_bgTask.EventOnLongPressd -= OnLongPressed;
                m_bgTask.EventOnLongPressReleased -= OnLongPressReleased;
            }

            if (m_weaponEquipSimpleInfoTask != null)
            {
                m_weaponEquipSimpleInfoTask.Stop();
                m_weaponEquipSimpleInfoTask = null;
            }

            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_ShipHangar_DockLoop);

            base.OnStop();
        }

        /// <summary>
        /// The null check lets a pause run even when the controller is not set.
        /// </summary>
        protected override void OnPause()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.ClearOnPause();
            }

            // The sub-task is paused rather than stopped, and its reference is dropped, so after
            // resuming this task no longer holds it.
            if (m_weaponEquipSimpleInfoTask != null)
            {
                m_weaponEquipSimpleInfoTask.Pause();
                m_weaponEquipSimpleInfoTask = null;
            }

            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_ShipHangar_DockLoop);

            base.OnPause();
        }

        /// <summary>
        /// The intent is read again on resume, so parameters written onto it while the task was
        /// paused (for example by OnShipHangarItemStoreButtonClick) take effect here. Input is
        /// turned back on before the pipeline runs.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitPipeLineCtxStateFromUIIntent(intent);
            m_needInitFuncLock = true;

            EnableUIInput(true);

            // OnBackButtonClick pauses the background task and detaches its handlers. In that case
            // StartUITask is called again with a plain intent, with no ship parameter and no load
            // callback, and the handlers are reattached. In any other state the existing task and
            // its subscriptions are kept as they are.
            if (m_bgTask.State == Task.TaskState.Paused)
            {
                var bgUIIntent = new UIIntentCustom("ShipHangarBGUITask");
                m_bgTask = UIManager.Instance.StartUITask(bgUIIntent, false, false) as ShipHangarBGUITask;
                m_bgTask.EventOnLongPressd += OnLongPressed;
                m_bgTask.EventOnLongPressReleased += OnLongPressReleased;
            }

            InitLayerStateOnResume();

            // base.OnResume runs after the layers are pushed and before the ship is reselected, so
            // the ship cache is read only once it has returned.
            var ret = base.OnResume(intent, onPipelineEnd);

            //make camera go back to the built-in hangarShip position when camera animation is playing
            var currShipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            m_bgTask.SetCurrSelectHangarShip(currShipInfo, true);

            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_ShipHangar_DockLoop);

            return ret;
        }

        /// <summary>
        /// base.OnPause clears the base context first, then the buy-ammo panel flag and the
        /// recommended-ship list are reset. The next start therefore shows neither stale panel
        /// state nor old recommendations.
        /// </summary>
        protected override void ClearContextOnPause()
        {
            base.ClearContextOnPause();
            //将界面参数重置为初始状态
            m_isShowBuyAmmoPanel = false;

            m_RecommendShipTemp.Clear();
        }

        /// <summary>
        /// Pushes the main layer, then each sub-layer in turn: weapon detail, ammo reload, ship
        /// salvage. A layer is skipped if it is already in the stack. Sub-layer fields are set only
        /// by InitLayerStateOnLoadAllResCompleted, so a mode that was never entered leaves its
        /// field null and it is skipped here.
        /// </summary>
        protected void InitLayerStateOnResume()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            if (m_weaponEquipDetailInfoLayer != null && m_weaponEquipDetailInfoLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_weaponEquipDetailInfoLayer);
            }

            if (m_ammoReloadLayer != null && m_ammoReloadLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_ammoReloadLayer);
            }

            if (m_shipSalvageLayer != null && m_shipSalvageLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_shipSalvageLayer);
            }
        }

        /// <summary>
        /// The cast assumes a UIIntentCustom; with any other intent customIntent is null and the
        /// first TargetMode read throws. Only overview and salvage modes honour both refresh modes,
        /// ammo reload mode honours only single refresh, and other modes skip refresh handling.
        /// Example: an intent with TargetMode ShipListOverviewMode, RefreshSingle and
        /// IsShipDataChanged true leads to SetPipeLineStateToRefreshSingle(true). The parameters
        /// are then reset to false and empty at the end.
        /// </summary>
        protected void InitPipeLineCtxStateFromUIIntent(UIIntent intent)
        {
            var customIntent = intent as UIIntentCustom;

            if (customIntent.TargetMode == ShipListOverviewMode || customIntent.TargetMode == ShipSalvageMode)
            {
                string refreshMode = customIntent.GetClassParam<string>(ShipHangarUITask.ParamKey_ShipListRefreshMode);
                if (refreshMode == ShipListRefreshMode_RefreshAll)
                {
                    SetPipeLineStateToRefreshAll();
                    // -1 means "no preset selection", and it is also the value written back below.
                    // With index 3, the context's m_selectHangarShipIndex becomes 3, the reset
                    // mask is set and the select-other-ship state is applied, all on top of the
                    // refresh-all state.
                    int index = customIntent.GetStructParam<int>(ParamKey_SelectHangarShipIndex);
                    if (index != -1)
                    {
                        CurrPipeLineCtx.m_selectHangarShipIndex = index;
                        EnablePipelineStateMask(PipeLineStateMaskType.IsResetSelectHangarShipIndex);
                        SetPipeLineStateToSelectOtherShip();
                    }
                }
                else if (refreshMode == ShipListRefreshMode_RefreshSingle)
                {
                    bool isShipDataChanged = customIntent.GetStructParam<bool>(ShipHangarUITask.ParamKey_IsShipDataChanged);
                    SetPipeLineStateToRefreshSingle(isShipDataChanged);
                }

                // The recommendation data is started for overview and salvage modes whatever the
                // refresh mode, including when no refresh mode is set.
                StartRecommendData();

            }
            else if (customIntent.TargetMode == AmmoReloadMode)
            {
                string refreshMode = customIntent.GetClassParam<string>(ShipHangarUITask.ParamKey_ShipListRefreshMode);
                if (refreshMode == ShipListRefreshMode_RefreshSingle)
                {
                    bool isShipDataChanged = customIntent.GetStructParam<bool>(ShipHangarUITask.ParamKey_IsShipDataChanged);
                    SetPipeLineStateToRefreshSingle(isShipDataChanged);
                }
            }

            // ComingSource is read on every call and never reset on the intent, so it stays the
            // same on later resumes unless a caller changes it.
            m_comingSoruceType = customIntent.GetStructParam<ComingSourceType>(ShipHangarUITask.ParamKey_ComingSource);
            // This flag is one-shot: it is cleared on the intent as soon as it is applied, so
            // later resumes keep whatever salvage UI mode is current.
            if (customIntent.GetStructParam<bool>(ShipHangarUITask.ParamKey_ResetSalvageUIMode))
            {
                m_shipSalvageUIMode = HangarShipSalvageUIController.UIMode.ShipSalvageInfoState;
                customIntent.SetParam(ShipHangarUITask.ParamKey_ResetSalvageUIMode, false);
            }

            //从新手引导进入并触发二次新手引导
            StopRepeatUserGuide();
            // Any running repeat guide is stopped before the new flags are read.
            // IsInRepeatUserGuide and WantedShipType are reset below, but RepeatUserGuideType
            // stays on the intent.
            m_isInRepeatUserGuide = customIntent.GetStructParam<bool>(ShipHangarUITask.ParameKey_IsInRepeatUserGuide);
            m_repeatUserGuideType = customIntent.GetStructParam<ShipHangarRepeatableUserGuideType>(ShipHangarUITask.ParamKey_RepeatUserGuideType);
            m_wantedShipType = customIntent.GetStructParam<ShipType>(ShipHangarUITask.ParamKey_WantedShipType);

            // Masks are only ever enabled here, never disabled, so a mask that is already set
            // stays set even when the parameter is false.
            bool isCheckShipState = customIntent.GetStructParam<bool>(ShipHangarUITask.ParamKey_CheckShipState);
            if (isCheckShipState)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsCheckShipState);
            }

            var isWeaponEquipEquiped = customIntent.GetStructParam<bool>(ParamKey_IsWeaponEquipEquiped);
            if (isWeaponEquipEquiped)
            {
                EnablePipelineStateMask(ShipHangarUITask.PipeLineStateMaskType.IsWeaponEquipEquiped);
            }

            // Every one-shot parameter goes back to its neutral value (false, empty, -1,
            // ShipType_Invalid). A later resume with the same intent therefore triggers no
            // refresh, reselection, guide, ship-state check or equip handling.
            customIntent.SetParam(ShipHangarUITask.ParamKey_IsShipDataChanged, false);
            customIntent.SetParam(ShipHangarUITask.ParamKey_ShipListRefreshMode, string.Empty);
            customIntent.SetParam(ShipHangarUITask.ParamKey_SelectHangarShipIndex, -1);
            customIntent.SetParam(ParameKey_IsInRepeatUserGuide, false);
            customIntent.SetParam(ShipHangarUITask.ParamKey_WantedShipType, ShipType.ShipType_Invalid);
            customIntent.SetParam(ShipHangarUITask.ParamKey_CheckShipState, false);
            customIntent.SetParam(ParamKey_IsWeaponEquipEquiped, false);
        }

        /// <summary>
        /// Supplies the hangar-specific context type, whose fields such as m_selectHangarShipIndex
        /// are written above through CurrPipeLineCtx.
        /// </summary>
        protected override UITaskPipeLineCtx CreatePipeLineCtx()
        {
            return new ShipHangarUITaskPipeLineCtx();
        }

        /// <summary>
        /// Only the layer of the current mode is pushed. Sub-layers come from fixed slots of
        /// m_layerArray (1 weapon detail, 2 ammo reload, 3 ship salvage) and are cached in fields
        /// so InitLayerStateOnResume can push them again. Any other mode pushes nothing.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (m_currMode == ShipListOverviewMode)
            {
                if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(MainLayer);
                }
            }
            else if (m_currMode == WeaponEquipDetailInfoMode)
            {
                m_weaponEquipDetailInfoLayer = m_layerArray[1];
                if (m_weaponEquipDetailInfoLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(m_weaponEquipDetailInfoLayer);
                }
            }
            else if (m_currMode == AmmoReloadMode)
            {
                m_ammoReloadLayer = m_layerArray[2];
                if (m_ammoReloadLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(m_ammoReloadLayer);
                }
            }
            else if (m_currMode == ShipSalvageMode)
            {
                m_shipSalvageLayer = m_layerArray[3];
                if (m_shipSalvageLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(m_shipSalvageLayer);
                }
            }
        }

        #region UICtrl Callback
        /// <summary>
        /// This handler has no IsUIInputEnable check. The close animation and the low-slot hide run
        /// in parallel, and only after both finish does the callback clear the filter and pause
        /// this task and the background task. If the current intent is not returnable, the task
        /// stays paused and no other task is started.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            m_isShowLowSlotGroupPanel = false; //隐藏下插槽组件设置界面
            HideWeaponEquipInfoPanel();
            ShowOrHideFunctionLock(false);

            UIProcess prc = m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.Close, false, true, false);
            AddHideLowSlotProcessToMainProcess(prc, false, false, false, UIProcess.ProcessExecMode.Parallel);
            this.PlayUIProcess(prc, true, (p, r) =>
            {
                ClearWeaponEquipSetFilter();

                this.Pause();

                //让背景Task也Pause
                if (m_bgTask != null)
                {
                    m_bgTask.Pause();
                    // The handlers are removed here because OnResume adds them again after
                    // restarting a paused background task; keeping them would register them twice.
                    m_bgTask.EventOnLongPressd -= OnLongPressed;
                    m_bgTask.EventOnLongPressReleased -= OnLongPressReleased;
                }

                var retIntent = m_currIntent as UIIntentReturnable;
                if (retIntent != null)
                {
                    UIManager.Instance.ReturnUITask(retIntent.PrevTaskIntent);
                }
            });
        }

        /// <summary>
        /// This only acts in overview mode. The mask limits the pipeline run to switching the
        /// overview watch state, using the current intent.
        /// </summary>
        private void OnWatchButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (m_currMode == ShipListOverviewMode)
            {
                //从关闭状态变为显示状态
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyChangeShipOverViewWatchState);
                StartUpdatePipeLine(m_currIntent, true);
            }
        }

        /// <summary>
        /// Uses the same tip-only pass as the tip buttons below, but with NoTipWnd, so the pass
        /// shows no tip window.
        /// </summary>
        private void OnBackGroundButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (m_currMode == ShipListOverviewMode)
            {
                m_currTipWndType = TipWndType.NoTipWnd;
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                StartUpdatePipeLine(m_currIntent, true);
            }
        }

        /// <summary>
        /// This handler and the five that follow share one pattern: pick a TipWndType, enable
        /// IsOnlyShowTipWnd and rerun the pipeline. Clicks outside overview mode are ignored.
        /// </summary>
        private void OnShipFeaturesButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (m_currMode == ShipListOverviewMode)
            {
                m_currTipWndType = TipWndType.ShipFeatureTipWnd;
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                StartUpdatePipeLine(m_currIntent, true);
            }
        }

        private void OnShipSuperWeaponButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (m_currMode == ShipListOverviewMode)
            {
                m_currTipWndType = TipWndType.SuperWeaponTipWnd;
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                StartUpdatePipeLine(m_currIntent, true);
            }
        }

        private void OnShipNormalWeaponButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (m_currMode == ShipListOverviewMode)
            {
                m_currTipWndType = TipWndType.NormalWeaponTipWnd;
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                StartUpdatePipeLine(m_currIntent, true);
            }
        }

        private void OnShipRepairButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (m_currMode == ShipListOverviewMode)
            {
                m_currTipWndType = TipWndType.RepairTipWnd;
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                StartUpdatePipeLine(m_currIntent, true);
            }
        }

        private void OnShipBoosterButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (m_currMode == ShipListOverviewMode)
            {
                m_currTipWndType = TipWndType.BoosterTipWnd;
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                StartUpdatePipeLine(m_currIntent, true);
            }
        }

        private void OnShipTacticalEquipButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (m_currMode == ShipListOverviewMode)
            {
                m_currTipWndType = TipWndType.TacticalEquipTipWnd;
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                StartUpdatePipeLine(m_currIntent, true);
            }
        }

        /// <summary>
        /// Opens the rename panel only when a ship is cached at the current index. The pipeline
        /// runs with a null intent and only the panel mask set.
        /// </summary>
        private void OnShipRenameButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }
            var shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (shipInfo == null)
            {
                return;
            }

            EnablePipelineStateMask(PipeLineStateMaskType.IsShowShipRenamePanel);
            StartUpdatePipeLine(null, true);
        }

        /// <summary>
        /// There are three local checks before any request is sent: CheckShipName on the raw input
        /// text, which returns with no tip here; the controller's legality check, which shows error
        /// -209; and the hangar's CheckShipChangeName, which shows the code it returns. A ship that
        /// is not an LBStaticPlayerShipClient also makes this return without a message.
        /// </summary>
        private void OnShipRenameConfirmClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            //检查输入格式
            if (!CheckShipName(m_mainCtrl.ShipRenameInputField.text))
            {
                return;
            }
            if (!m_mainCtrl.CheckShipRenameLegal())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-209, true);
                return;
            }

            var shipInfoCache = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex] as LBStaticPlayerShipClient;
            if (shipInfoCache == null)
            {
                return;
            }

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var checkRet = projectXPlayerContext.GetLBShipHangars().CheckShipChangeName(shipInfoCache.GetHangarIndex(), m_mainCtrl.GetShipRenameStr());
            if (checkRet != (int)ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(checkRet, true);
                return;
            }

            var netTask = new HangarShipChangeNameReqNetTask(shipInfoCache.GetHangarIndex(), m_mainCtrl.GetShipRenameStr());
            // On a network error the callback returns without a tip or a refresh. A nonzero ack is
            // logged and shown. Success refreshes the single ship with data-changed set, so the
            // new name shows in the list.
            netTask.EventOnStop += task =>
            {
                HangarShipChangeNameReqNetTask callBackNetTask = task as HangarShipChangeNameReqNetTask;
                if (callBackNetTask.IsNetworkError)
                {
                    return;
                }

                if (callBackNetTask.AckResult != (int)ErrorCodes.OK)
                {
                    Debug.LogError("OnShipRenameConfirmClick: change shipName failed");
                    TipWindowUITask.ShowTipWindowWithErrorCode(callBackNetTask.AckResult, true);
                }
                else
                {
                    SetPipeLineStateToRefreshSingle(true);
                    StartUpdatePipeLine(null, true);
                }
            };
            netTask.Start(null);
        }

        private void OnShipRenameCancelClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            StartUpdatePipeLine(null, true);
        }

        /// <summary>
        /// The checks run in order: input enabled, CheckIsOperatorNeedReturnBase, ship present,
        /// ship not destroyed, then the hangar's CheckPackShipToItemStore. If they all pass, only
        /// the confirmation panel opens; the request itself is sent from
        /// OnShipPackConfirmButtonClick.
        /// </summary>
        public void OnShipPackButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (CheckIsOperatorNeedReturnBase() == false)
            {
                return;
            }

            var shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (shipInfo == null)
            {
                return;
            }

            if (CheckShipDestoryed(shipInfo))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(ConfigData.StringTableId.StringTableId_SelectedShipIsDetoryed);
                return;
            }

            //检查是否可以转移到仓库，不堪用为0
            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var ret = projectXPlayerContext.GetLBShipHangars().CheckPackShipToItemStore(shipInfo.GetHangarIndex());
            if (ret != (int)ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(ret, true);
                return;
            }

            EnablePipelineStateMask(PipeLineStateMaskType.IsShowShipPackPanel);
            StartUpdatePipeLine(null, true);
        }

        /// <summary>
        /// The request is sent for the ship at the current index without repeating the destroyed
        /// and pack-permission checks made when the panel was opened.
        /// </summary>
        public void OnShipPackConfirmButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            var shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (shipInfo == null)
            {
                return;
            }

            var netTask = new HangarShipPackNetTask(shipInfo.GetHangarIndex());
            netTask.EventOnStop += task =>
            {
                HangarShipPackNetTask callBackNetTask = task as HangarShipPackNetTask;
                if (callBackNetTask.IsNetworkError)
                {
                    return;
                }

                if (callBackNetTask.AckResult != (int)ErrorCodes.OK)
                {
                    Debug.LogError(string.Format("HangarShipPackNetTask error:  returnTask.m_ackResult != 0 errorCode = {0}", callBackNetTask.AckResult));
                    TipWindowUITask.ShowTipWindowWithErrorCode(callBackNetTask.AckResult, true);
                }
                else
                {
                    // A packed ship leaves the hangar list, so a full refresh is used. The next
                    // ship is read after StartUpdatePipeLine, so it is whatever the cache holds at
                    // m_currSelectShipListIndex once that call returns.
                    SetPipeLineStateToRefreshAll();
                    StartUpdatePipeLine(null);

                    //update用的是currSelectShip, 不选中shipinfo则不将其加入PlayerShipTaskUIIntentCustom中
                    var nextShipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
                    m_bgTask.SetCurrSelectHangarShip(nextShipInfo, true); //Play 将战舰从船库移出到换一个战舰后移到基本位置 + 补缺
                }
            };
            netTask.Start(null);
        }

        public void OnShipPackCancelButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            StartUpdatePipeLine(null, true);
        }

        /// <summary>
        /// This handler has no IsUIInputEnable check. Before switching, it clears the background
        /// ship selection and plays the hide-all animation together with the low-slot hide.
        /// </summary>
        public void OnShipHangarItemStoreButtonClick(UIControllerBase controllerBase)
        {
            var staticShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (staticShip == null)
            {
                return;
            }

            if (CheckShipDestoryed(staticShip))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(ConfigData.StringTableId.StringTableId_SelectedShipIsDetoryed);
                return;
            }

            HideWeaponEquipInfoPanel();
            m_mainCtrl.EnableBackGroundButton(false);
            m_bgTask.SetCurrSelectHangarShip(null, false);
            ShowOrHideFunctionLock(false);

            UIProcess prc = m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, false, false, false);
            AddHideLowSlotProcessToMainProcess(prc, false, false, false, UIProcess.ProcessExecMode.Parallel);

            this.PlayUIProcess(prc, true, (p, r) =>
            {
                this.Pause();

                //让当前Task返回时执行单船刷新操作
                ((UIIntentCustom)m_currIntent).SetParam(ParamKey_ShipListRefreshMode, ShipListRefreshMode_RefreshSingle);
                ((UIIntentCustom)m_currIntent).SetParam(ParamKey_IsShipDataChanged, true);

                var retIntent = new UIIntentReturnable(m_currIntent, "ShipHangarItemStoreUITask");
                retIntent.SetParam(ShipHangarItemStoreUITask.ParamKey_IsRefreshAll, true);
                retIntent.SetParam(ShipHangarItemStoreUITask.ParamKey_HangarShipIndex, staticShip.GetHangarIndex());
                // If the item store task fails to start, the failure is only logged, and this task
                // stays paused with its UI hidden.
                var task = UIManager.Instance.StartUITask(retIntent, true, false);
                if (task == null)
                {
                    Debug.LogError("OnShipHangarItemStoreButtonClick: start ShipHangarItemStoreUITask failed");
                }
            });
        }

        public void OnAmmoReloadButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            var staticShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (staticShip == null)
            {
                return;
            }

            if (CheckShipDestoryed(staticShip))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(ConfigData.StringTableId.StringTableId_SelectedShipIsDetoryed);
                return;
            }

            // When the current ship cannot auto-reload, the player sees a string-table message and
            // an error is logged, and the mode does not change.
            if (!CheckIsCurrShipCanAutoReloadAmmo(staticShip))
            {
                var stringTableIdStrKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(167).ValueStrKey;
                var stringTableContent = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(stringTableIdStrKey);
                TipWindowUITask.ShowTipWindow(stringTableContent);
                Debug.LogError("OnAmmoReloadButtonClick error:  CheckIsCurrShipCanAutoReloadAmmo failed");
                return;
            }

            // The mode switch is written onto the current intent, and AmmoReloadMode is the mode
            // for which InitLayerStateOnLoadAllResCompleted pushes m_layerArray[2]. The
            // single-ship refresh is flagged as changed data.
            m_currIntent.TargetMode = AmmoReloadMode;

            SetPipeLineStateToRefreshSingle(true);
            StartUpdatePipeLine(m_currIntent, false);
        }

        /// <summary>
        /// Only the input check is done here; the rest of the work is delegated to
        /// OnShipTemplateButtonClickImp.
        /// </summary>
        protected void OnShipTemplateButtonClick(UIControllerBase controllerBase)
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            OnShipTemplateButtonClickImp();
        }
        #endregion
    }
}
