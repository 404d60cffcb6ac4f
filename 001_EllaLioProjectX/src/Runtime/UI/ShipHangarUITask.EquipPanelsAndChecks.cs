/*
 * Drives the equipment-editing side of the ship hangar screen. It shows and hides the small
 * weapon/equipment info popup and the low-slot assembly panel, hands off to the full equipment
 * setup task, builds the sorted ship list, and checks whether a ship or slot is usable before
 * showing an error panel. Most methods read shared state: the cached ship list indexed by
 * m_currSelectShipListIndex, plus the current slot edit type and slot index. Showing the info
 * popup also draws a CPU/power preview in the detail graph, and hiding it clears that preview.
 * Filters chosen in the setup task are sent in its intent and written back per slot type on
 * return, so the next open restores them.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipHangarUITask
    {
        /// <summary>
        /// Looks up the unlock config for the slot after the current count and returns its required
        /// level. For example, with 3 slots it reads entry 4.
        /// </summary>
        protected int GetNextShipSlotUnLockLevel(int currShipSlotCount)
        {
            var unlockInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataHangerUnlockInfo(currShipSlotCount + 1);
            if (unlockInfo == null)
            {
                // -1 tells callers that no unlock entry exists for the next slot count.
                return -1;
            }

            return unlockInfo.DependLevel;
        }

        /// <summary>
        /// The CPU/power preview is cleared even when no popup was open.
        /// </summary>
        protected void HideWeaponEquipInfoPanel(bool isImmediateHide = false)
        {
            if (m_weaponEquipSimpleInfoTask != null)
            {
                m_weaponEquipSimpleInfoTask.CloseSimpleInfoWindow(null, isImmediateHide);
                // Clearing the reference makes the null checks elsewhere mean "popup closed", and
                // lets the next show create a fresh task.
                m_weaponEquipSimpleInfoTask = null;
            }

            HideCurrWeaponCPUAndPowerEffect();
        }

        /// <summary>
        /// Wraps ShowWeaponEquipInfoPanel as a parallel executor process so it can be chained with
        /// other UI processes. The executor's Action&lt;bool&gt; is forwarded to StartUITask as its
        /// end callback.
        /// </summary>
        protected ZendaNex.Runtime.UI.UIProcess CreateShowWeaponEquipInfoPanelProcess()
        {
            var process = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel,
                new CustomUIProcess.UIProcessExecutor(ShowWeaponEquipInfoPanel));
            return process;
        }

        protected void ShowWeaponEquipInfoPanel(Action<bool> onEnd)
        {
            m_mainCtrl.EnableBackGroundButton(true);

            // For any slot type except LowSlot, the low-slot assembly panel is closed first. The
            // helper adds nothing if that panel is not showing, so the process may play empty.
            if (m_currSlotEditType != SlotEditType.LowSlot)
            {
                var commonStateProcess = UIProcessFactory.
                    CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);

                AddHideLowSlotProcessToMainProcess(
                    commonStateProcess, false, false, false, UIProcess.ProcessExecMode.Parallel);

                PlayUIProcess(commonStateProcess, true);
            }

            // The group comes from the current edit type and index. Ammo resolves to the high slot
            // group, the same as HighSlot.
            var slotGroup = GetEditSlotGroup(m_currSlotEditType, m_currSelectSlotIndex);
            var intent = new UIIntentCustom(
                "CommonWeaponEquipSimpleInfoUITask", "CommonWeaponEquipSimpleInfoUIMode_Normal");
            intent.SetParam("UIIntentParam_IsFlagShip", false);
            intent.SetParam("UIIntentParam_WeaponEquipGroupInfo", slotGroup);
            // The ship config comes from the cached ship at the selected list index.
            intent.SetParam("UIIntentParam_ShipConfInfo",
                m_shipHangarShipInfoCacheList[m_currSelectShipListIndex].GetShipConfInfo());
            intent.SetParam("UIIntentParam_WithButtonGroup", true);
            // The popup is placed at a world position supplied by the main controller's dummy
            // location.
            intent.SetParam("UIIntentParam_WindowWorldPos",
                m_mainCtrl.GetWeaponEquipInfoPanelDummyLocation());
            var isRecommendItem = GetRecommendFlag(slotGroup.GetItemType(), slotGroup.GetItemConfId());
            intent.SetParam("UIIntentParam_WithRecommendItem", isRecommendItem);

            // onEnd goes straight to the UI manager, so a process built by
            // CreateShowWeaponEquipInfoPanelProcess completes when the manager invokes it.
            m_weaponEquipSimpleInfoTask = UIManager.Instance.
                StartUITask(intent, false, false, null, onEnd) as CommonWeaponEquipSimpleInfoUITask;
            // Button handlers are attached only when the started task really is a
            // CommonWeaponEquipSimpleInfoUITask.
            if (m_weaponEquipSimpleInfoTask != null)
            {
                m_weaponEquipSimpleInfoTask.EventOnDetailButtonClick += OnWeaponEquipSimpleInfoPanelDetailButtonClick;
                m_weaponEquipSimpleInfoTask.EventOnReplaceButtonClick +=
                    OnWeaponEquipSimpleInfoPanelReplaceButtonClick;
                m_weaponEquipSimpleInfoTask.EventOnUnloadButtonClick += OnWeaponEquipSimpleInfoPanelRemoveButtonClick;
            }

            // Previews the selected group's CPU and power cost on the ship graph while the popup
            // is open.
            ShowCurrWeaponCPUAndPowerEffect();
        }

        protected void ShowCurrWeaponCPUAndPowerEffect()
        {
            var staticShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (staticShip == null)
            {
                return;
            }

            LBStaticWeaponEquipSlotGroup slotGroup = null;
            // There is no default case, so any other edit type leaves slotGroup null and hits the
            // early return below.
            switch (m_currSlotEditType)
            {
                case SlotEditType.LowSlot:
                    slotGroup = staticShip.GetLBWeaponEquip().GetLowSlotGroup(m_currSelectSlotIndex);
                    break;
                case SlotEditType.MiddleSlot:
                    slotGroup = staticShip.GetLBWeaponEquip().GetMiddleSlotGroup(m_currSelectSlotIndex);
                    break;
                case SlotEditType.HighSlot:
                case SlotEditType.Ammo:
                    slotGroup = staticShip.GetLBWeaponEquip().GetHighSlotGroup(m_currSelectSlotIndex);
                    break;
            }

            if (slotGroup == null)
            {
                return;
            }

            // This is a direct cast, so an InSpaceGroup of any other type throws
            // InvalidCastException rather than yielding null.
            var cpu = ((LBFakeInspaceWeaponEquipGroup)slotGroup.InSpaceGroup).CalcTotalCPUCost();
            var power = ((LBFakeInspaceWeaponEquipGroup)slotGroup.InSpaceGroup).CalcTotalPowerCost();

            // The graph receives the ship plus this one group's totals, to show their effect.
            m_shipDetailInfoPanelCtrl.UpdateGraphPanelInfoWithCPUAndPowerEffect(staticShip, cpu, power);
        }

        /// <summary>
        /// Redraws the graph for the selected ship without the group's cost. This undoes
        /// ShowCurrWeaponCPUAndPowerEffect.
        /// </summary>
        protected void HideCurrWeaponCPUAndPowerEffect()
        {
            var staticShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (staticShip == null)
            {
                return;
            }

            m_shipDetailInfoPanelCtrl.UpdateGraphPanelInfoWithoutCPUAndPowerEffect(staticShip);
        }

        /// <summary>
        /// Appends a close process for the low-slot assembly panel to mainProcess, but only when
        /// that panel is showing. isCustomProcess picks the custom popup process over the window
        /// process. The first argument false asks the controller to hide rather than show.
        /// </summary>
        protected void AddHideLowSlotProcessToMainProcess(
            UIProcess mainProcess,
            bool immediateComplete,
            bool allowToRefreshSameState,
            bool isCustomProcess = false,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            if (!m_lowSlotGroupAssemblyUICtrl.IsLowSlotAssemblyPanelShow)
            {
                return;
            }

            // The flag is cleared when the hide is queued, before mainProcess actually plays.
            m_isShowLowSlotGroupPanel = false;

            mainProcess.AddChild(isCustomProcess
                ? m_lowSlotGroupAssemblyUICtrl.CreatePopupWndCustomProcess(
                    false, immediateComplete, false, null, null, mode)
                : m_lowSlotGroupAssemblyUICtrl.CreatePopupWndWindowProcess(false, immediateComplete, false, mode));
        }

        /// <summary>
        /// Always returns a process, so callers can play it unconditionally. The process is empty
        /// when the panel is already shown. Otherwise it closes the info popup first and adds an
        /// open process, with the first argument true.
        /// </summary>
        protected UIProcess ShowLowSlotAssemblyPanel(
            bool immediateComplete, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var parallelProcess = UIProcessFactory.
                CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);

            if (m_lowSlotGroupAssemblyUICtrl.IsLowSlotAssemblyPanelShow)
            {
                return parallelProcess;
            }

            // The info popup and the low-slot panel are not kept open together.
            HideWeaponEquipInfoPanel();

            m_mainCtrl.EnableBackGroundButton(true);

            parallelProcess.AddChild(m_lowSlotGroupAssemblyUICtrl.
                CreatePopupWndWindowProcess(true, immediateComplete, false, mode));
            return parallelProcess;
        }

        /// <summary>
        /// A driving license can be obtained only when the hangar was opened from a space station.
        /// The error checks below use this to choose between CancelAndGo and Confirm-only buttons.
        /// </summary>
        protected bool IsAbleToShipDrivingLicense()
        {
            return m_comingSoruceType == ComingSourceType.SpaceStation;
        }

        /// <summary>
        /// Decides both which ships the list contains and whether mother-ship storage counts toward
        /// ammo totals.
        /// </summary>
        protected bool IsStayWithMotherShip()
        {
            var projectXPlayerContext = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            return projectXPlayerContext.GetLBCharacter().IsStayWithMotherShip();
        }

        /// <summary>
        /// Records that the background task's resources are ready. OnLoadAllResCompleted runs only
        /// if IsLoadAllResCompleted now reports everything loaded.
        /// </summary>
        protected void OnShipHangarBGUITaskAllResourceLoadComplete()
        {
            m_isShipHangarBGUITaskResourceLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// With the mother ship, every hangar entry is listed. Otherwise only ships in
        /// InStationWithPlayer state qualify, and the loop stops at the first one, so the list
        /// holds at most one ship.
        /// </summary>
        List<ILBStaticPlayerShip> GetShipHangarShipInfoSortedList()
        {
            var projectXPlayerContext = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            var ShipHangarClient = projectXPlayerContext.GetLBShipHangars() as LogicBlockShipHangarsClient;
            var shipList = new List<ILBStaticPlayerShip>();
            if (IsStayWithMotherShip())
            {
                var tmpList = ShipHangarClient.GetShipHangarList();
                shipList.AddRange(tmpList);
            }
            else
            {
                var fullList = ShipHangarClient.GetShipHangarList();
                foreach (var ship in fullList)
                {
                    if (ship != null)
                    {
                        var shipState = ship.GetLBStaticBasicCtx().GetShipState();
                        if (shipState == ShipState.InStationWithPlayer)
                        {
                            shipList.Add(ship);
                            // The break stops after the first match, so later matching ships are
                            // never added.
                            break;
                        }
                    }
                }
            }

            // The comparer gives a total order ending in hangar index, so ships with equal unpack
            // times still land in a fixed order.
            shipList.Sort(ShipHangarShipInfoComparer);
            return shipList;
        }

        /// <summary>
        /// Orders nulls last, then destroyed ships (any destroy state other than None) before
        /// intact ones, then ascending unpack time, then ascending hangar index. For example, two
        /// intact ships with equal unpack times and hangar indices 5 and 2 give 5 - 2 = 3, so the
        /// index-2 ship sorts first.
        /// </summary>
        int ShipHangarShipInfoComparer(ILBStaticPlayerShip shipA, ILBStaticPlayerShip shipB)
        {
            if (shipA == null)
            {
                return shipB == null ? 0 : 1;
            }

            if (shipB == null)
            {
                return -1;
            }

            var shipADestroyState = shipA.GetLBStaticBasicCtx().GetShipDestroyState();
            var shipBDestroyState = shipB.GetLBStaticBasicCtx().GetShipDestroyState();
            // A negative result puts shipA first, so ships with a destroy state sort ahead of
            // intact ones.
            if (shipADestroyState != ShipDestroyState.None && shipBDestroyState == ShipDestroyState.None)
            {
                return -1;
            }

            if (shipADestroyState == ShipDestroyState.None && shipBDestroyState != ShipDestroyState.None)
            {
                return 1;
            }

            // Unpack time and hangar index are read through the client ship type.
            var shipAUnpackTime = (shipA as LBStaticPlayerShipClient).GetUnpackTime();
            var shipBUnpackTime = (shipB as LBStaticPlayerShipClient).GetUnpackTime();
            if (shipAUnpackTime > shipBUnpackTime)
            {
                return 1;
            }

            if (shipAUnpackTime < shipBUnpackTime)
            {
                return -1;
            }

            var shipAHangarIndex = (shipA as LBStaticPlayerShipClient).GetHangarIndex();
            var shipBHangarIndex = (shipB as LBStaticPlayerShipClient).GetHangarIndex();
            return shipAHangarIndex - shipBHangarIndex;
        }

        /// <summary>
        /// Resolves a slot group on the selected ship for a given edit type and index. Ammo shares
        /// the high slot groups, and an unknown type or a null ship gives null.
        /// </summary>
        protected LBStaticWeaponEquipSlotGroup GetEditSlotGroup(SlotEditType editType, int index)
        {
            var currShipInfo = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currShipInfo == null)
            {
                return null;
            }

            switch (editType)
            {
                case SlotEditType.HighSlot:
                case SlotEditType.Ammo:
                    return currShipInfo.GetLBWeaponEquip().GetHighSlotGroup(index);
                case SlotEditType.MiddleSlot:
                    return currShipInfo.GetLBWeaponEquip().GetMiddleSlotGroup(index);
                case SlotEditType.LowSlot:
                    return currShipInfo.GetLBWeaponEquip().GetLowSlotGroup(index);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Hides whatever overlay is open, then starts the setup task inside the completion
        /// callback, so it opens only after the hide transition finishes. If the detail info panel
        /// is showing, only that panel is dismissed. Otherwise the info popup, the background
        /// button, the function lock and the low-slot panel are all cleared while the main
        /// controller switches to HideAll.
        /// </summary>
        protected void StartWeaponEquipSetUITask(LBStaticWeaponEquipSlotGroup slotGroup, Action<bool> onEnd = null)
        {
            if (m_weaponEquipDetailInfoUICtrl != null && m_weaponEquipDetailInfoUICtrl.IsShow())
            {
                PlayUIProcess(
                    m_weaponEquipDetailInfoUICtrl.ShowWeaponEquipDetailInfo(false, false, true),
                    true, (p, r) =>
                    {
                        StartWeaponEquipSetUITaskImp(slotGroup, onEnd);
                    });
            }
            else
            {
                HideWeaponEquipInfoPanel();

                m_mainCtrl.EnableBackGroundButton(false);
                ShowOrHideFunctionLock(false);

                // The HideAll mode change and the low-slot hide share one process, so both finish
                // before the callback fires.
                var process = m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, false, false);
                AddHideLowSlotProcessToMainProcess(process, false, false, false, UIProcess.ProcessExecMode.Parallel);
                PlayUIProcess(process, true, (p, r) =>
                {
                    StartWeaponEquipSetUITaskImp(slotGroup, onEnd);
                });
            }
        }

        /// <summary>
        /// Pauses this task and opens WeaponEquipSetUITask with a returnable intent, so going back
        /// lands on the current intent. The intent carries the selected ship, the slot group, a
        /// background manager, the last mode, the guide flag, and the filter and dropdown saved for
        /// the current slot type.
        /// </summary>
        protected void StartWeaponEquipSetUITaskImp(LBStaticWeaponEquipSlotGroup slotGroup, Action<bool> onEnd)
        {
            Pause();
            var ptIntent = new UIIntentReturnable(m_currIntent, "WeaponEquipSetUITask", null);
            ptIntent.PrevTaskIntent = m_currIntent;
            ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_StaticShip, m_shipHangarShipInfoCacheList[m_currSelectShipListIndex]);
            ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_WeaponEquipSlotGroup, slotGroup);
            ptIntent.SetParam("BackgroundManager", CreateShipHangarBgBackGroudManager());
            ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_PreTaskLastMode, m_lastMode);
            ptIntent.SetParam(WeaponEquipSetUITask.ParameKey_IsInRepeatUserGuide, m_isInRepeatUserGuide);
            // IsAmmo is set explicitly either way, so the setup task always receives a value.
            if (m_currSlotEditType == SlotEditType.Ammo)
            {
                ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_IsAmmo, true);
            }
            else
            {
                ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_IsAmmo, false);
            }

            switch (m_currSlotEditType)
            {
                case SlotEditType.Ammo:
                    ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_SelectedItemFilterType, m_currAmmoAuctionFilter);
                    // Ammo has no saved dropdown value, so it always starts at index 0. The return
                    // handler likewise keeps only the ammo filter.
                    ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_SelectDropDownValue, 0);
                    break;
                case SlotEditType.HighSlot:
                    ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_SelectedItemFilterType, m_currWeaponAuctionFilter);
                    ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_SelectDropDownValue, m_currWeaponItemDropDownValue);
                    break;
                case SlotEditType.MiddleSlot:
                    ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_SelectedItemFilterType, m_currDeviceAuctionFilter);
                    ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_SelectDropDownValue, m_currDeviceItemDropDownValue);
                    break;
                case SlotEditType.LowSlot:
                    ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_SelectedItemFilterType, m_currComponentAuctionFilter);
                    ptIntent.SetParam(WeaponEquipSetUITask.ParamKey_SelectDropDownValue, m_currComponentItemDropDownValue);
                    break;
            }

            // Checked before the field is overwritten: the return handler is attached only when no
            // setup task was held before. Once the field is set, later starts add no second
            // handler.
            var needRegisterEvent = m_weaponEquipSetUITask == null;
            m_weaponEquipSetUITask = UIManager.Instance.
                StartUITask(ptIntent, true, false, null, onEnd) as WeaponEquipSetUITask;

            // A failed start leaves the field null, so the next successful start registers the
            // handler again.
            if (m_weaponEquipSetUITask == null)
            {
                Debug.LogError("start WeaponEquipSetUITask task fail");
                return;
            }

            if (needRegisterEvent)
            {
                m_weaponEquipSetUITask.EventOnReturnToPreTask += OnReturnFromWeaponEquipSetUITask;
            }
        }

        /// <summary>
        /// Stores the filter and dropdown the setup task returns, under the current edit type, for
        /// StartWeaponEquipSetUITaskImp to send next time. Returns addressed to another task name
        /// are ignored.
        /// </summary>
        protected void OnReturnFromWeaponEquipSetUITask(
            AuctionBuyItemFilterType filterType, int dropDownIndex, string returnTaskName)
        {
            if (returnTaskName != TaskName)
            {
                return;
            }

            switch (m_currSlotEditType)
            {
                // Only the filter is kept for ammo, matching the fixed dropdown value 0 sent on
                // open.
                case SlotEditType.Ammo:
                    m_currAmmoAuctionFilter = filterType;
                    break;
                case SlotEditType.HighSlot:
                    m_currWeaponAuctionFilter = filterType;
                    m_currWeaponItemDropDownValue = dropDownIndex;
                    break;
                case SlotEditType.MiddleSlot:
                    m_currDeviceAuctionFilter = filterType;
                    m_currDeviceItemDropDownValue = dropDownIndex;
                    break;
                case SlotEditType.LowSlot:
                    m_currComponentAuctionFilter = filterType;
                    m_currComponentItemDropDownValue = dropDownIndex;
                    break;
            }
        }

        /// <summary>
        /// Clears the background's selected hangar ship, then opens the driving license screen for
        /// the selected ship's license info. It passes the current intent so the screen can return
        /// here.
        /// </summary>
        protected void StartDrivingLicenseInfoUITask()
        {
            m_bgTask.SetCurrSelectHangarShip(null, false);
            var shipConf = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex].GetShipConfInfo();
            DrivingLicenseInfoUITask.StartDrivingLicenseUITask(CurrentIntent,
                ClientStoreItemShipHelper.GetDriveingLicenseInfo(StoreItemType.StoreItemType_Ship, shipConf),
                CreateShipHangarBgBackGroudManager());
        }

        /// <summary>
        /// Returns true as soon as any high slot group holds a weapon. A ship with zero high slot
        /// groups, or with no weapons in them, gives false.
        /// </summary>
        protected bool CheckIsCurrShipCanAutoReloadAmmo(ILBStaticShip staticShip)
        {
            var hasWeapon = false;
            for (int i = 0; i < staticShip.GetLBWeaponEquip().GetHighSlotGroupCount(); i++)
            {
                var highSlotGroup = staticShip.GetLBWeaponEquip().GetHighSlotGroup(i);
                if (highSlotGroup != null && highSlotGroup.IsWeapon())
                {
                    hasWeapon = true;
                    break;
                }
            }

            return hasWeapon;
        }

        /// <summary>
        /// Picks a list start three entries before the selection, clamped at zero only. For
        /// example, 5 gives 2 and 1 gives 0.
        /// </summary>
        protected int GetSuitableShipListStartIndexFromCurrSelectIndex(int selectIndex)
        {
            var index = selectIndex - 3;
            if (index < 0)
            {
                index = 0;
            }

            return index;
        }

        /// <summary>
        /// Counts the high slot group's ammo (by type and config id) across the mother-ship store
        /// and the selected ship's own store. For example, 40 in the mother ship plus 10 aboard
        /// gives 50, and away from the mother ship the same case gives 10. A null group gives 0.
        /// </summary>
        protected int GetAmmoReloadTotalCountInStore(int slotIndex)
        {
            var totalCount = 0;
            var group = GetEditSlotGroup(SlotEditType.HighSlot, slotIndex);
            var pctx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (pctx != null && group != null)
            {
                // Mother-ship stock counts only while the character stays with the mother ship.
                if (pctx.GetLBCharacter().IsStayWithMotherShip())
                {
                    var itemStore = pctx.GetLBItemStore();
                    totalCount += itemStore.GetMSStoreItemCountById(group.GetAmmoType(), group.GetAmmoConfId());
                }
            }

            var currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currShip != null)
            {
                var shipStore = currShip.GetLBShipItemStore();
                if (group != null)
                {
                    totalCount += shipStore.GetShipStoreItemCountByConfigId(group.GetAmmoType(), group.GetAmmoConfId());
                }
            }

            return totalCount;
        }

        /// <summary>
        /// Runs the checks in order, and the first failure shows its error panel. Cost is checked
        /// before the license, and if both pass nothing is shown.
        /// </summary>
        protected void CheckShipState(ILBStaticPlayerShip ship)
        {
            if (!CheckShipCostRequest(ship))
            {
                var str = StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_ShipHangarErrorInfo_CostNotEnough);
                PlayUIProcess(m_mainCtrl.ShowErrorInfoPanel(true,
                    ShipHangarUIController.ErrorInfoPanelButtonState_Confirm, str), true);
            }
            else if (!CheckShipDrivingLicenseRequest(ship))
            {
                var str = StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_ShipHangarErrorInfo_LicenseError);
                var config = ClientStoreItemShipHelper.GetDriveingLicenseInfo(
                    StoreItemType.StoreItemType_Ship, ship.GetShipConfInfo());
                var configName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(config.NameStrKey);
                // Offering a "go" button makes sense only where a license can be obtained, which
                // is from a space station.
                if (IsAbleToShipDrivingLicense())
                {
                    PlayUIProcess(
                        m_mainCtrl.ShowErrorInfoPanel(
                            true, ShipHangarUIController.ErrorInfoPanelButtonState_CancelAndGo,
                            string.Format(str, configName)), true);
                }
                else
                {
                    PlayUIProcess(
                        m_mainCtrl.ShowErrorInfoPanel(
                            true, ShipHangarUIController.ErrorInfoPanelButtonState_Confirm,
                            string.Format(str, configName)), true);
                }
            }
        }

        /// <summary>
        /// Only middle and low slots are checked. Other slot types leave the group null and skip
        /// the check. An unavailable group shows an error naming the ship's license and the level
        /// that unlocks the slot.
        /// </summary>
        protected void CheckShipWeaponEquipSlotState(
            ILBStaticPlayerShip ship, SlotEditType slotType, int slotIndex)
        {
            LBStaticWeaponEquipSlotGroup slotGroup = null;
            switch (slotType)
            {
                case SlotEditType.MiddleSlot:
                    slotGroup = ship.GetLBWeaponEquip().GetMiddleSlotGroup(slotIndex);
                    break;
                case SlotEditType.LowSlot:
                    slotGroup = ship.GetLBWeaponEquip().GetLowSlotGroup(slotIndex);
                    break;
            }

            // Availability comes from the ship's equip setup environment, not from the slot group
            // itself.
            if (slotGroup != null && !ship.GetLBWeaponEquipSetupEnv().IsWeaponEquipSlotGroupOptAvaiable(slotGroup))
            {
                var str = StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_ShipHangarErrorInfo_SlotLicenseError);
                var config = ClientStoreItemShipHelper.GetDriveingLicenseInfo(
                    StoreItemType.StoreItemType_Ship, ship.GetShipConfInfo());
                if (config != null)
                {
                    var configName =
                        ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(config.NameStrKey);
                    var levelLimit = GetShipWeaponEquipSlotUnlockDriveingLicenseLevel(ship, slotGroup);
                    if (IsAbleToShipDrivingLicense())
                    {
                        PlayUIProcess(
                            m_mainCtrl.ShowErrorInfoPanel(
                                true, ShipHangarUIController.ErrorInfoPanelButtonState_CancelAndGo,
                                string.Format(str, configName, levelLimit)), true);
                    }
                    else
                    {
                        PlayUIProcess(
                            m_mainCtrl.ShowErrorInfoPanel(
                                true, ShipHangarUIController.ErrorInfoPanelButtonState_Confirm,
                                string.Format(str, configName, levelLimit)), true);
                    }
                }

                // The info popup is closed for any unavailable slot, even when the license config
                // is null and no error panel is shown.
                HideWeaponEquipInfoPanel();
            }
        }
    }
}
