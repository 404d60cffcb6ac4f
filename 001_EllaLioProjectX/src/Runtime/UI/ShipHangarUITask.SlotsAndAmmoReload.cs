/*
 * Handles slot editing and ammo reloading in the hangar for the ship at m_currSelectShipListIndex
 * in m_shipHangarShipInfoCacheList. Slot clicks record the slot kind and index in
 * m_currSlotEditType and m_currSelectSlotIndex, then go through OnEditSlotGroup. For an empty
 * group that opens the weapon equip set task; otherwise it switches the intent's target mode and
 * restarts the update pipeline. Ammo reload buttons work out new per-slot counts and send
 * HangarShipSetAmmoNetTask or bind-money buy requests. On success they write results into
 * CurrPipeLineCtx and enable pipeline state masks before StartUpdatePipeLine, so the pipeline
 * redraws from that context. Several flows close the item simple-info window first and continue in
 * its process callback, and the buy panel reads m_currRefillAmmoSlotIndex, where -1 stands for all
 * slots.
 */
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipHangarUITask : UITaskBase
    {
        /// <summary>
        /// Leaves the hangar for ship template customization. It hides the hangar UI in one
        /// blocking process, then pauses this task and hands the current intent to
        /// ShipCustomTemplateUITask so control can come back here. onEnd gets false when the
        /// operator check fails or no ship is selected; otherwise it is passed on to the template
        /// task.
        /// </summary>
        protected void OnShipTemplateButtonClickImp(Action<bool> onEnd = null)
        {
            // CheckIsOperatorNeedReturnBase must pass before any UI is touched; on failure the
            // caller is told false and nothing changes.
            if (!CheckIsOperatorNeedReturnBase())
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            // The cached list entry at the selected index is the ship acted on; a null entry ends
            // the call with false.
            ILBStaticPlayerShip currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currShip == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }

            // For a destroyed ship only a tip is shown, and the method returns here without
            // calling onEnd.
            if (CheckShipDestoryed(currShip))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SelectedShipIsDetoryed);
                return;
            }

            // The weapon info panel, background ship selection and function lock are cleared
            // before the HideAll mode process is built. The low slot hide steps are appended to
            // that same process so everything hides together.
            HideWeaponEquipInfoPanel(false);
            m_bgTask.SetCurrSelectHangarShip(null, false);
            ShowOrHideFunctionLock(false);
            UIProcess process = m_mainCtrl.SetUIMode(ShipHangarUIController.UIMode.HideAll, false, false, false);
            AddHideLowSlotProcessToMainProcess(process, false, false, false);

            PlayUIProcess(
                process, 
                true, 
                (p, r) =>
                {
                    // Pausing happens only after the hide process ends. The intent is then set to
                    // refresh only this ship's entry on return.
                    Pause();

                    ((UIIntentCustom)m_currIntent).SetParam(ParamKey_ShipListRefreshMode, ShipListRefreshMode_RefreshSingle);
                    // 船体舰体进入船体定制后改变过船只数据，船只列表界面返回时更新必然成功
                    ((UIIntentCustom)m_currIntent).SetParam(ParamKey_IsShipDataChanged, true);
                    ShipCustomTemplateUITask.StartShipCustomTemplateUITask(
                        currShip,
                        m_currIntent,
                        onEnd,
                        CreateShipHangarBgBackGroudManager());
                });
        }

        /// <summary>
        /// Click handlers ignore input while IsUIInputEnable is false and pass no completion
        /// callback to the Imp method.
        /// </summary>
        private void OnHighSlotItemClick(int index)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            OnHighSlotItemClickImp(index, null);
        }

        /// <summary>
        /// Selects the high slot group at index on the current ship and edits it. Unlike the middle
        /// and low versions, there is no check of whether the group can be operated on before
        /// editing.
        /// </summary>
        protected void OnHighSlotItemClickImp(int index, Action<bool> onEnd)
        {
            ILBStaticPlayerShip currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currShip == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            
            if (CheckShipDestoryed(currShip))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SelectedShipIsDetoryed);
                return;
            }
            LBStaticWeaponEquipSlotGroup slotGroup = currShip.GetLBWeaponEquip().GetHighSlotGroup(index);
            if (slotGroup == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            // Same-slot detection compares against the previous selection, so it must run before
            // m_currSlotEditType and m_currSelectSlotIndex are overwritten. Clicking high slot 2
            // twice in a row gives false, then true.
            bool isEditTheSameSlot = m_currSlotEditType == SlotEditType.HighSlot && m_currSelectSlotIndex == index;
            m_currSlotEditType = SlotEditType.HighSlot;
            m_currSelectSlotIndex = index;
            OnEditSlotGroup(slotGroup, isEditTheSameSlot, onEnd);
        }
        
        private void OnMiddleSlotItemClick(int index)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            OnMiddleSlotItemClickImp(index, null);
        }

        /// <summary>
        /// Same flow as the high slot version, plus a check that the setup environment allows
        /// operating on this group.
        /// </summary>
        private void OnMiddleSlotItemClickImp(int index, Action<bool> onEnd)
        {
            ILBStaticPlayerShip currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currShip == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            
            if (CheckShipDestoryed(currShip))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SelectedShipIsDetoryed);
                return;
            }
            
            LBStaticWeaponEquipSlotGroup slotGroup = currShip.GetLBWeaponEquip().GetMiddleSlotGroup(index);
            if (slotGroup == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            bool isEditTheSameSlot = m_currSlotEditType == SlotEditType.MiddleSlot && m_currSelectSlotIndex == index;
            m_currSlotEditType = SlotEditType.MiddleSlot;
            m_currSelectSlotIndex = index;
            // The selection is already updated at this point, so a rejected click still leaves
            // this slot recorded as selected. The pipeline reruns with
            // IsCheckShipWeaponEquipSlotState so the panel re-reads slot states, and onEnd gets
            // false.
            if (!currShip.GetLBWeaponEquipSetupEnv().IsWeaponEquipSlotGroupOptAvaiable(slotGroup))
            {
                // 只有当武器装配面板状态刷新上一次操作无效后更改
                EnablePipelineStateMask(PipeLineStateMaskType.IsCheckShipWeaponEquipSlotState);
                StartUpdatePipeLine(m_currIntent);
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            OnEditSlotGroup(slotGroup, isEditTheSameSlot, onEnd);
        }

        /// <summary>
        /// Toggling the low slot group only enables two pipeline masks and restarts the pipeline on
        /// CurrentIntent. The panel state change and the slot panel redraw happen inside the
        /// pipeline.
        /// </summary>
        private void OnLowSlotGroupButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            EnablePipelineStateMask(PipeLineStateMaskType.ChangeLowSlotAssemblyPanelState);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
            StartUpdatePipeLine(CurrentIntent);
        }

        private void OnLowSlotItemClick(int index)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            OnLowSlotItemClickImp(index, null);
        }

        /// <summary>
        /// Mirrors the middle slot handler for low slot groups, including the availability check
        /// and the early pipeline refresh on rejection.
        /// </summary>
        private void OnLowSlotItemClickImp(int index, Action<bool> onEnd)
        {
            ILBStaticPlayerShip currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currShip == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            
            if (CheckShipDestoryed(currShip))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SelectedShipIsDetoryed);
                return;
            }
            
            LBStaticWeaponEquipSlotGroup slotGroup = currShip.GetLBWeaponEquip().GetLowSlotGroup(index);
            if (slotGroup == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            bool isEditTheSameSlot = m_currSlotEditType == SlotEditType.LowSlot && m_currSelectSlotIndex == index;
            m_currSlotEditType = SlotEditType.LowSlot;
            m_currSelectSlotIndex = index;
            if (!currShip.GetLBWeaponEquipSetupEnv().IsWeaponEquipSlotGroupOptAvaiable(slotGroup))
            {
                // 只有当武器装配面板状态刷新上一次操作无效后更改
                EnablePipelineStateMask(PipeLineStateMaskType.IsCheckShipWeaponEquipSlotState);
                StartUpdatePipeLine(m_currIntent);
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            OnEditSlotGroup(slotGroup, isEditTheSameSlot, onEnd);
        }

        /// <summary>
        /// Shared end point of the slot clicks. An empty group opens the weapon equip set task, but
        /// only after the operator check passes. A filled group changes the intent's target mode
        /// and restarts the update pipeline, with onEnd forwarded as its completion callback.
        /// </summary>
        private void OnEditSlotGroup(LBStaticWeaponEquipSlotGroup slotGroup, bool isEditTheSameSlot, Action<bool> onEnd)
        {
            Debug.Log($"ShipHangar OnEditSlotGroup SlotType:{slotGroup.GetSlotType()} SlotIndex:{slotGroup.GetGroupIndex()}");
            if (slotGroup.IsGroupEmpty())
            {
                if (!CheckIsOperatorNeedReturnBase())
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                StartWeaponEquipSetUITask(slotGroup, onEnd);
            }
            else
            {
                // m_currSlotEditType was set by the caller. Ammo edits go to the detail info mode,
                // while high, middle and low slot edits stay in the overview mode and only bring
                // up the weapon equip tip window.
                if (m_currSlotEditType == SlotEditType.Ammo)
                {
                    m_currIntent.TargetMode = WeaponEquipDetailInfoMode;
                    UIIntent intent = m_currIntent;
                    Action<bool> action = onEnd;
                    StartUpdatePipeLine(intent, false, false, true, action);
                }
                else
                {
                    m_currIntent.TargetMode = ShipListOverviewMode;
                    m_currTipWndType = TipWndType.WeaponEquipInfoTipWnd;
                    // IsOnlyShowTipWnd is always enabled on this branch; IsEditTheSameSlot is
                    // added only when the same slot was clicked again.
                    EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                    if (isEditTheSameSlot)
                    {
                        EnablePipelineStateMask(PipeLineStateMaskType.IsEditTheSameSlot);
                    }
                    UIIntent intent = m_currIntent;
                    bool isPushIntent = false;
                    Action<bool> action = onEnd;
                    StartUpdatePipeLine(intent, isPushIntent, false, true, action);
                }
            }
        }

        /// <summary>
        /// Handles a click on an ammo slot in the reload window. An ammo config id of 0 opens the
        /// weapon equip set task after the operator check. Otherwise the item simple-info window
        /// acts as a toggle: if it already shows this slot's ammo type and config id it closes; if
        /// not, it is filled from this slot and opened.
        /// </summary>
        private void OnEditSlotGroupAmmo(LBStaticWeaponEquipSlotGroup slotGroup)
        {
            if (slotGroup.GetAmmoConfId() == 0)
            {
                if (!CheckIsOperatorNeedReturnBase())
                {
                    return;
                }
                StartWeaponEquipSetUITask(slotGroup, null);
            }
            else
            {
                FakeLBStoreItem currSelectItem = m_ammoReloadUICtrl.CurrSelectItem as FakeLBStoreItem;
                if (currSelectItem != null
                && currSelectItem.GetItemType() == slotGroup.GetAmmoType()
                && currSelectItem.GetConfgId() == slotGroup.GetAmmoConfId())
                {
                    CloseItemSimpleInfoUI(onProcessEnd: null);
                }
                else
                {
                    m_ammoReloadUICtrl.UpdateItemSimpleInfo(slotGroup, m_dynamicResCacheDict);
                    PlayUIProcess(m_ammoReloadUICtrl.CreateItemSimpleInfoWndWindowProcess(
                            true, false, false), 
                            true,
                            (p, r) =>
                            {
                                // The repeat user guide starts one tick after the open process
                                // ends, not directly inside its callback.
                                ExecAfterTicks(() =>
                                {
                                    StartRepeatUserGuide();
                                }, 1);
                            });
                }
            }
        }

        /// <summary>
        /// Plays the close process for the item simple-info window. It blocks UI by default, and
        /// onProcessEnd lets callers continue once the window is gone.
        /// </summary>
        private void CloseItemSimpleInfoUI(bool blockUI = true, Action<UIProcess, bool> onProcessEnd = null)
        {
            PlayUIProcess(m_ammoReloadUICtrl.CreateItemSimpleInfoWndWindowProcess(
                        false, false, false), 
                        blockUI, onProcessEnd);
        }

        private void OnAmmoReloadCancelButtonClick(UIControllerBase controllerBase)
        {
            CloseAmmoReloadUI();
        }

        /// <summary>
        /// Sends the edited ammo counts for the whole ship in one HangarShipSetAmmoNetTask. When
        /// the controller reports no change, or no ship is selected, the window just closes without
        /// a request.
        /// </summary>
        private void OnAmmoReloadConfirmButtonClick(UIControllerBase controllerBase)
        {
            ILBStaticPlayerShip currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currShip == null)
            {
                CloseAmmoReloadUI();
                return;
            }
            bool isChanged;
            List<int> ammoCountChangeList = m_ammoReloadUICtrl.GetAmmoCountChangeList(out isChanged);
            if (!isChanged)
            {
                CloseAmmoReloadUI();
                return;
            }
            var netTask = new HangarShipSetAmmoNetTask(currShip.GetHangarIndex(), ammoCountChangeList);
            netTask.EventOnStop += (Task task) =>
            {
                HangarShipSetAmmoNetTask setAmmoTask = task as HangarShipSetAmmoNetTask;
                if (setAmmoTask == null)
                {
                    return;
                }
                // On a network error nothing happens here. On a server error a tip is shown and
                // the reload window stays open. Only an OK result closes it.
                if (setAmmoTask.IsNetworkError)
                {
                    return;
                }
                if (setAmmoTask.AckResult != ErrorCode.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(setAmmoTask.AckResult, true);
                }
                else
                {
                    CloseAmmoReloadUI();
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// Closes the simple-info window and the reload window in one blocking process, a serial
        /// parent with the reload close as its parallel child. It then returns the intent to the
        /// overview mode and refreshes only the current ship.
        /// </summary>
        private void CloseAmmoReloadUI()
        {
            UIProcess process = m_ammoReloadUICtrl.CreateItemSimpleInfoWndWindowProcess(false, false, false, UIProcess.ProcessExecMode.Serial);
            process.AddChild(m_ammoReloadUICtrl.CreateAmmoRelodeWndWindowProcess(false, false, false, UIProcess.ProcessExecMode.Parallel));
            PlayUIProcess(process, true, (p, r) =>
            {
                m_currIntent.TargetMode = ShipListOverviewMode;
                SetPipeLineStateToRefreshSingle();
                StartUpdatePipeLine(m_currIntent);
            });
        }

        /// <summary>
        /// Ammo slots map to the ship's high slot groups by the same index. Any slot that cannot be
        /// reloaded closes the simple-info window instead of opening it: no ship, no group, an
        /// empty group (which also shows a tip), or a group where IsEquip is true.
        /// </summary>
        private void OnAmmoReloadAmmoSlotItemClick(int slotIndex)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            ILBStaticPlayerShip currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (currShip == null)
            {
                CloseItemSimpleInfoUI(onProcessEnd: null);
                return;
            }
            LBStaticWeaponEquipSlotGroup ammoReloadSlotGroup = currShip.GetLBWeaponEquip().GetHighSlotGroup(slotIndex);
            if (ammoReloadSlotGroup == null)
            {
                CloseItemSimpleInfoUI(onProcessEnd: null);
                return;
            }
            if (ammoReloadSlotGroup.IsGroupEmpty())
            {
                // The tip text is resolved in two steps: the config string table entry gives a
                // key, and the default string table turns that key into the displayed text.
                string stringTableKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_WeaponGroupIsEmpty).ValueStrKey;
                string tipStr = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(stringTableKey);
                TipWindowUITask.ShowTipWindow(tipStr);
                CloseItemSimpleInfoUI(onProcessEnd: null);
                return;
            }
            if (ammoReloadSlotGroup.IsEquip())
            {
                CloseItemSimpleInfoUI(onProcessEnd: null);
                return;
            }
            m_currSlotEditType = SlotEditType.Ammo;
            m_currSelectSlotIndex = slotIndex;
            OnEditSlotGroupAmmo(ammoReloadSlotGroup);
        }

        /// <summary>
        /// Refills one slot in stages. First the simple-info window closes, then the counts are
        /// saved with this slot topped up, then the setup environment is asked whether bind money
        /// is needed. If more ammo must be bought, the buy panel opens for this slot. Otherwise the
        /// slot count updates, and when the check returned OK and the trade center is open, the
        /// auction task opens for this ammo.
        /// </summary>
        private void OnAmmoReloadSingleSlotRefillButtonClick(int slotIndex)
        {
            CloseItemSimpleInfoUI(onProcessEnd: (p, r) =>
            {
                int currChangeCount;
                ILBStaticPlayerShip currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
                List<int> ammoCountList;
                // ammoCountList holds every high slot's target count with this slot topped up;
                // currChangeCount is how much was added to this slot.
                GetAmmoSetDataBeforeRefillAmmo(out ammoCountList, slotIndex, out currChangeCount);
                HangarShipSetAmmoNetTask setAmmoNetTask = new HangarShipSetAmmoNetTask(currShip.GetHangarIndex(), ammoCountList);
                setAmmoNetTask.EventOnStop += (Task task) =>
                {
                    // Network errors end silently and server errors only show a tip, so no UI
                    // state changes unless the save succeeded.
                    if (setAmmoNetTask.IsNetworkError)
                    {
                        return;
                    }
                    if (setAmmoNetTask.AckResult != ErrorCode.OK)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(setAmmoNetTask.AckResult, true);
                        return;
                    }
                    AmmoInfo needAmmoInfo;
                    long needMoneyNum;
                    LBStaticWeaponEquipSlotGroup refillSlotGroup = currShip.GetLBWeaponEquip().GetHighSlotGroup(slotIndex);
                    // The reload check runs against the slot group read again after the save. A
                    // needAmmoInfo with a non-zero ammo config id leads to setting up the buy
                    // panel for this slot. The count update that follows also starts the pipeline
                    // that shows it.
                    int checkReloadAmmoResult = currShip.GetLBWeaponEquipSetupEnv().CheckReloadAmmoUseBindMoney(refillSlotGroup, out needAmmoInfo, out needMoneyNum);
                    if ((needAmmoInfo != null) && (needAmmoInfo.m_ammoConfigId != 0))
                    {
                        m_currRefillAmmoSlotIndex = slotIndex;
                        CurrPipeLineCtx.m_ammoReloadSlotIndex = slotIndex;
                        EnablePipelineStateMask(PipeLineStateMaskType.IsShowAmmoBuyPanel);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsAutoRefillSingleAmmo);
                        m_isShowBuyAmmoPanel = true;
                        UpdateAmmoRelaodeCount(currShip.GetLBWeaponEquip().GetHighSlotGroupCount(), slotIndex, currChangeCount);
                    }
                    else
                    {
                        UpdateAmmoRelaodeCount(currShip.GetLBWeaponEquip().GetHighSlotGroupCount(), slotIndex, currChangeCount);
                        // The trade center path is taken only for an OK result. If the trade
                        // center function is not open, the refill ends after the count update.
                        if (checkReloadAmmoResult == ErrorCode.OK)
                        {
                            if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_TradeCenter))
                            {
                                return;
                            }
                            // m_returnFromTrading is set in the pipeline context before the
                            // auction task starts, and the current intent is passed as the return
                            // intent. The hangar pauses and clears its background ship only if
                            // entering the trade center succeeds.
                            CurrPipeLineCtx.m_returnFromTrading = true;
                            AmmoInfo currRefillAmmoInfo = refillSlotGroup.GetAmmoInfo();
                            UIIntent returnIntent = m_currIntent;
                            StoreItemType storeItemType = currRefillAmmoInfo.m_ammoType;
                            int storeConfigId = currRefillAmmoInfo.m_ammoConfigId;
                            Action<bool> onEnterTradeCenter = (res) =>
                            {
                                if (res)
                                {
                                    Pause();
                                    m_bgTask.SetCurrSelectHangarShip(null, false);
                                }
                            };
                            ShipHangarBGUIBackgroundManager shipHangarBGUIBackgroundManager = CreateShipHangarBgBackGroudManager();
                            AuctionUITask.StartAuctionUITaskWithPrepare(returnIntent, storeItemType, storeConfigId, onEnterTradeCenter, null, shipHangarBGUIBackgroundManager);
                        }
                    }
                };
                setAmmoNetTask.Start();
            });
        }

        /// <summary>
        /// Builds the per-slot count list for a single-slot refill. Negative entries from the
        /// controller stay as they are, except at slotIndex, where a negative entry falls back to
        /// the slot's current count. Available stock is the store total plus, when the UI has
        /// edits, the difference freed from slots with the same ammo type and config id. Example:
        /// clip 50, current 20, entry -1, store 100 gives entry 20, change min(30, 100) = 30, final
        /// 50.
        /// </summary>
        private void GetAmmoSetDataBeforeRefillAmmo(out List<int> ammoCountList, int slotIndex, out int currChangeCount)
        {
            ILBStaticPlayerShip currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            LBStaticWeaponEquipSlotGroup refillSlotGroup = currShip.GetLBWeaponEquip().GetHighSlotGroup(slotIndex);
            // 获取格子允许装填弹药仓库存总数
            int storeAmmoCount = GetAmmoReloadTotalCountInStore(slotIndex);
            // 当前界面实际装填数量
            ammoCountList = m_ammoReloadUICtrl.GetAmmoCountChangeList(out bool isChanged);
            if (isChanged)
            {
                StoreItemType ammoType = refillSlotGroup.GetAmmoType();
                int ammoConfId = refillSlotGroup.GetAmmoConfId();
                for (int i = 0; i < currShip.GetLBWeaponEquip().GetHighSlotGroupCount(); i++)
                {
                    LBStaticWeaponEquipSlotGroup ammoSlot = currShip.GetLBWeaponEquip().GetHighSlotGroup(i);
                    // Every high slot is checked, slotIndex included. A slot edited from 40 down
                    // to 10 adds 30 to the stock, and a slot edited upward subtracts the increase.
                    if (ammoCountList[i] >= 0 && ammoSlot.GetAmmoType() == ammoType && ammoSlot.GetAmmoConfId() == ammoConfId)
                    {
                        //装弹器，其它相同类型弹药仓库情况
                        storeAmmoCount += (ammoSlot.GetAmmoCount() - ammoCountList[i]);
                    }
                }
            }
            ammoCountList[slotIndex] = (ammoCountList[slotIndex] >= 0) ? ammoCountList[slotIndex] : refillSlotGroup.GetAmmoCount();
            // The change is the gap to a full clip, capped by available stock; with only 12 in
            // stock, a gap of 30 adds 12.
            currChangeCount = (refillSlotGroup.GetAmmoClipSize() - ammoCountList[slotIndex]);
            currChangeCount = Math.Min(currChangeCount, storeAmmoCount);
            ammoCountList[slotIndex] = ammoCountList[slotIndex] + currChangeCount;
        }

        /// <summary>
        /// Writes ammo reload counts into CurrPipeLineCtx and enables the matching mask: a negative
        /// slotIndex refreshes every slot, any other value only that slot. In the all-slot branch
        /// slotIndex is negative, so no i matches and every add count is 0, while store totals come
        /// from GetAmmoReloadTotalCountInStore per slot. The pipeline restarts with a null intent
        /// unless isNeedUpdatePipeline is false.
        /// </summary>
        private void UpdateAmmoRelaodeCount(int slotCount, int slotIndex = -1, int currChangeCount = 0, bool isNeedUpdatePipeline = true)
        {
            if (slotIndex < 0)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateAmmoReloadAllSlot);
                List<int> addCountList = new List<int>();
                List<int> storeCountList = new List<int>();
                for (int i = 0; i < slotCount; i++)
                {
                    addCountList.Add((i == slotIndex) ? currChangeCount : 0);
                    storeCountList.Add(GetAmmoReloadTotalCountInStore(i));
                }
                CurrPipeLineCtx.m_autoReloadAmmoAddCountList = addCountList;
                CurrPipeLineCtx.m_ammoReloadTotalCountList = storeCountList;
            }
            else
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateAmmoReloadSingleSlot);
                CurrPipeLineCtx.m_ammoReloadAddCount = currChangeCount;
                CurrPipeLineCtx.m_ammoReloadTotalCount = GetAmmoReloadTotalCountInStore(slotIndex);
                CurrPipeLineCtx.m_ammoReloadSlotIndex = slotIndex;
            }
            if (isNeedUpdatePipeline)
            {
                StartUpdatePipeLine(null);
            }
        }

        /// <summary>
        /// Auto refill for every slot. After the simple-info window closes, -1 in both
        /// m_currRefillAmmoSlotIndex and the pipeline context marks the buy panel as covering all
        /// slots before it is shown.
        /// </summary>
        private void OnAmmoReloadAutoRefillAllButtonClick(UIControllerBase controllerBase)
        {
            CloseItemSimpleInfoUI(onProcessEnd: (p, r) =>
            {
                m_currRefillAmmoSlotIndex = -1;
                CurrPipeLineCtx.m_ammoReloadSlotIndex = -1;
                EnablePipelineStateMask(PipeLineStateMaskType.IsShowAmmoBuyPanel);
                m_isShowBuyAmmoPanel = true;
                StartUpdatePipeLine(null, false, false);
            });
        }

        /// <summary>
        /// Cancelling the buy panel clears the refill target and the panel flag, zeroes the pending
        /// add counts for all slots through UpdateAmmoRelaodeCount, and refreshes the pipeline.
        /// </summary>
        private void OnAmmoReloadBuyPanelCancelButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_currRefillAmmoSlotIndex = -1;
            m_isShowBuyAmmoPanel = false;
            ILBStaticPlayerShip currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            UpdateAmmoRelaodeCount(currShip.GetLBWeaponEquip().GetHighSlotGroupCount(), -1, 0);
            StartUpdatePipeLine(null, false, false);
        }

        /// <summary>
        /// Confirms buying ammo with bind money. The money check runs only when GetEditSlotGroup
        /// returns a group for m_currRefillAmmoSlotIndex, and the ship must also be with the
        /// mothership. Then one request goes out for the chosen slot, or, for -1, one per slot
        /// listed by the auto reload calculation.
        /// </summary>
        private void OnAmmoReloadBuyPanelConfirmButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            LBStaticPlayerShipClient currShip = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex] as LBStaticPlayerShipClient;
            if (currShip == null)
            {
                return;
            }
            if (m_shipHangarShipInfoCacheList.Count > m_currSelectShipListIndex && m_currSelectShipListIndex >= 0)
            {
                ILBStaticPlayerShip ship = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
                LBStaticWeaponEquipSlotGroup ammoReloadSlotGroup = GetEditSlotGroup(SlotEditType.Ammo, m_currRefillAmmoSlotIndex);
                if (ammoReloadSlotGroup != null)
                {
                    ship.GetLBWeaponEquipSetupEnv().CheckReloadAmmoUseBindMoney(ammoReloadSlotGroup, out AmmoInfo needAmmoInfo, out long needMoneyNum);
                    ProjectXPlayerContext playctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    // needMoneyNum is cast to ulong for the comparison with the character's bind
                    // money; a shortfall shows the not-enough-money tip and sends nothing.
                    if (playctx.GetLBCharacter().GetBindMoney() < (ulong)needMoneyNum)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ErrorCode_Char_NotEnoughMoney, true);
                        return;
                    }
                }
            }
            if (!IsStayWithMotherShip())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ErrorCode_Hangar_Notarea_WEAPON_BUY_AMMO, true);
                return;
            }
            if (m_currRefillAmmoSlotIndex != -1)
            {
                SendBuyAmmoRequest(currShip.GetHangarIndex(), m_currRefillAmmoSlotIndex);
            }
            else
            {
                List<AmmoInfo> totalAmmoCountList;
                currShip.GetLBWeaponEquipSetupEnv().CalcAutoReloadAmmoUseBindMoney(out totalAmmoCountList);
                // The list index is used as the slot index, and only non-null entries send a
                // request. Each slot needing ammo gets its own net task and its own single-slot
                // pipeline refresh on success.
                for (int i = 0; i < totalAmmoCountList.Count; i++)
                {
                    if (totalAmmoCountList[i] != null)
                    {
                        SendBuyAmmoRequest(currShip.GetHangarIndex(), i);
                    }
                }
            }
        }

        /// <summary>
        /// Buys and reloads ammo for one slot with bind money. On success the buy panel flag is
        /// cleared, and the added count, slot index and new store total go into CurrPipeLineCtx for
        /// a single-slot refresh. The refill target is reset to -1 after the pipeline starts.
        /// </summary>
        protected void SendBuyAmmoRequest(int shipIndex, int slotIndex)
        {
            var netTask = new HangarShipBindMoneyBuyAmmoAndRoloadReqNetTask(shipIndex, slotIndex);
            netTask.EventOnStop += (Task task) =>
            {
                // The handler reads the captured netTask rather than the task argument passed to
                // EventOnStop.
                HangarShipBindMoneyBuyAmmoAndRoloadReqNetTask reloadTask = netTask;
                if (reloadTask.IsNetworkError)
                {
                    return;
                }
                if (reloadTask.AckResult != ErrorCode.OK)
                {
                    Debug.LogError($"OnAmmoReloadBuyPanelConfirmButtonClick error: HangarShipBindMoneyBuyAmmoAndRoloadReqNetTask\r\n                        ackResult != 0, errCode= {reloadTask.AckResult}");
                    TipWindowUITask.ShowTipWindowWithErrorCode(reloadTask.AckResult, true);
                }
                else
                {
                    m_isShowBuyAmmoPanel = false;
                    CurrPipeLineCtx.m_ammoReloadAddCount = reloadTask.m_ammoAddCount;
                    CurrPipeLineCtx.m_ammoReloadSlotIndex = slotIndex;
                    CurrPipeLineCtx.m_ammoReloadTotalCount = GetAmmoReloadTotalCountInStore(slotIndex);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateAmmoReloadSingleSlot);
                    StartUpdatePipeLine(null);
                    m_currRefillAmmoSlotIndex = -1;
                }
            };
            netTask.Start();
        }
        /// <summary>
        /// Selecting an ammo item on the buy panel sets it as the refill target and moves the
        /// intent to the detail info mode before refreshing the pipeline.
        /// </summary>
        private void OnAmmoReloadBuyPanelAmmoItemClick(int index)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_currIntent.TargetMode = WeaponEquipDetailInfoMode;
            m_currRefillAmmoSlotIndex = index;
            StartUpdatePipeLine(m_currIntent, false, false);
        }
    }
}
