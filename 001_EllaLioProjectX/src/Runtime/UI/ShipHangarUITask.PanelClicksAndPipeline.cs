/*
 * Handles the ship hangar screen's button, toggle, list-item and long-press events. Most handlers
 * turn the event into a new m_currIntent.TargetMode plus a set of pipeline flags, then call
 * StartUpdatePipeLine. They share the ship cache list, indexed by m_currSelectShipListIndex, along
 * with m_lastMode and the current pipeline context, so flags must be enabled through
 * EnablePipelineStateMask before the pipeline starts if it is to see them. Handlers that change
 * the loadout also check CheckIsOperatorNeedReturnBase first. Actions that leave the screen hide
 * the main UI, then Pause this task before starting the other task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using EllaLio.ZendaNex.Runtime.TaskNs;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipHangarUITask : UITaskBase
    {
        private void OnItemSimpleInfoBackGroundButtonClick(UIControllerBase ctrl)
        {  
            CloseItemSimpleInfoUI(true);
        }
        //换弹
        private void OnAmmoChangeButtonClick(int slotIndex)
        {  
            // If CheckIsOperatorNeedReturnBase returns false nothing happens and the info popup
            // stays open.
            if (!CheckIsOperatorNeedReturnBase())
            {
                return;
            }
            //强制回到船库界面重新选武器
            CloseItemSimpleInfoUI(true,(p,t)=> { 
                // The weapon set task starts only in the close callback, after the popup is gone.
                // It receives the high slot group at slotIndex of the currently selected ship.
                StartWeaponEquipSetUITask(m_shipHangarShipInfoCacheList[m_currSelectShipListIndex].GetLBWeaponEquip().GetHighSlotGroup(slotIndex));
            });               
        }
        
        private void OnAmmoDetailButtonClick()
        {  
            CloseItemSimpleInfoUI(true,(p,t)=>
            {
                // The switch to detail mode is deferred to the close callback, so the detail
                // pipeline runs only after the popup has closed.
                m_currIntent.TargetMode = WeaponEquipDetailInfoMode;
                StartUpdatePipeLine(m_currIntent, false);
            });            
        }

        /// <summary>
        /// Shares the ammo as a chat link built from the item's type and the config id derived from
        /// that type and its config info.
        /// </summary>
        private void OnAmmoShareButtonClick(ILBStoreItemClient lbItem)
        {
            //基于ChatLink的弹药分享
            ChatLinkSendUITask.SendItemChatLink(lbItem.GetItemType(), ClientStoreItemBaseHelper.GetItemConfigId(lbItem.GetItemType(), lbItem.GetConfigInfo<object>()), null);
        }
        
        /// <summary>
        /// Builds one entry per high slot group for SetDepotCount. Other groups holding the same
        /// ammo type and config id as group index get ammoCount, while every remaining group,
        /// including index itself, gets -1. Example: with four groups where groups 0 and 2 share
        /// ammo and index is 0, the list is [-1, -1, ammoCount, -1].
        /// </summary>
        private void OnAmmoCountChange(int ammoCount,int index)
        {
            // The popup is closed with false before the ship is read. Only a null cache entry is
            // guarded, so m_currSelectShipListIndex must already be a valid index.
            CloseItemSimpleInfoUI(false);

            var ship = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (ship == null)
            {
                return;
            }
            var weaponEquip = ship.GetLBWeaponEquip();
            // The changed group's ammo type and config id together are the key used to find the
            // other groups sharing that ammo.
            StoreItemType groupAmmoType = weaponEquip.GetHighSlotGroup(index).GetAmmoType();
            int groupAmmoConfId = weaponEquip.GetHighSlotGroup(index).GetAmmoConfId();
            var ammoCountList = new List<int>();          
            for (int i = 0; i < weaponEquip.GetHighSlotGroupCount(); i++)
            {
                var group = weaponEquip.GetHighSlotGroup(i);
                if (i != index &&group.GetAmmoType() == groupAmmoType && group.GetAmmoConfId() == groupAmmoConfId)
                {//同类型的弹药组同步更新当前装填时弹药数量
                    ammoCountList.Add(ammoCount);
                }
                else
                {//有可能不同类型的弹药组需要根据当前装填状态刷新数量，现在不用刷新
                    ammoCountList.Add(-1);
                }
            }

           

            m_ammoReloadUICtrl.SetDepotCount(ammoCountList);
        }

        private void OnLowSlotAssemblyCancelButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Cancelling low-slot assembly returns to ship list overview with the data-changed
            // single-ship flags, which also rebuild the per-slot ammo totals.
            m_currIntent.TargetMode = ShipListOverviewMode;
            SetPipeLineStateToRefreshSingle(true);
            StartUpdatePipeLine(m_currIntent);
        }

        private void OnWeaponEquipSimpleInfoPanelDetailButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Dynamic resources are flagged for loading before the pipeline switches to detail
            // mode.
            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
            m_currIntent.TargetMode = WeaponEquipDetailInfoMode;
            StartUpdatePipeLine(m_currIntent, false);
        }

        private void OnWeaponEquipSimpleInfoPanelRemoveButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Reuses the detail panel's remove handler with a null controller, which repeats the
            // input check before sending the request.
            OnWeaponEquipDetailInfoPanelRemoveButtonClick(null);
        }

        private void OnWeaponEquipSimpleInfoPanelReplaceButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Reuses the detail panel's replace handler with a null controller, which repeats the
            // input check before starting the weapon set task.
            OnWeaponEquipDetailInfoPanelReplaceButtonClick(null);
        }

        private void OnWeaponEquipDetailInfoPanelBackGroundButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Returns to the mode stored in m_lastMode. If that mode was ammo reload with the buy
            // panel open, the refill slot index is copied into the pipeline context and the
            // buy-panel flag is set, so the pipeline reopens the panel for the same slot.
            m_currIntent.TargetMode = m_lastMode;

            if (m_lastMode == AmmoReloadMode && m_isShowBuyAmmoPanel)
            {
                CurrPipeLineCtx.m_ammoReloadSlotIndex = m_currRefillAmmoSlotIndex;
                EnablePipelineStateMask(PipeLineStateMaskType.IsShowAmmoBuyPanel);
            }
            StartUpdatePipeLine(m_currIntent, true);
        }

        private void OnWeaponEquipDetailInfoPanelReplaceButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            OnWeaponEquipDetailInfoPanelReplaceButtonClickImp();
        }
        /// <summary>
        /// onEnd receives false when the base check fails. If GetEditSlotGroup returns null, onEnd
        /// is never called; otherwise it is handed on to StartWeaponEquipSetUITask.
        /// </summary>
        private void OnWeaponEquipDetailInfoPanelReplaceButtonClickImp(Action<bool> onEnd = null)
        {
            if (!CheckIsOperatorNeedReturnBase())
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            LBStaticWeaponEquipSlotGroup group = GetEditSlotGroup(m_currSlotEditType, m_currSelectSlotIndex);
            if (group != null)
            {
                StartWeaponEquipSetUITask(group,onEnd);
            }
        }
        private void OnWeaponEquipDetailInfoPanelRemoveButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (!CheckIsOperatorNeedReturnBase())
            {
                return;
            }
            var selectedShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex] as LBStaticPlayerShipClient;
            // The request carries the ship's hangar index, the edited group's slot type cast to
            // int, the selected slot index and 1. The group is looked up with the same edit type
            // and index as the replace path.
            var netTask = new HangarShipRemoveWeaponEquip2SlotReqNetTask(selectedShip.GetHangarIndex(), (int)GetEditSlotGroup(m_currSlotEditType, m_currSelectSlotIndex).GetSlotType(), m_currSelectSlotIndex, 1);
            // All UI changes happen in the stop callback, so the screen stays as it is until the
            // request finishes.
            netTask.EventOnStop += (task) =>
            {
                var t = task as HangarShipRemoveWeaponEquip2SlotReqNetTask;

                // A network error exits silently. A nonzero AckResult is logged and shown as an
                // error tip, leaving the mode and panels untouched.
                if (t.IsNetworkError)
                {
                    return;
                }
                if (t.AckResult != 0)
                {
                    Debug.LogError(string.Format(
                        "OnWeaponEquipDetailInfoPanelRemoveButtonClick error: OnWeaponEquipDetailInfoPanelRemoveButtonClick\r\n                        ackResult != 0",
                        t.AckResult));
                    TipWindowUITask.ShowTipWindowWithErrorCode(t.AckResult);
                    return;
                }

                // On success the unload sound plays and the previous mode is restored as in the
                // background-click handler. Slot, detail, optimization, single-ship and ship-state
                // flags are then set so the pipeline redraws the changed loadout.
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_ShipHangar_UnloadEquip);

                m_currIntent.TargetMode = m_lastMode;
                if (m_lastMode == AmmoReloadMode && m_isShowBuyAmmoPanel)
                {
                    CurrPipeLineCtx.m_ammoReloadSlotIndex = m_currRefillAmmoSlotIndex;
                    EnablePipelineStateMask(PipeLineStateMaskType.IsShowAmmoBuyPanel);
                }
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateAssemblyOptimizationState);
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshSingleShip);
                EnablePipelineStateMask(PipeLineStateMaskType.IsCheckShipState);
                StartUpdatePipeLine(m_currIntent);
            };
            netTask.Start();
        }

        private void OnWeaponEquipDetailInfoToggleChanged()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Reruns the pipeline with no arguments, keeping the current intent and any flags
            // already set.
            StartUpdatePipeLine();
        }
        
        private void OnGotoTechButtonClick(int techId)
        {
            // This task pauses only when the tech upgrade UI was actually started.
            if (TechUIHelper.StartTechUpgradeUIById(techId, CurrentIntent))
            {
                Pause();
            }
        }

        //Handlers
        private void OnHangarShipListItemClick(UIControllerBase uICtrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            HangarShipListItemUIController itemCtrl = uICtrl as HangarShipListItemUIController;
            int shipItemIndex = itemCtrl.GetItemIndex();
            Debug.Log("EventOnHangarShipListItemClick shipItemIndex = " + shipItemIndex);
            // An index equal to the cache count is the item after the last ship. It shows a tip
            // text from string table config 166 and does nothing else.
            if (shipItemIndex == m_shipHangarShipInfoCacheList.Count)
            {
                var configData = ConfigDataLoader.GetConfigDataStringTable(166);
                string key = configData.ValueStrKey;
                string value = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(key);
                TipWindowUITask.ShowTipWindow(value);
                return;
            }
            // A null result, whether from an empty cache entry or a failed cast, falls to the
            // hangar assign branch below.
            var ship = m_shipHangarShipInfoCacheList[shipItemIndex] as LBStaticPlayerShipClient;
            if (ship != null)
            {
                #region currSelectShipListIndex = shipItemIndex
                // Clicking the ship that is already selected is ignored, so the pipeline does not
                // rerun.
                if (m_currSelectShipListIndex == shipItemIndex)
                {
                    return;
                }

                // The recommend marker on the item is cleared once the player picks that ship.
                itemCtrl.SetRecommendFlag(false);

                m_currSelectShipListIndex = shipItemIndex;

                SetPipeLineStateToSelectOtherShip();
                // The repeat user guide runs a tick later through ExecAfterTicks, after the
                // selection flags are set.
                ExecAfterTicks(StartRepeatUserGuide);
                #endregion
                // A destroyed ship switches to salvage mode showing salvage info. Any other ship
                // keeps the current mode and only adds the ship-state check flag.
                if (CheckShipDestoryed(ship))
                {
                    m_currIntent.TargetMode = ShipSalvageMode;
                    m_shipSalvageUIMode = HangarShipSalvageUIController.UIMode.ShipSalvageInfoState;
                }
                else
                {
                    EnablePipelineStateMask(PipeLineStateMaskType.IsCheckShipState);
                }
                // The background task receives the newly selected ship before the pipeline starts.
                m_bgTask.SetCurrSelectHangarShip(ship);
                StartUpdatePipeLine(m_currIntent, false);
            }
            else
            {
                // Assigning a ship to an empty slot requires IsStayWithMotherShip; otherwise error
                // code -210 is shown as a tip.
                if (!IsStayWithMotherShip())
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(-210);
                    return;
                }
                // The task pauses and clears the background selection, then starts the assign task
                // for the first empty hangar index. If that start returns null, the task resumes
                // so the screen is not left paused.
                Pause();
                m_bgTask.SetCurrSelectHangarShip(null);
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var shipHangars = playerCtx.GetLBShipHangars() as LogicBlockShipHangarsClient;
                int shipHangarIndex = shipHangars.GetFirstEmptyShipHangarIndex();

                var task = ShipHangarAssignUITask.StartShipHangarAssignUITask(m_currIntent, shipHangarIndex, m_isInRepeatUserGuide, m_wantedShipType,
                    CreateShipHangarBgBackGroudManager());
                    
                if (task == null)
                {
                    Resume();
                }
            }
        }
        /// <summary>
        /// Runs as each list item is filled and sets its recommend marker and cant-strike marker.
        /// m_RecommendShipTemp records ships whose marker was already shown, so a later fill of the
        /// same ship shows no recommend marker.
        /// </summary>
        private void OnHangarShipListItemFill(UIControllerBase ctrl)
        {
            HangarShipListItemUIController itemCtrl = ctrl as HangarShipListItemUIController;
            int shipItemIndex = itemCtrl.GetItemIndex();
            Debug.Log("EventOnHangarShipListItemClick shipItemIndex = " + shipItemIndex);
            if (shipItemIndex < m_shipHangarShipInfoCacheList.Count)
            {
                var ship = m_shipHangarShipInfoCacheList[shipItemIndex] as LBStaticPlayerShipClient;
                if (ship != null)
                {
                   
                    bool showRemcommend = GetShipRecommendFlag(ship);
                    if (showRemcommend == true)
                    {
                        if (!m_RecommendShipTemp.Contains(ship))
                        {
                            m_RecommendShipTemp.Add(ship);
                        }
                        else
                        {
                            showRemcommend = false;
                        }
                        
                    }
                    itemCtrl.SetRecommendFlag(showRemcommend);
                    // Because && binds before ||, the marker is shown when the ship is not
                    // destroyed and CheckShipCostRequest returns false, or whenever
                    // CheckShipDrivingLicenseRequest returns false, even for a destroyed ship.
                    if (!CheckShipDestoryed(ship) && !CheckShipCostRequest(ship) || !CheckShipDrivingLicenseRequest(ship))
                    {
                        itemCtrl.EnableCantStrikeInfo(true);
                        return;
                    }
                }
            }
            // Indices past the cache, null entries and ships passing the checks all clear the
            // cant-strike marker.
            itemCtrl.EnableCantStrikeInfo(false);
        }


        private void OnToDriverLicenseButtonClick(UIControllerBase controllerBase)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx == null)
            {                
                return;
            }
            // The license screen opens only while the driving license function is open; otherwise
            // the not-open tip is shown.
            if (!playerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_DriveLicense))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DriveLicense);
                return;
            }

            // The function lock and the whole UI are hidden first. The task pauses and starts the
            // license task only after that hide process finishes.
            ShowOrHideFunctionLock(false);
            PlayUIProcess(m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, processResume: false), true,
                (p, r) =>
                {
                    Pause();
                    StartDrivingLicenseInfoUITask();
                });
        }

        protected void OnErrorInfoPanelConfirmButtonClick(UIControllerBase ctrl)
        {
            // Confirm and cancel behave the same way: both hide the error panel, then fire the
            // enter-hangar user guide trigger point.
            PlayUIProcess(m_mainCtrl.ShowErrorInfoPanel(false), true, (proc, res) =>
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterShipHangarUI);
            });
        }

        protected void OnErrorInfoPanelCancelButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_mainCtrl.ShowErrorInfoPanel(false), true, (proc, res) =>
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterShipHangarUI);
            });
        }

        protected void OnErrorInfoPanelGoButtonClick(UIControllerBase ctrl)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_DriveLicense))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DriveLicense);
                return;
            }
            // Hiding the error panel is added as a child of the hide-all process, so both play as
            // one process before the task pauses.
            var uiProc = m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, processResume: false);
            uiProc.AddChild(m_mainCtrl.ShowErrorInfoPanel(false));

            ShowOrHideFunctionLock(false);
            PlayUIProcess(uiProc, true, (p, r) =>
            {
                Pause();
                StartDrivingLicenseInfoUITask();
            });
        }

        /// <summary>
        /// A long press acts only while the task is running, input is enabled, a non-null ship is
        /// selected and the mode is ship list overview; it then hides the whole UI.
        /// </summary>
        protected void OnLongPressed()
        {
            if (State != Task.TaskState.Running)
            {
                return;
            }
            if (!IsUIInputEnable)
            {
                return;
            }
            Debug.Log("ShipHangarUITask OnLongPressed");
            // The release flag is cleared here so the hide callback can tell whether a release
            // arrived while the hide was still playing.
            m_isLongPressReleased = false;
            if (m_currSelectShipListIndex >= m_shipHangarShipInfoCacheList.Count || m_currSelectShipListIndex < 0)
            {
                return;
            }
            var currLbStaticShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currLbStaticShip == null)
            {
                return;
            }
            if (m_currMode != ShipListOverviewMode)
            {
                return;
            }
            ShowOrHideFunctionLock(false);

            PlayUIProcess(m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, processResume: false), true, (p, r) =>
            {
                // If the press was released before the hide finished, the normal overview is
                // restored a tick later. Otherwise the later release calls OnLongPressReleasedImpl
                // itself.
                if (m_isLongPressReleased)//有可能只长按2秒不到但一直没有抬起，屏蔽后续增加的移动长按界面时的回调；
                {
                    ExecAfterTicks(OnLongPressReleasedImpl);
                }
            });
        }

        protected void OnLongPressReleased()
        {
            if (State != Task.TaskState.Running)
            {
                return;
            }
            Debug.Log("ShipHangarUITask OnLongPressReleased");
            // The flag is set before the input check, so the release is recorded even when input
            // is disabled and the method returns early.
            m_isLongPressReleased = true;
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_currSelectShipListIndex >= m_shipHangarShipInfoCacheList.Count || m_currSelectShipListIndex < 0)
            {
                // With no valid selected ship the flag is reset, so the pending long-press
                // callback will not restore the UI.
                m_isLongPressReleased = false;
                return;
            }
            var currLbStaticShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currLbStaticShip == null)
            {
                m_isLongPressReleased = false;
                return;
            }
            OnLongPressReleasedImpl();
        }
        private void OnLongPressReleasedImpl()
        {
            // Restores the UI only while still in overview mode and when the controller is not
            // already in normal overview. After the restore, the function lock is shown again and
            // the release flag is cleared.
            if (m_currMode == ShipListOverviewMode && m_mainCtrl.GetUIMode() != ShipHangarUIController.UIMode.ShipListOverViewNormal)
            {
                PlayUIProcess(m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.ShipListOverViewNormal, processResume: false), true,
                    (p, r) =>
                    {
                       ShowOrHideFunctionLock(true);
                       m_isLongPressReleased = false;
                    
                    });
            }            
        }

        //Helpers
        public int GetHangarIndexFromIndex(int index)
        {
            // Returns the hangar index of the ship at a cache index, or -1 for a null entry. The
            // index must be within the cache list.
            var ship = m_shipHangarShipInfoCacheList[index];
            if (ship != null)
            {
                return (ship as LBStaticPlayerShipClient).GetHangarIndex();
            }
            else
            {
                return -1;
            }
        }


        public float GetPropertyValue(int index, PropertiesId Id)
        {
            // Returns the computed property for the ship at the cache index, or 0 when that entry
            // is null.
            var ship = m_shipHangarShipInfoCacheList[index];
            if (ship != null)
            {
                return ship.GetLBPropertiesCalc().CalcPropertiesById(Id);
            }
            else
            {
                return 0;
            }
        }

        public void BlockBGInput(bool isBlock)
        {
            // Does nothing when there is no background task.
            if (m_bgTask != null)
            {
                m_bgTask.BlockInput(isBlock);
            }
        }

       
        //States
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            // Flags live in the current pipeline context as int masks, so each enum value is cast
            // to int.
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }
        protected void SetPipeLineStateToRefreshAll()
        {
            // Refresh-all resets the selection to the first list entry and flags the list rebuild
            // along with every panel.
            m_currSelectShipListIndex = 0;
            EnablePipelineStateMask(PipeLineStateMaskType.IsResetSelectHangarShipIndex);
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshShipList);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipListItemSelected);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipInfoPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateAssemblyOptimizationState);
        }

        protected void SetPipeLineStateToRefreshSingle(bool dataChanged = true)
        {
            // IsRefreshSingleShip is always set. dataChanged adds the panel, resource and ammo
            // flags, and it requires the selected index to point at a non-null ship.
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshSingleShip);
            
            if (dataChanged)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipListItemSelected);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipInfoPanel);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateAmmoReloadAllSlot);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateAssemblyOptimizationState);
                var ship = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex] as LBStaticPlayerShipClient;

                //选中船后将每个槽位的弹药总数存入CurrPipeLineCtx.m_ammoReloadTotalCountList                 
                CurrPipeLineCtx.m_ammoReloadTotalCountList = new List<int>();
                // Rebuilds the totals with one store count per high slot group, so a ship with
                // three groups gets a three-entry list indexed like its slots.
                for (int i = 0; i < ship.GetLBWeaponEquip().GetHighSlotGroupCount(); i++)
                {
                    CurrPipeLineCtx.m_ammoReloadTotalCountList.Add(GetAmmoReloadTotalCountInStore(i));
                }
            }
        }

        protected void SetPipeLineStateToAmmoDataChanged()
        {
        }

        protected void SetPipeLineStateToLowSlotGroupDataChanged()
        {
        }
        

        protected void SetPipeLineStateToSelectOtherShip()
        {
            // Switching ships flags the selection, panels, dynamic resources and optimization
            // state, and closes the low slot group panel. Unlike single refresh, it neither sets
            // IsRefreshSingleShip nor rebuilds the ammo totals.
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipListItemSelected);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipInfoPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateAssemblyOptimizationState);
            m_isShowLowSlotGroupPanel = false;
        }

    }
}
