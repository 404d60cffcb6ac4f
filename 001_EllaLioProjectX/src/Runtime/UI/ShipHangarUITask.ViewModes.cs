/*
 * Refreshes the ship hangar screen for each of its view modes: the ship list overview, weapon and
 * equipment details, ammo reload, a bare 3D view, and the floating tip windows. Each method reads
 * the selected ship from m_shipHangarShipInfoCacheList at m_currSelectShipListIndex and checks
 * pipeline state mask flags through IsPipelineStateMaskNeedUpdate to decide which parts to
 * rebuild. Hide and show steps from the controllers are collected into parallel or serial
 * composite processes and played through PlayUIProcess. Completion callbacks often restart the
 * repeating user guide. Shared state includes CurrPipeLineCtx, the slot selection fields,
 * m_isShowLowSlotGroupPanel and m_dynamicResCacheDict, which is passed to every controller that
 * draws ship data.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipHangarUITask : UITaskBase
    {
        /// <summary>
        /// Shows at most one tip window for the selected ship, chosen by m_currTipWndType, and
        /// closes the rest. The animated hide and show steps go into one parallel process, while
        /// HideWeaponEquipInfoPanel and EnableBackGroundButton take effect immediately rather than
        /// through that process.
        /// </summary>
        protected void UpdateTipWndState()
        {
            var shipInfo = this.m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            // A null entry is an empty hangar slot. Returning here builds no process at all, so
            // whatever tips are already on screen stay as they are.
            if (shipInfo == null)
            {
                return;
            }
            // Parallel mode lets the outgoing tip close while the incoming one opens, instead of
            // one after the other.
            var uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            switch (this.m_currTipWndType)
            {
                // Hides every tip and the low slot panel. Among the cases, only this one also
                // disables the background button; the other cases leave it unchanged.
                case TipWndType.NoTipWnd:
                    this.AddHideLowSlotProcessToMainProcess(uiProcess, false, false, false);
                    uiProcess.AddChild(this.m_mainCtrl.HideUniqueEquipWeaponTip());
                    uiProcess.AddChild(this.m_mainCtrl.HideShipFetureInfoTip());
                    this.HideWeaponEquipInfoPanel(false);
                    this.m_mainCtrl.EnableBackGroundButton(false);
                    break;
                // Each tip case first hides the other tip kinds and then shows its own. The
                // weapon-style cases below share one controller window and differ only in the
                // UniqueWeaponEquipTipState they pass.
                case TipWndType.ShipFeatureTipWnd:
                    this.HideWeaponEquipInfoPanel(false);
                    this.AddHideLowSlotProcessToMainProcess(uiProcess, false, false, false);
                    uiProcess.AddChild(this.m_mainCtrl.HideUniqueEquipWeaponTip());
                    // Passes the result of IsAbleToShipDrivingLicense so the feature tip can
                    // render according to whether the ship can be driven.
                    uiProcess.AddChild(this.m_mainCtrl.ShowOrHideShipFetureInfoTip(shipInfo, this.IsAbleToShipDrivingLicense(), this.m_dynamicResCacheDict));
                    break;
                case TipWndType.SuperWeaponTipWnd:
                    this.HideWeaponEquipInfoPanel(false);
                    this.AddHideLowSlotProcessToMainProcess(uiProcess, false, false, false);
                    uiProcess.AddChild(this.m_mainCtrl.HideShipFetureInfoTip());
                    uiProcess.AddChild(this.m_mainCtrl.ShowOrHideUniqueEquipWeaponTip(HangarShipUniqueWeaponEquipTipWndUIController.UniqueWeaponEquipTipState.SuperWeapon, shipInfo, this.m_dynamicResCacheDict));
                    break;
                case TipWndType.NormalWeaponTipWnd:
                    this.HideWeaponEquipInfoPanel(false);
                    uiProcess.AddChild(this.m_mainCtrl.HideShipFetureInfoTip());
                    this.AddHideLowSlotProcessToMainProcess(uiProcess, false, false, false);
                    uiProcess.AddChild(this.m_mainCtrl.ShowOrHideUniqueEquipWeaponTip(HangarShipUniqueWeaponEquipTipWndUIController.UniqueWeaponEquipTipState.NormalWeapon, shipInfo, this.m_dynamicResCacheDict));
                    break;
                case TipWndType.RepairTipWnd:
                    this.HideWeaponEquipInfoPanel(false);
                    uiProcess.AddChild(this.m_mainCtrl.HideShipFetureInfoTip());
                    this.AddHideLowSlotProcessToMainProcess(uiProcess, false, false, false);
                    uiProcess.AddChild(this.m_mainCtrl.ShowOrHideUniqueEquipWeaponTip(HangarShipUniqueWeaponEquipTipWndUIController.UniqueWeaponEquipTipState.Repairer, shipInfo, this.m_dynamicResCacheDict));
                    break;
                case TipWndType.TacticalEquipTipWnd:
                    this.HideWeaponEquipInfoPanel(false);
                    uiProcess.AddChild(this.m_mainCtrl.HideShipFetureInfoTip());
                    this.AddHideLowSlotProcessToMainProcess(uiProcess, false, false, false);
                    uiProcess.AddChild(this.m_mainCtrl.ShowOrHideUniqueEquipWeaponTip(HangarShipUniqueWeaponEquipTipWndUIController.UniqueWeaponEquipTipState.TacticalEquip, shipInfo, this.m_dynamicResCacheDict));
                    break;
                case TipWndType.BoosterTipWnd:
                    this.HideWeaponEquipInfoPanel(false);
                    uiProcess.AddChild(this.m_mainCtrl.HideShipFetureInfoTip());
                    this.AddHideLowSlotProcessToMainProcess(uiProcess, false, false, false);
                    uiProcess.AddChild(this.m_mainCtrl.ShowOrHideUniqueEquipWeaponTip(HangarShipUniqueWeaponEquipTipWndUIController.UniqueWeaponEquipTipState.Booster, shipInfo, this.m_dynamicResCacheDict));
                    break;
                // Unlike the other tip cases, this one does not add a low slot hide step, so an
                // open low slot panel stays open while slot info is shown.
                case TipWndType.WeaponEquipInfoTipWnd:
                    uiProcess.AddChild(this.m_mainCtrl.HideShipFetureInfoTip());
                    uiProcess.AddChild(this.m_mainCtrl.HideUniqueEquipWeaponTip());
                    // When the same slot is edited again, the panel is shown only if its task does
                    // not exist yet or is paused. Otherwise it is hidden, so a second tap on an
                    // open slot closes the panel.
                    if (this.IsPipelineStateMaskNeedUpdate(ShipHangarUITask.PipeLineStateMaskType.IsEditTheSameSlot))
                    {
                        if (this.m_weaponEquipSimpleInfoTask == null ||
                            this.m_weaponEquipSimpleInfoTask.State == Task.TaskState.Paused)
                        {
                            uiProcess.AddChild(this.CreateShowWeaponEquipInfoPanelProcess());
                        }
                        else
                        {
                            this.HideWeaponEquipInfoPanel(false);
                        }
                    }
                    else
                    {
                        uiProcess.AddChild(this.CreateShowWeaponEquipInfoPanelProcess());
                    }
                    break;
            }
            // Plays the process even for a tip type with no case, in which case it has no
            // children.
            this.PlayUIProcess(uiProcess);
        }

        /// <summary>
        /// Entry point for the overview mode. It first closes side windows and then resolves the
        /// overlay panels in priority order: rename, then ship pack, then the low slot assembly
        /// panel. Whichever path runs, the finishing work is done by
        /// UpdateViewShipListOverviewModeImp, except when the rename or pack panel is being opened.
        /// </summary>
        protected void UpdateViewShipListOverviewMode()
        {
            // The salvage mode is set to Close before the process is built, so the controller
            // receives the closing mode.
            if (this.m_shipSalvageUIMode != HangarShipSalvageUIController.UIMode.Close)
            {
                this.m_shipSalvageUIMode = HangarShipSalvageUIController.UIMode.Close;
                this.PlayUIProcess(this.m_shipSalvageUICtrl.GetMainWidowUIProcess(null, this.m_shipSalvageUIMode), true, null);
            }

            if (this.m_weaponEquipDetailInfoUICtrl != null)
            {
                // The detail panel is deactivated in the completion callback, which ignores
                // isFinish. The object is therefore switched off whenever the callback fires, not
                // only after a finished animation.
                this.PlayUIProcess(
                    this.m_weaponEquipDetailInfoUICtrl.ShowWeaponEquipDetailInfo(false, true), true,
                    (p, isFinish) =>
                    {
                        this.m_weaponEquipDetailInfoUICtrl.gameObject.SetActive(false);
                    });
            }

            CommonUIStateEffectProcess assemblyShip = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            // Opening the rename panel hides everything else and returns early. The ship list and
            // info panels are not refreshed while it is up.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowShipRenamePanel))
            {
                this.HideWeaponEquipInfoPanel(false);
                this.m_mainCtrl.EnableBackGroundButton(false);
                this.ShowOrHideFunctionLock(false);
                this.AddHideLowSlotProcessToMainProcess(assemblyShip, false, false, false);
                assemblyShip.AddChild(this.m_mainCtrl.ShowShipRenamePanel(true));
                assemblyShip.AddChild(this.m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, false, false, false));
                this.PlayUIProcess(assemblyShip);
                return;
            }
            else if (this.m_mainCtrl.IsRenamePanelShow())
            {
                // The rename panel is visible but no longer requested, so it is closed and the
                // overview is refreshed in the same pass.
                this.PlayUIProcess(this.m_mainCtrl.ShowShipRenamePanel(false));
                this.UpdateViewShipListOverviewModeImp();
                return;
            }
            // Same pattern for the ship pack panel. Because rename is checked first, a pass that
            // requests both opens only the rename panel.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowShipPackPanel))
            {
                this.HideWeaponEquipInfoPanel(false);
                this.m_mainCtrl.EnableBackGroundButton(false);
                this.ShowOrHideFunctionLock(false);
                this.AddHideLowSlotProcessToMainProcess(assemblyShip, false, false, false);
                assemblyShip.AddChild(this.m_mainCtrl.ShowShipPackPanel(true));
                assemblyShip.AddChild(this.m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, false, false, false));
                this.PlayUIProcess(assemblyShip);
                return;
            }
            else if (this.m_mainCtrl.IsShipPackPanelShow())
            {
                this.PlayUIProcess(this.m_mainCtrl.ShowShipPackPanel(false));
                this.UpdateViewShipListOverviewModeImp();
                return;
            }
            // The toggle flag sets the wanted state to the opposite of what is on screen. For
            // example, panel visible (true) gives m_isShowLowSlotGroupPanel = false, and the check
            // below then hides it.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ChangeLowSlotAssemblyPanelState))
            {
                this.m_isShowLowSlotGroupPanel = !this.m_lowSlotGroupAssemblyUICtrl.IsLowSlotAssemblyPanelShow;
            }
            // Acts only when the wanted state and the on-screen state differ. Otherwise the
            // overview refresh runs on its own.
            if (this.m_isShowLowSlotGroupPanel != this.m_lowSlotGroupAssemblyUICtrl.IsLowSlotAssemblyPanelShow)
            {
                if (!this.m_isShowLowSlotGroupPanel)
                {
                    this.AddHideLowSlotProcessToMainProcess(assemblyShip, false, false, false);
                    this.PlayUIProcess(assemblyShip);
                    this.UpdateViewShipListOverviewModeImp();
                }
                else
                {
                    // Shows the low slot panel and restarts the user guide once the show process
                    // calls back. The overview refresh right after does not wait for that
                    // callback.
                    this.PlayUIProcess(this.ShowLowSlotAssemblyPanel(false), true, (p, isFinish) =>
                     {
                         this.StartRepeatUserGuide();
                     });
                    this.UpdateViewShipListOverviewModeImp();
                }
            }
            else
            {
                this.UpdateViewShipListOverviewModeImp();
            }
        }

        /// <summary>
        /// Does the actual overview refresh: it updates the ship list, info panels and slot panels
        /// as the mask flags ask, runs state checks, and finally switches to the normal overview UI
        /// mode inside the same parallel process as the hide steps.
        /// </summary>
        protected void UpdateViewShipListOverviewModeImp()
        {
            // An index equal to or past the list count is logged and abandoned, before any list
            // access.
            if (m_currSelectShipListIndex >= this.m_shipHangarShipInfoCacheList.Count)
            {
                Debug.LogError("UpdateViewShipListOverviewMode: m_currSelectShipListIndex >= m_shipHangarShipInfoCacheList.Count should happen");
                return;
            }

            ILBStaticPlayerShip shipInfo = this.m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];

            // 处理空船不能选中的情况
            if (shipInfo == null)
            {
                if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshShipList))
                {
                    // The third argument is the level of the next hangar slot unlock, based on the
                    // current list count, only while staying with the mother ship; otherwise it is
                    // -1.
                    this.m_hangarShipListUICtrl.UpdateShipHangarInfoList(
                        this.m_shipHangarShipInfoCacheList, this.m_dynamicResCacheDict,
                        this.IsStayWithMotherShip() ? this.GetNextShipSlotUnLockLevel(this.m_shipHangarShipInfoCacheList.Count) : -1);
                }
                // With no ship selected, the screen switches to the no-ship layout, the system
                // description button is hidden and the background task's selected ship is cleared.
                this.ShowOrHideFunctionLock(false);
                this.PlayUIProcess(m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.ShipListOverViewNoShip, false, false, false));
                this.m_mainCtrl.ShowOrHideSystemDescriptionButton(false);
                this.m_bgTask.SetCurrSelectHangarShip(null);
                return;
            }

            // Collects hide steps and the final mode change so they animate together.
            CommonUIStateEffectProcess assemblyShip = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshShipList))
            {
                this.HideWeaponEquipInfoPanel(false);
                this.AddHideLowSlotProcessToMainProcess(assemblyShip, false, false, false);
                this.m_mainCtrl.EnableBackGroundButton(false);
                // A reset request passes the index computed from the current selection as the last
                // list argument. A plain refresh passes 0.
                if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsResetSelectHangarShipIndex))
                {
                    int needSelectIndex = this.GetSuitableShipListStartIndexFromCurrSelectIndex(m_currSelectShipListIndex);
                    this.m_hangarShipListUICtrl.UpdateShipHangarInfoList(this.m_shipHangarShipInfoCacheList, this.m_dynamicResCacheDict, 
                        this.IsStayWithMotherShip() ? this.GetNextShipSlotUnLockLevel(this.m_shipHangarShipInfoCacheList.Count) : -1, needSelectIndex);
                }
                else
                {
                    this.m_hangarShipListUICtrl.UpdateShipHangarInfoList(this.m_shipHangarShipInfoCacheList, this.m_dynamicResCacheDict,
                        this.IsStayWithMotherShip() ? this.GetNextShipSlotUnLockLevel(this.m_shipHangarShipInfoCacheList.Count) : -1, 0);
                }
            }
            else if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshSingleShip))
            {
                // A single-ship refresh is considered only when no full list refresh was
                // requested, and it redraws only the selected entry.
                if (m_currSelectShipListIndex < this.m_shipHangarShipInfoCacheList.Count)
                {
                    this.m_hangarShipListUICtrl.UpdateSingleShipHangar(this.m_shipHangarShipInfoCacheList, m_currSelectShipListIndex, shipInfo, this.m_dynamicResCacheDict);
                }
            }
            // The selection highlight is moved without rebuilding the list. The same three hides
            // as a full refresh clear any slot editing UI.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateShipListItemSelected))
            {
                this.HideWeaponEquipInfoPanel(false);
                this.AddHideLowSlotProcessToMainProcess(assemblyShip, false, false, false);
                this.m_mainCtrl.EnableBackGroundButton(false);
                this.m_hangarShipListUICtrl.UpdateSingleShipHangerSelected(m_currSelectShipListIndex);
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateShipInfoPanel))
            {
                this.m_shipInfoPanelUICtrl.UpdateShipInfo(shipInfo, this.m_dynamicResCacheDict);
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel))
            {
                this.m_shipDetailInfoPanelCtrl.UpdateShipDetailInfo(shipInfo);
            }
            // Refreshes the slot panel and the function buttons for the ship. The low slot group
            // is redrawn only while its panel is meant to be shown; otherwise the background
            // button is disabled.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel))
            {
                this.HideWeaponEquipInfoPanel(false);
                this.m_weaponEquipSlotPanelUICtrl.UpdateShipWeaponEquipSlotPanel(shipInfo, this.m_dynamicResCacheDict, true);
                this.m_mainCtrl.UpdateFuntionButton(shipInfo);
                if (this.m_isShowLowSlotGroupPanel)
                {
                    this.m_lowSlotGroupAssemblyUICtrl.UpdateLowSlotGroup(shipInfo, this.m_dynamicResCacheDict, true);
                }
                else
                {
                    this.m_mainCtrl.EnableBackGroundButton(false);
                }
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCheckShipState))
            {
                // These checks run after the panel updates above in the same pass.
                this.CheckShipState(shipInfo);
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCheckShipWeaponEquipSlotState))
            {
                // Uses the slot type and index kept from the last slot selection.
                this.CheckShipWeaponEquipSlotState(shipInfo, this.m_currSlotEditType, this.m_currSelectSlotIndex);
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsWeaponEquipEquiped))
            {
                // The equipped effect is posted with a delay of 1f instead of playing at once.
                this.PostDelayTimeExecuteAction(this.ShowWeaponEquipEquipedEffect, 1f);
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateAssemblyOptimizationState))
            {
                this.UpdatAssemblyOptimizationState();
            }
           
            this.m_mainCtrl.ShowOrHideSystemDescriptionButton(true);
            // The mode change goes into the same parallel process as any hide steps queued above.
            assemblyShip.AddChild(this.m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.ShipListOverViewNormal, false, false, false));
            this.PlayUIProcess(assemblyShip, true, (p, isFinish) => {
                
                // Only at step 0 is the user guide restarted, three ticks after the process calls
                // back. The function lock is shown on every callback.
                if (this.m_currStep == 0)
                {
                    this.ExecAfterTicks(() =>
                    {
                        this.StartRepeatUserGuide();
                    }, 3);
                }
                this.ShowOrHideFunctionLock(true);
            });
        }

        /// <summary>
        /// Shows the detail panel for the slot being edited. A serial process makes the earlier
        /// steps, such as closing the ammo window or switching to HideAll, come before the detail
        /// panel appears.
        /// </summary>
        protected void UpdateViewWeaponEquipDetailInfoMode()
        {
            CommonUIStateEffectProcess assemblyShip = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);

            // If the ammo reload window is open, the detail panel replaces it. The returns below
            // skip the regular assembly path.
            if (this.m_ammoReloadUICtrl != null && this.m_ammoReloadUICtrl.IsShow())
            {
                // 这边目前有一个优先级，显示成本框优先于显示详情，考虑到流程，不用存状态
                if (this.m_isShowBuyAmmoPanel)
                {
                    // The slot is looked up as an ammo slot at m_currRefillAmmoSlotIndex, not at
                    // the general selected slot index.
                    ILBStaticPlayerShip shipStaticInfo = this.m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
                    LBStaticWeaponEquipSlotGroup editSlotGroup = this.GetEditSlotGroup(SlotEditType.Ammo, this.m_currRefillAmmoSlotIndex);
                    if (editSlotGroup == null)
                    {
                        return;
                    }
                    AmmoInfo ammo;
                    long costBindMoney;
                    // Only the ammo out-value is used to fill the view-only detail panel. The bind
                    // money cost is discarded here.
                    shipStaticInfo.GetLBWeaponEquipSetupEnv().CheckReloadAmmoUseBindMoney(editSlotGroup, out ammo, out costBindMoney);
                    this.m_weaponEquipDetailInfoUICtrl.UpdateWeaponEquipInfoOnlyViewMode(editSlotGroup, ammo, this.m_dynamicResCacheDict);

                    // The ammo window step comes before the detail panel in the serial chain.
                    assemblyShip.AddChild(this.m_ammoReloadUICtrl.CreateAmmoRelodeWndWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel));
                    assemblyShip.AddChild(
                        this.m_weaponEquipDetailInfoUICtrl.ShowWeaponEquipDetailInfo(true, false, true));
                    this.PlayUIProcess(assemblyShip, true, (p, isFinish) => {
                        this.StartRepeatUserGuide();
                    });
                }
                else
                {
                    // Without the buy panel, the slot comes from the current edit type and index,
                    // and the detail panel opens in assembly mode.
                    LBStaticWeaponEquipSlotGroup editSlotGroup = this.GetEditSlotGroup(this.m_currSlotEditType, this.m_currSelectSlotIndex);
                    if (editSlotGroup == null)
                    {
                        return;
                    }
                    bool isEditAmmoSlot = this.m_currSlotEditType == SlotEditType.Ammo;

                    assemblyShip.AddChild(this.m_ammoReloadUICtrl.CreateAmmoRelodeWndWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel));
                    this.m_weaponEquipDetailInfoUICtrl.UpdateWeaponEquipInfoAssemblyMode(editSlotGroup, isEditAmmoSlot, this.m_dynamicResCacheDict);
                    assemblyShip.AddChild(
                        this.m_weaponEquipDetailInfoUICtrl.ShowWeaponEquipDetailInfo(true, false, true));
                    this.PlayUIProcess(assemblyShip, true, (p, isFinish) =>
                    {
                        this.StartRepeatUserGuide();
                    });
                }
                return;
            }

            // Regular path when no ammo window is open.
            LBStaticWeaponEquipSlotGroup curSlotGroup = this.GetEditSlotGroup(this.m_currSlotEditType, this.m_currSelectSlotIndex);
            if(curSlotGroup == null)
            {
                return;
            }
            bool isAmmoSlot = this.m_currSlotEditType == SlotEditType.Ammo;

            this.ShowOrHideFunctionLock(false);
            this.HideWeaponEquipInfoPanel(false);
            // The background button is enabled only if the low slot panel is visible at this
            // moment, which is before the hide step below has played.
            this.m_mainCtrl.EnableBackGroundButton(this.m_lowSlotGroupAssemblyUICtrl.IsLowSlotAssemblyPanelShow);
            var curModeProcess = this.m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, false, false, false);
            // The low slot hide is nested in the mode change step, so both finish before the
            // detail panel starts.
            this.AddHideLowSlotProcessToMainProcess(curModeProcess, false, false, false);
            assemblyShip.AddChild(curModeProcess);
            // Panel data is filled before the show process is built, so the panel opens with
            // current content.
            this.m_weaponEquipDetailInfoUICtrl.UpdateWeaponEquipInfoAssemblyMode(curSlotGroup, isAmmoSlot, this.m_dynamicResCacheDict);
            assemblyShip.AddChild(
                this.m_weaponEquipDetailInfoUICtrl.ShowWeaponEquipDetailInfo(true, false, true));
            this.PlayUIProcess(assemblyShip);
        }

        /// <summary>
        /// Drives the ammo reload mode. The first entry opens the reload window and fills it
        /// through a callback. Later passes either open the buy panel with a cost, or close it and
        /// apply new ammo counts directly.
        /// </summary>
        protected void UpdateViewAmmoReloadMode()
        {
            ILBStaticPlayerShip currShip = this.m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currShip == null)
            {
                return;
            }

            // After returning from trading, ammo counts are recalculated, with the ship's high
            // slot group count as the first argument.
            if (this.CurrPipeLineCtx.m_returnFromTrading)
            {
                this.UpdateAmmoRelaodeCount(currShip.GetLBWeaponEquip().GetHighSlotGroupCount(), -1, 0);
            }

            // Flags and context values are read into locals here so the delayed callback below
            // uses the values from this pass rather than reading CurrPipeLineCtx when it runs. The
            // two lists are the context's own list references.
            bool isUpdateAmmoReloadSingleSlot = this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateAmmoReloadSingleSlot);
            bool isUpdateAmmoReloadAllSlot = this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateAmmoReloadAllSlot);
            int m_ammoReloadSlotIndex = this.CurrPipeLineCtx.m_ammoReloadSlotIndex;
            int m_ammoReloadAddCount = this.CurrPipeLineCtx.m_ammoReloadAddCount;
            int m_ammoReloadTotalCount = this.CurrPipeLineCtx.m_ammoReloadTotalCount;
            List<int> m_autoReloadAmmoAddCountList = this.CurrPipeLineCtx.m_autoReloadAmmoAddCountList;
            List<int> m_ammoReloadTotalCountList = this.CurrPipeLineCtx.m_ammoReloadTotalCountList;
            bool m_isWeaponEquiped = this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsWeaponEquipEquiped);

            // The reload window is not yet visible, so other panels are closed and the window is
            // opened in a serial executor process.
            if (!this.m_ammoReloadUICtrl.IsShow())
            {
                this.HideWeaponEquipInfoPanel(false);
                this.m_mainCtrl.EnableBackGroundButton(false);
                this.ShowOrHideFunctionLock(false);
                if (this.m_weaponEquipDetailInfoUICtrl != null)
                {
                    this.PlayUIProcess(
                        this.m_weaponEquipDetailInfoUICtrl.ShowWeaponEquipDetailInfo(false, true),
                        true,
                        (p, isFinish) =>
                        {
                            m_weaponEquipDetailInfoUICtrl.gameObject.SetActive(false);
                        });
                }

                // The serial order makes the HideAll mode switch and the low slot hide finish
                // before the reload window process starts.
                CustomUIProcess assemblyShip = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);
                var curModeProcess = this.m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, false, false, true);
                this.AddHideLowSlotProcessToMainProcess(curModeProcess, false, false, false);
                assemblyShip.AddChild(
                    curModeProcess);
                assemblyShip.AddChild(
                    this.m_ammoReloadUICtrl.CreateAmmoRelodeCustomUIProcess(
                        true,
                        false,
                        true,
                        () =>
                        {
                            // Runs from inside the reload window process. A single-slot update
                            // takes precedence over an all-slot update when both flags are set.
                            if (isUpdateAmmoReloadSingleSlot)
                            {
                                this.m_ammoReloadUICtrl.UpdateSingleleAmmoReload(currShip, m_ammoReloadSlotIndex, m_ammoReloadAddCount, m_ammoReloadTotalCount,
                                    this.m_dynamicResCacheDict);
                            }
                            else if (isUpdateAmmoReloadAllSlot)
                            {
                                this.m_ammoReloadUICtrl.UpdateAmmoReload(currShip, m_autoReloadAmmoAddCountList, m_ammoReloadTotalCountList,
                                    this.m_dynamicResCacheDict);
                            }
                            if (m_isWeaponEquiped)
                            {
                                this.PostDelayTimeExecuteAction(this.ShowWeaponEquipEquipedEffect, 1f);
                            }
                        }, null, UIProcess.ProcessExecMode.Parallel));
                this.PlayUIProcess(assemblyShip, true, (p, isFinish) => {
                    
                    this.StartRepeatUserGuide();
                });
            }
            else if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowAmmoBuyPanel))
            {
                // The buy panel opens on top of the already visible reload window.
                var tweenProcess = this.m_autoReloadAmmoBuyPanelUICtrl.CreateBuyWindowProcess(true, false, false, UIProcess.ProcessExecMode.Parallel);
                this.PlayUIProcess(tweenProcess);

                // The list holds one entry per high slot group, with ammo only at the reload slot
                // index. For example, 3 groups with slot index 1 give [null, ammo, null], so the
                // buy panel handles one slot the same way it handles a full refill.
                if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsAutoRefillSingleAmmo))
                {
                    // AmmoInfo目前最多只有1种子弹，用列表表示一键填充的时候修改底层数据比较方便
                    List<AmmoInfo> ammoInfoList = new List<AmmoInfo>();
                    LBStaticWeaponEquipSlotGroup editSlotGroup = currShip.GetLBWeaponEquip().GetHighSlotGroup(this.CurrPipeLineCtx.m_ammoReloadSlotIndex);
                    AmmoInfo ammo;
                    long costBindMoney;
                    currShip.GetLBWeaponEquipSetupEnv().CheckReloadAmmoUseBindMoney(editSlotGroup, out ammo, out costBindMoney);
                    for (int i = 0; i < currShip.GetLBWeaponEquip().GetHighSlotGroupCount(); i++)
                    {
                        if (i == this.CurrPipeLineCtx.m_ammoReloadSlotIndex)
                        {
                            ammoInfoList.Add(ammo);
                        }
                        else
                        {
                            ammoInfoList.Add(null);
                        }
                    }
                    this.m_autoReloadAmmoBuyPanelUICtrl.UpdateAmmoBuyPanel(
                        currShip, ammoInfoList, costBindMoney, this.m_dynamicResCacheDict);
                }
                else
                {
                    List<AmmoInfo> ammoInfoList;
                    // For a full refill, one call returns the total bind money cost and fills the
                    // per-slot ammo list.
                    long needBingMoney = currShip.GetLBWeaponEquipSetupEnv().CalcAutoReloadAmmoUseBindMoney(out ammoInfoList);
                    this.m_autoReloadAmmoBuyPanelUICtrl.UpdateAmmoBuyPanel(
                        currShip, ammoInfoList, needBingMoney, this.m_dynamicResCacheDict);
                }
            }
            else
            {
                // Any other pass closes the buy panel and writes the new counts straight into the
                // already open reload window.
                var tweenProcess = this.m_autoReloadAmmoBuyPanelUICtrl.CreateBuyWindowProcess(false, false, false, UIProcess.ProcessExecMode.Parallel);
                this.PlayUIProcess(tweenProcess);

                if (isUpdateAmmoReloadSingleSlot)
                {
                    this.m_ammoReloadUICtrl.UpdateSingleleAmmoReload(currShip, this.CurrPipeLineCtx.m_ammoReloadSlotIndex, this.CurrPipeLineCtx.m_ammoReloadAddCount, this.CurrPipeLineCtx.m_ammoReloadTotalCount,
                        this.m_dynamicResCacheDict);
                    // Only the single-slot path also reports the new total for that slot through
                    // OnAmmoCountChange.
                    this.OnAmmoCountChange(this.CurrPipeLineCtx.m_ammoReloadTotalCount, this.CurrPipeLineCtx.m_ammoReloadSlotIndex);
                }
                else if (isUpdateAmmoReloadAllSlot)
                {
                    this.m_ammoReloadUICtrl.UpdateAmmoReload(currShip, this.CurrPipeLineCtx.m_autoReloadAmmoAddCountList, this.CurrPipeLineCtx.m_ammoReloadTotalCountList,
                        this.m_dynamicResCacheDict);
                }
            }
        }

        /// <summary>
        /// Hides every 2D panel and the low slot panel, leaving only the 3D scene visible.
        /// </summary>
        protected void UpdateViewOnlyThreeDView()
        {
            this.HideWeaponEquipInfoPanel(false);
            this.m_mainCtrl.EnableBackGroundButton(false);
            this.ShowOrHideFunctionLock(false);
            var curModeProcess = this.m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, false, false, false);
            this.AddHideLowSlotProcessToMainProcess(curModeProcess, false, false, false);
            this.PlayUIProcess(curModeProcess);
        }

        /// <summary>
        /// Runs after the view update to play pending function unlock effects and fire user guide
        /// trigger points for the current state.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            // 功能解锁动画，有播放的必要性的时候添加这个解锁
            FunctionOpenStateUtil.PlayFunctionOpenEffect(this, this.m_functionOpenStateDisplayInfos);

            // The enter-hangar guide trigger fires only on the first pipeline run or a task
            // resume, and never while the error info is open.
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
            {
                if (!this.m_mainCtrl.m_isErrorInfoOpen)
                {
                    UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterShipHangarUI);
                }
            }
            // The ammo setup trigger fires on every pass made in AmmoReloadMode, independent of
            // the init and resume flags.
            if (this.m_currMode == ShipHangarUITask.AmmoReloadMode)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterShipAmmoSetUI);
            }
        }
    }
}
