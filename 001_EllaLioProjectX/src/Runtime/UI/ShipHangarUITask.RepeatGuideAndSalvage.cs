/*
 * Runs the ship hangar's repeatable guides and the destroyed-ship salvage page. A repeatable guide
 * is a small state machine. On step 0, StartRepeatUserGuide picks a target ship slot and scrolls
 * the ship list until that slot is on screen. It then asks a per-type helper for the rect to
 * highlight at m_currStep and hands that rect to RepeatableUserGuideUITask, whose click callback
 * advances m_currStep or ends the guide. The guide's state lives in shared fields (type, step,
 * chosen slot, slot indices, force-stop flag), which StopRepeatUserGuide resets together. The
 * salvage half binds the salvage controller's buttons by name, refreshes the view from the
 * selected entry of m_shipHangarShipInfoCacheList, and sends salvage, abandon or compensation
 * requests for that ship keyed by its hangar index.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipHangarUITask : UITaskBase
    {
        /// <summary>
        /// Drives one step of the repeatable guide. It returns at once unless m_isInRepeatUserGuide
        /// is set, and it ends itself if the scripted user guide is running. Step 0 first picks the
        /// slot to point at; every step then reaches the block that finds the rect to highlight.
        /// </summary>
        private void StartRepeatUserGuide()
        {
            if (!m_isInRepeatUserGuide)
            {
                return;
            }
            if (UserGuideUITask.IsInUserGuide())
            {
                StopRepeatUserGuide();
                return;
            }
            if (m_currStep == 0)
            {
                // With no cached ship entries there is no slot to guide to.
                if (m_shipHangarShipInfoCacheList.Count <= 0)
                {
                    StopRepeatUserGuide();
                    return;
                }
                switch (m_repeatUserGuideType)
                {
                    case ShipHangarRepeatableUserGuideType.LowSlotSet:
                    case ShipHangarRepeatableUserGuideType.MiddleSlotSet:
                    case ShipHangarRepeatableUserGuideType.AmmoSet:
                    case ShipHangarRepeatableUserGuideType.SpaceSignalScanSet:
                        {
                            // Takes the last usable ship, not the first, because the loop keeps
                            // overwriting m_wanttedEditSlot. The scan ends at the first null
                            // entry, and a ship is skipped when it is destroyed or fails the cost
                            // or driving-license check. Example: entries [ok, destroyed, ok, null,
                            // ok] give slot 2.
                            for (int i = 0; i < m_shipHangarShipInfoCacheList.Count; i++)
                            {
                                var ship = m_shipHangarShipInfoCacheList[i];
                                if (ship == null)
                                {
                                    break;
                                }
                                if (CheckShipDestoryed(ship) || !CheckShipCostRequest(ship) || !CheckShipDrivingLicenseRequest(ship))
                                {
                                    continue;
                                }
                                m_wanttedEditSlot = i;
                            }
                        }
                        break;
                    case ShipHangarRepeatableUserGuideType.AddShip:
                        {
                            // Add-ship guides point at the first empty (null) entry.
                            for (int i = 0; i < m_shipHangarShipInfoCacheList.Count; i++)
                            {
                                var ship = m_shipHangarShipInfoCacheList[i];
                                if(ship == null)
                                {
                                    m_wanttedEditSlot = i;
                                    break;
                                }
                            }
                        }
                        break;
                }
                // Relies on m_wanttedEditSlot starting at -1, as StopRepeatUserGuide leaves it; if
                // no slot qualified, the guide ends.
                if(m_wanttedEditSlot < 0)
                {
                    StopRepeatUserGuide();
                    return;
                }
                // If the wanted ship is already selected, the tap-the-ship step is skipped and the
                // step-1 logic below runs in this same call.
                if(m_currSelectShipListIndex == m_wanttedEditSlot)
                {
                    m_currStep++;
                }
                else
                {
                    int wantedSlotCount = 0;
                    // A null item means the wanted entry is not built in the list right now;
                    // wantedSlotCount comes back from the same call and decides where to refill.
                    m_wanttedShipItemCtrl = m_mainCtrl.m_hangarShipListUICtrl.GetShipItemByIndex(m_wanttedEditSlot, out wantedSlotCount);
                    if (m_wanttedShipItemCtrl == null)
                    {
                        // Refills so the target lands inside the refilled range without running
                        // past the list end. It starts at the wanted slot if wanted+count-1 still
                        // fits, else count slots earlier. Example: wanted 8, count 4 and 10
                        // entries give 11, which is not below 10, so the refill starts at 4. Three
                        // ticks later the whole method runs again from step 0.
                        int index = (m_wanttedEditSlot + wantedSlotCount - 1) < m_shipHangarShipInfoCacheList.Count ? m_wanttedEditSlot : (m_wanttedEditSlot - wantedSlotCount);
                        m_mainCtrl.m_hangarShipListUICtrl.ShipListScrollRect.RefillCells(index);
                        ExecAfterTicks(() =>
                        {
                            StartRepeatUserGuide();
                        }, 3);
                        return;
                    }
                    // The item exists, so it is scrolled into view before its rect is highlighted.
                    m_mainCtrl.m_hangarShipListUICtrl.SetShipItemScrollToViewBottom(m_wanttedShipItemCtrl);
                }
            }
            {
                RectTransform operateRect = null;
                Camera camera = null;
                bool isFinished = false;
                // Each helper fills operateRect for the current m_currStep. A null operateRect
                // ends the guide, so any step past a guide's last step stops it.
                switch (m_repeatUserGuideType)
                {
                    case ShipHangarRepeatableUserGuideType.MiddleSlotSet:
                        {
                            isFinished = StartMiddleSlotSetRepeatUserGuide(out operateRect, out camera);
                        }
                        break;
                    case ShipHangarRepeatableUserGuideType.LowSlotSet:
                        {
                            isFinished = StartLowSlotSetRepeatUserGuide(out operateRect, out camera);
                        }
                        break;
                    case ShipHangarRepeatableUserGuideType.AmmoSet:
                        {
                            isFinished = StartAmmoSetRepeatUserGuide(out operateRect, out camera);
                        }
                        break;
                    case ShipHangarRepeatableUserGuideType.AddShip:
                        {
                            isFinished =StartShipAddRepeatUserGuide(out operateRect, out camera);
                        }
                        break;
                    case ShipHangarRepeatableUserGuideType.SpaceSignalScanSet:
                        {
                            isFinished = StartShipSpaceSignalScanRepeatUserGuide(out operateRect, out camera);
                        }
                        break;
                    default:
                        break;
                }
                if (operateRect == null)
                {
                    StopRepeatUserGuide();
                    return;
                }
                // The callback only moves m_currStep forward; it does not call
                // StartRepeatUserGuide, so the next step runs when this method is called again. A
                // tap outside the target (isClick false), or a force-stop flag set by a helper,
                // ends the guide after this highlight.
                RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(
                    camera,
                    operateRect,
                    (isClick) =>
                    {
                        if (!isClick || m_forceStopRepeatUserGuide)
                        {
                            StopRepeatUserGuide();
                            return;
                        }
                        m_currStep++;
                    }
                    , true);
            }
        }
        /// <summary>
        /// Middle-slot guide. Step 0 highlights the wanted ship item. Step 1 highlights the
        /// selected ship's first middle slot group that is empty and not locked, and stores its
        /// index. A null group returns no rect, which stops the guide. If no group is free, slot 0
        /// is shown and m_forceStopRepeatUserGuide ends the guide after that tap.
        /// </summary>
        private bool StartMiddleSlotSetRepeatUserGuide(out RectTransform operateRect, out Camera camera)
        {
            operateRect = null;
            camera = GetLayerCamera();
            switch (m_currStep)
            {
                case 0:
                    {
                        operateRect = m_wanttedShipItemCtrl.transform as RectTransform;
                    }
                    break;
                case 1:
                    {
                        var weaponEquip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex].GetLBWeaponEquip();
                        for (int i = 0; i < weaponEquip.GetMiddleSlotGroupCount(); i++)
                        {
                            var slotGroup = weaponEquip.GetMiddleSlotGroup(i);
                            if (slotGroup == null)
                            {
                                return false;
                            }
                            if (slotGroup.IsGroupEmpty() && !slotGroup.IsGroupLocked())
                            {
                                m_middleSlotIndexInRepeatUserGuide = i;
                                operateRect = m_weaponEquipSlotPanelUICtrl.GetMiddlewSlotRectBySlotIndex(m_middleSlotIndexInRepeatUserGuide);
                                return true;
                            }
                        }
                        operateRect = m_weaponEquipSlotPanelUICtrl.GetMiddlewSlotRectBySlotIndex(0);
                        m_forceStopRepeatUserGuide = true;
                        return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// Low-slot guide, in three steps: the ship item, the low slot group panel as a whole, then
        /// the chosen slot inside m_lowSlotGroupAssemblyUICtrl. A null group in step 1 returns no
        /// rect and stops the guide.
        /// </summary>
        private bool StartLowSlotSetRepeatUserGuide(out RectTransform operateRect, out Camera camera)
        {
            operateRect = null;
            camera = GetLayerCamera();
            switch (m_currStep)
            {
                case 0:
                    {
                        operateRect = m_wanttedShipItemCtrl.transform as RectTransform;
                    }
                    break;
                case 1:
                    {
                        var weaponEquip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex].GetLBWeaponEquip();
                        for (int i = 0; i < weaponEquip.GetLowSlotGroupCount(); i++)
                        {
                            var slotGroup = weaponEquip.GetLowSlotGroup(i);
                            if (slotGroup == null)
                            {
                                return false;
                            }
                            if (slotGroup.IsGroupEmpty() && !slotGroup.IsGroupLocked())
                            {
                                m_lowSlotIndexInRepeatUserGuide = i;
                                operateRect = m_weaponEquipSlotPanelUICtrl.m_lowSlotGroups.transform as RectTransform;
                                return true;
                            }
                        }
                        // With no free low slot, index 0 is kept and the guide goes on to step 2,
                        // which decides there whether to stop.
                        m_lowSlotIndexInRepeatUserGuide = 0;
                        operateRect = m_weaponEquipSlotPanelUICtrl.m_lowSlotGroups.transform as RectTransform;
                        return true;
                    }
                case 2:
                    {
                        var lowSlotGroup = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex].GetLBWeaponEquip().GetLowSlotGroup(m_lowSlotIndexInRepeatUserGuide);
                        operateRect = m_lowSlotGroupAssemblyUICtrl.GetRectTranformBySlotIndex(m_lowSlotIndexInRepeatUserGuide);
                        // Ends the guide after this tap when the chosen slot is already filled or
                        // locked, as with the index-0 fallback when nothing was free.
                        m_forceStopRepeatUserGuide = !lowSlotGroup.IsGroupEmpty() || lowSlotGroup.IsGroupLocked();
                        return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// Ammo guide, in four steps: the ship item, the ammo reload button, the ammo icon of the
        /// chosen high slot, then the ammo change button. Step 4 or later yields no rect and ends
        /// the guide.
        /// </summary>
        private bool StartAmmoSetRepeatUserGuide(out RectTransform operateRect, out Camera camera)
        {
            operateRect = null;
            camera = GetLayerCamera();
            switch (m_currStep)
            {
                case 0:
                    {
                        operateRect = m_wanttedShipItemCtrl.transform as RectTransform;
                    }
                    break;
                case 1:
                    {
                        var ship = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
                        // A null selection ends the guide here. The null rect then makes the
                        // caller call StopRepeatUserGuide again, which only resets the fields once
                        // more.
                        if (ship == null)
                        {
                            StopRepeatUserGuide();
                        }
                        else
                        {
                            var weaponEquip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex].GetLBWeaponEquip();
                            for (int i = 0; i < weaponEquip.GetHighSlotGroupCount(); i++)
                            {
                                var slotGroup = weaponEquip.GetHighSlotGroup(i);
                                if (slotGroup == null)
                                {
                                    return false;
                                }
                                // Picks the first high slot that holds a weapon; a null group
                                // returns with no rect and stops the guide.
                                if (!slotGroup.IsGroupEmpty() && slotGroup.IsWeapon())
                                {
                                    m_ammoSlotIndexInRepeatUserGuide = i;
                                    operateRect = m_mainCtrl.AmmoReloadButton.transform as RectTransform;
                                    return true;
                                }
                            }
                            // With no armed high slot, the reload button is still shown once and
                            // the force-stop flag ends the guide after it.
                            m_ammoSlotIndexInRepeatUserGuide = 0;
                            m_forceStopRepeatUserGuide = true;
                            operateRect = m_mainCtrl.AmmoReloadButton.transform as RectTransform;
                            return true;
                        }
                    }
                    break;
                case 2:
                    {
                        operateRect = m_ammoReloadUICtrl.GetAmmoIconRectBySlotIndex(m_ammoSlotIndexInRepeatUserGuide);
                        return true;
                    }
                case 3:
                    {
                        operateRect = m_ammoReloadUICtrl.GetAmmoChangeButtonRect();
                        return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// Add-ship guide has only step 0, the empty slot's item. At step 1 the rect stays null and
        /// the guide stops.
        /// </summary>
        private bool StartShipAddRepeatUserGuide(out RectTransform operateRect, out Camera camera)
        {
            operateRect = null;
            camera = GetLayerCamera();
            switch (m_currStep)
            {
                case 0:
                    {
                        operateRect = m_wanttedShipItemCtrl.transform as RectTransform;
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// Signal-scan guide. Step 0 highlights the ship item. Step 1 launches the custom guide for
        /// scanning in the hangar and leaves operateRect null, so the caller stops this repeatable
        /// guide as the custom one starts.
        /// </summary>
        private bool StartShipSpaceSignalScanRepeatUserGuide(out RectTransform operateRect, out Camera camera)
        {
            operateRect = null;
            camera = GetLayerCamera();
            switch (m_currStep)
            {
                case 0:
                    {
                        operateRect = m_wanttedShipItemCtrl.transform as RectTransform;
                        return true;
                    }
                case 1:
                    {
                        CustomUserGuideUITask.StartCustomUserGuideUITask(SystemFuncDescType.SystemFuncDescType_SpaceSignalScanInShipHangar, null, null);
                        return true;
                    }
                default:
                    break;
            }
            return false;
        }
        /// <summary>
        /// Resets all repeatable-guide state to its idle values, including -1 for the slot indices
        /// that StartRepeatUserGuide tests with &lt; 0, so the next guide starts from step 0.
        /// </summary>
        private void StopRepeatUserGuide()
        {
            m_isInRepeatUserGuide = false;
            m_repeatUserGuideType = ShipHangarRepeatableUserGuideType.Invalid;
            m_wantedShipType = ShipType.ShipType_Invalid;
            m_currStep = 0;
            m_lowSlotIndexInRepeatUserGuide = -1;
            m_middleSlotIndexInRepeatUserGuide = -1;
            m_ammoSlotIndexInRepeatUserGuide = -1;
            m_wanttedEditSlot = -1;
            m_wanttedShipItemCtrl = null;
            m_forceStopRepeatUserGuide = false;
        }
        /// <summary>
        /// Refreshes the salvage page for the selected ship. When the selected list item changed,
        /// the overview list is updated first. Then the salvage controller's main-window UI process
        /// is played and its content filled for the current m_shipSalvageUIMode, with
        /// m_dynamicResCacheDict supplying loaded resources.
        /// </summary>
        private void UpdateViewShipSalvage()
        {
            if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateShipListItemSelected))
            {
                UpdateViewShipListOverviewModeImp();
            }
            ILBStaticPlayerShip shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            PlayUIProcess(m_shipSalvageUICtrl.GetMainWidowUIProcess(shipInfo, m_shipSalvageUIMode));
            m_shipSalvageUICtrl.UpdateShipSalavageUI(shipInfo, m_shipSalvageUIMode, m_dynamicResCacheDict);
        }
        /// <summary>
        /// Binds handlers to the salvage controller's buttons by object name, so a handler fires
        /// only if its name matches a button in that controller. Nothing is bound when the
        /// controller is null.
        /// </summary>
        private void RegisterShipSalvageUIEvent()
        {
            if (m_shipSalvageUICtrl != null)
            {
                m_shipSalvageUICtrl.SetButtonClickListener("m_closeButton", this.OnCloseButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_tipsButton", this.OnTipButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_tipBackgroundButton", this.OnTipBackGroundButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_salvageButton", this.OnSalavageButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_abandonButton", this.OnAbandonSalavageButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_addSalvageDailyCountButton", this.OnAddSalvageDailyCountButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_lossButton", this.OnCreateCompensationButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_killButton", this.OnKillRecordButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_removeButton", this.OnRemoveDestroyShipButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_useSalvageItemCancelButton", this.OnUseSalvageItemCancelButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_useSalvageItemConfirmButton", this.OnUseSalvageItemConfirmButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_buySalvageItemConfirmButton", this.OnBuySalvageItemConfirmButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_buySalvageItemCancelButton", this.OnBuySalvageItemCancelButtonClick);
                m_shipSalvageUICtrl.SetButtonClickListener("m_realMoneyAddButton", this.OnRealMoneyAddButtonClick);
            }
        }
        private void OnDisposeShipButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("ShipHangarUITask OnDisposeShipButtonClick");
            // The mode and salvage UI state are set before the pipeline starts, so that the first
            // refresh shows the salvage info page; its dynamic resources (the salvage item's icon)
            // are loaded as a tap on a destroyed ship in the list loads them.
            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
            CurrentIntent.TargetMode = ShipSalvageMode;
            m_shipSalvageUIMode = HangarShipSalvageUIController.UIMode.ShipSalvageInfoState;
            StartUpdatePipeLine(CurrentIntent, false, false, true, null);
        }
        /// <summary>
        /// Leaves the salvage page by switching the intent back to the ship list overview mode and
        /// rerunning the pipeline.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            CurrentIntent.TargetMode = ShipListOverviewMode;
            StartUpdatePipeLine(CurrentIntent);
        }
        /// <summary>
        /// Shows (true) or hides (false) the salvage tip window; both calls pass false as the
        /// second flag.
        /// </summary>
        private void OnTipButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_shipSalvageUICtrl.GetTipWindowUIProcess(true, false));
        }
        private void OnTipBackGroundButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_shipSalvageUICtrl.GetTipWindowUIProcess(false, false));
        }
        /// <summary>
        /// Salvages the selected destroyed ship. When CheckSalvageHangarShip passes, the request is
        /// sent only if a month card or a free count covers it; otherwise the purchase flow opens.
        /// When the check fails, ticketCount carries the error code: -215 also opens the purchase
        /// flow, and any other code is shown as an error tip.
        /// </summary>
        private void OnSalavageButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("ShipHangarUITask OnSalavageButtonClick");
            ILBStaticPlayerShip shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if(shipInfo == null)
            {
                Debug.LogError("OnSalavageButtonClick SalavageShipNotExist");
                return;
            }
            // Salvage requests identify the ship by its hangar index, not its list index; the
            // entry is cast to LBStaticPlayerShipClient to read it.
            int hangarIndex = ((LBStaticPlayerShipClient)shipInfo).GetHangarIndex();
            int ticketCount;
            bool hasSalvageMothcard;
            int paymentCount;
            int freeCount;
            if (PlayerCtx.GetLBShipSalvage().CheckSalvageHangarShip(hangarIndex, true, out ticketCount, out hasSalvageMothcard, out freeCount, out paymentCount))
            {
                bool isCostTicket = hasSalvageMothcard || freeCount > 0;
                if (!isCostTicket)
                {
                    BuyMothcardOrShipSalvageItem(true);
                    return;
                }
                // Success reports through OnShipSalvageSucceed with the same hangar index, and a
                // cost failure goes to OnHangarShipSalvageCostError. The final flag is false here,
                // while the item-confirm paths pass true.
                SendShipSalvageReq(true, hangarIndex, (res) =>
                {
                    if (res)
                    { 
                        OnShipSalvageSucceed(hangarIndex);
                    }
                }, () =>
                {
                    OnHangarShipSalvageCostError();
                }, false);
            }
            else if(ticketCount == -215)
            {
                BuyMothcardOrShipSalvageItem(true);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(ticketCount, true);
            }
        }
        /// <summary>
        /// Asks for confirmation first, and reads the ship from the current selection only when the
        /// box is confirmed. Abandoning sends the salvage request with false and no cost-error
        /// handler.
        /// </summary>
        private void OnAbandonSalavageButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("ShipHangarUITask OnAbandonSalavageButtonClick");
            MsgBoxUITask.ShowMsgBox(
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AbandonSalvageDetoryedShipConfirm),
                () =>
                {
                    ILBStaticPlayerShip shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
                    if(shipInfo == null)
                    {
                        Debug.LogError("OnSalavageButtonClick SalavageShipNotExist");
                        return;
                    }
                    int hangarIndex = ((LBStaticPlayerShipClient)shipInfo).GetHangarIndex();
                    SendShipSalvageReq(false, hangarIndex, (res) =>
                    {
                        if (res)
                        {
                            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_AlreadyAbandonSalvageDetoryedShip);
                            OnAbandonSalvageShipSucceed();
                        }
                    }, null, true);
                },
                null);
        }
        /// <summary>
        /// Raising the daily salvage count goes through the same month-card or item purchase flow
        /// as an uncovered salvage.
        /// </summary>
        private void OnAddSalvageDailyCountButtonClick(UIControllerBase ctrl)
        {
            BuyMothcardOrShipSalvageItem(true);
        }
        /// <summary>
        /// Opens the kill record of the lost ship, found by its instance id; without a record, a
        /// tip is shown and nothing else changes.
        /// </summary>
        private void OnKillRecordButtonClick(UIControllerBase ctrl)
        {
            ILBStaticPlayerShip shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (shipInfo == null)
            {
                Debug.LogError("OnSalavageButtonClick SalavageShipNotExist");
                return;
            }
            KillRecordInfo killRecord = PlayerCtx.GetLBKillRecord().GetKillRecordByLostShipInstanceId(shipInfo.GetInstanceId());
            if(killRecord == null)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_DestoryShipDonnotHaveKillRecord);
                return;
            }
            // Before pausing, the intent is set to return to the list overview with a full list
            // refresh, and the background task drops its selected hangar ship; the kill record
            // detail task receives this intent.
            CurrentIntent.TargetMode = ShipListOverviewMode;
            (CurrentIntent as UIIntentCustom).SetParam(ParamKey_ShipListRefreshMode, ShipListRefreshMode_RefreshAll);
            Pause();
            this.m_bgTask.SetCurrSelectHangarShip(null, false);
            CharacterKillRecordDetailInfoUITask.StartCharacterKillRecordDetailInfoUITask(CurrentIntent, killRecord, true);
        }
        /// <summary>
        /// Starts a guild compensation for the lost ship. The player must be in a guild and the
        /// ship must have a kill record. Only a record with status NotStart can start one, after a
        /// confirmation box; Ongoing and Closed show a can't-reissue tip, and any other status does
        /// nothing.
        /// </summary>
        private void OnCreateCompensationButtonClick(UIControllerBase ctrl)
        {
            ILBStaticPlayerShip shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (shipInfo == null)
            {
                Debug.LogError("OnSalavageButtonClick SalavageShipNotExist");
                return;
            }
            if(PlayerCtx.GetLBGuild().GetSelfGuild() == null)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_MustJoinGuildBeforeIssueCompensation);
                return;
            }
            KillRecordInfo killRecord = PlayerCtx.GetLBKillRecord().GetKillRecordByLostShipInstanceId(shipInfo.GetInstanceId());
            if (killRecord == null)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_DestoryShipDonnotHaveKillRecord);
                return;
            }
            switch (killRecord.m_compensationStatus)
            {
                case CompensationStatus.NotStart:
                    {
                        string msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_IssueCompensationMsg);
                        MsgBoxUITask.ShowMsgBox(
                            msg,
                            () =>
                            {
                                // The create request is keyed by the kill record's instance id. In
                                // the stop handler, a nonzero Ack.Result is shown as an error tip
                                // and zero as success.
                                GuildCompensationCreateNet net = new GuildCompensationCreateNet(killRecord.m_instanceId);
                                net.EventOnStop += (task) =>
                                {
                                    GuildCompensationCreateNet _net = task as GuildCompensationCreateNet;
                                    if (_net == null)
                                    {
                                        return;
                                    }
                                    if(_net.Ack.Result != 0)
                                    {
                                        TipWindowUITask.ShowTipWindowWithErrorCode(_net.Ack.Result, true);
                                        return;
                                    }
                                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildCompensationIssueSucess);
                                };
                                net.Start();
                            });
                    }
                    break;
                case CompensationStatus.Ongoing:
                case CompensationStatus.Closed:
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CantReissueCompensation);
                    break;
            }
        }
        /// <summary>
        /// Removes the destroyed ship from the hangar with the same non-salvage request as
        /// abandoning, but without a confirmation box and with its own success tip.
        /// </summary>
        private void OnRemoveDestroyShipButtonClick(UIControllerBase ctrl)
        {
            ILBStaticPlayerShip shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (shipInfo == null)
            {
                Debug.LogError("OnSalavageButtonClick SalavageShipNotExist");
                return;
            }
            int hangarIndex = ((LBStaticPlayerShipClient)shipInfo).GetHangarIndex();
            SendShipSalvageReq(false, hangarIndex, (res) =>
            {
                if (res)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_AlreadyShowKillRecordDetoryedShipInHangar);
                    OnAbandonSalvageShipSucceed();
                }
            }, null, true);
        }
        /// <summary>
        /// Confirms salvage with the salvage item. It sends the request directly, without
        /// CheckSalvageHangarShip, passing true as the final flag and using the same success and
        /// cost-error handlers as the salvage button.
        /// </summary>
        private void OnUseSalvageItemConfirmButtonClick(UIControllerBase ctrl)
        {
            ILBStaticPlayerShip shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (shipInfo == null)
            {
                Debug.LogError("OnSalavageButtonClick SalavageShipNotExist");
                return;
            }
            int hangarIndex = ((LBStaticPlayerShipClient)shipInfo).GetHangarIndex();
            SendShipSalvageReq(true, hangarIndex, (res) =>
            {
                if (res)
                {
                    OnShipSalvageSucceed(hangarIndex);
                }
            }, () =>
            {
                OnHangarShipSalvageCostError();
            }, true);
        }
        /// <summary>
        /// Cancelling returns the page to the salvage info state and reruns the pipeline to redraw
        /// it.
        /// </summary>
        private void OnUseSalvageItemCancelButtonClick(UIControllerBase ctrl)
        {
            m_shipSalvageUIMode = HangarShipSalvageUIController.UIMode.ShipSalvageInfoState;
            StartUpdatePipeLine();
        }
        /// <summary>
        /// Sends the same request as the use-item confirm; the two confirms differ only in which
        /// button fires them.
        /// </summary>
        private void OnBuySalvageItemConfirmButtonClick(UIControllerBase ctrl)
        {
            ILBStaticPlayerShip shipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (shipInfo == null)
            {
                Debug.LogError("OnSalavageButtonClick SalavageShipNotExist");
                return;
            }
            int hangarIndex = ((LBStaticPlayerShipClient)shipInfo).GetHangarIndex();
            SendShipSalvageReq(true, hangarIndex, (res) =>
            {
                if (res)
                {
                    OnShipSalvageSucceed(hangarIndex);
                }
            }, () =>
            {
                OnHangarShipSalvageCostError();
            }, true);
        }
        /// <summary>
        /// Like the use-item cancel, returns the page to the info state and redraws it.
        /// </summary>
        private void OnBuySalvageItemCancelButtonClick(UIControllerBase ctrl)
        {
            m_shipSalvageUIMode = HangarShipSalvageUIController.UIMode.ShipSalvageInfoState;
            StartUpdatePipeLine();
        }
        private void OnRealMoneyAddButtonClick(UIControllerBase ctrl)
        {
            GotoRecharge();
        }
    }
}
