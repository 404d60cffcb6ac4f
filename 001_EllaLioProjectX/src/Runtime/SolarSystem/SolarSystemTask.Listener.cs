/*
 * Handles player input and UI callbacks in the solar system scene: weapon, equipment and super
 * weapon launches, normal-attack locking, auto-fire delegation, camera watch toggles, screenshots
 * and the return to the mother ship's station. Most attack handlers share one path. They validate
 * with the ship's fire control logic block and show an error tip plus a voice line on failure.
 * They may then show a warning dialog through CheckIsShowAttackWarningBox, which defers the action
 * to a callback. Finally they pass the in-space operation-time check and send a request through
 * PlayerContext, and a false send result starts the relogin UI.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.SimSolarSystemNs;
using EllaLio.Utils;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MoveCmd = EllaLio.ProjectX.SimSolarSystemNs.SimSpaceShip.MoveCmd;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// 太阳系场景
    /// </summary>
    public partial class SolarSystemTask
    {
        /// <summary>
        /// Takes the player to the station where the mother ship is docked. Inside a wormhole
        /// system it escapes instead. In the ship's current system it enters the station directly,
        /// and otherwise it jumps to the mother ship's system with the station as the navigation
        /// target.
        /// </summary>
        private void EnterMotherShipStationImpl()
        {
            // The wormhole case is handled first, so the mother ship lookup below never runs
            // inside a wormhole system.
            if (this.PlayerContext.CurrSolarSystemInfo.SolarsystemType == (int)GESolarSystemType.GESolarSystemType_WormHoleSolarSystem)
            {
                EscapeFromWormholeImpl();
                return;
            }

            // Both ids come from the mother ship's basic logic block and are read before the
            // branch, so each route uses the same pair.
            int targetSolarSystemId = this.PlayerContext.GetLBMotherShipBasic().GetSolarSystemId();
            int targetSpaceStationIdInTargetSolarSystem = this.PlayerContext.GetLBMotherShipBasic().GetSpaceStationId();


            // The same-system route skips the in-space operation-time check and AI fire shutdown
            // that the jump route performs.
            if (this.PlayerContext.CurrSolarSystemId == targetSolarSystemId)
            {
                //直接进入空间站流程
                EnterStationImpl(this.PlayerContext.GDBDataLoader.GetGDBSpaceStationInfo(this.PlayerContext.CurrSolarSystemInfo, targetSpaceStationIdInTargetSolarSystem));
            }
            else
            {
                //跃迁到母舰停靠空间站所属的星系
                if (!this.PlayerContext.CheckOprationTimeInSpace(true))
                    return;

                // Turns high-slot auto-fire off before jumping; the Imp method does nothing if it
                // is already off.
                OnFireCtrlDelegateToAIStateChangeImp(false);

                // The station id travels with the jump so the navigation node type
                // EnterSpaceStation can finish in the right station once the jump ends.
                CommonStrikeUtil.StrikeInSpace(NavigationNodeType.EnterSpaceStation, targetSolarSystemId, targetSpaceStationIdInTargetSolarSystem);
            }
        }
        /// <summary>
        /// The star map covers the scene, so ship and celestial cameras, lens flare and gesture
        /// input are all switched off while it runs.
        /// </summary>
        protected void OnStarMapUITaskStart()
        {
            EnableShipAndCelestialCamera(false);
        }
        /// <summary>
        /// Reverses OnStarMapUITaskStart and also resets the tactical view camera and resumes
        /// auto-hide keyed by the UI task's name.
        /// </summary>
        protected void OnSolarSystemUITaskVisible()
        {
            EnableShipAndCelestialCamera(true);
            // Resets the tactical view camera each time the solar system UI becomes visible again.
            m_shipLayerCtrl.ResetSolarSystemTacticalViewCamera();
            ResumeAutoHide(nameof(SolarSystemUITask));
        }
        /// <summary>
        /// Pauses auto-hide under the same key that OnSolarSystemUITaskVisible resumes, so the two
        /// must keep using nameof(SolarSystemUITask).
        /// </summary>
        protected void OnSolarSystemUITaskFakePause()
        {
            PauseAutoHide(nameof(SolarSystemUITask));
        }
        protected void OnQuestListTaskResume()
        {
            EnableShipAndCelestialCamera(true);
        }
        /// <summary>
        /// Toggles the four camera-related parts together, so callers never leave the ship camera
        /// on while the celestial camera or gesture input is off.
        /// </summary>
        void EnableShipAndCelestialCamera(bool isEnable)
        {
            m_shipLayerCtrl.EnableShipLayerCamera(isEnable);
            m_celestialLayerCtrl.EnableCelestialLayerCamera(isEnable);
            m_celestialLayerCtrl.EnableLensFlare(isEnable);
            m_shipLayerCtrl.m_cameraInputCtrl.EnableGestureInput(isEnable);
        }

        /// <summary>
        /// Routes the quest-finished "back to station" button into the ordinary enter-mother-ship
        /// flow.
        /// </summary>
        protected void OnQuestFinishedBackToStationButtonClick()
        {
            Debug.Log("SolarSystemTask::OnQuestFinishedBackToStationButtonClick");
            OnEnterMontherShip();
        }
        /// <summary>
        /// Jumps to the finished quest's scene system, using the quest's instance id as the
        /// navigation parameter and zero for the unused ids.
        /// </summary>
        protected void OnQuestFinishedGotoNextButtonClick(LBProcessingQuestBase quest)
        {
            Debug.Log("SolarSystemTask::OnQuestFinishedGotoNextButtonClick");
            // The quest-finish message box stays up during the jump and is hidden only in the
            // onEnd callback, after the strike has completed.
            CommonStrikeUtil.StrikeInSpace(
                NavigationNodeType.QuestScene,
                quest.GetSceneSolarSystemId(),
                0,
                0,
                quest.GetInstanceId(),
                0,
                onEnd: onEnd =>
                {
                    m_solarSystemUITask.m_noticeUITask.HideQuestFinishMsgBox(true);
                });
        }
        /// <summary>
        /// Hides the view-mode and screenshot buttons, HUD tags and click effect before capture,
        /// and passes a callback that restores all four when the share UI finishes.
        /// </summary>
        protected void OnScreenShootButtonClick()
        {
            m_solarSystemUITask.EnableViewModeButton(false);
            m_solarSystemUITask.EnableScreenShootButton(false);
            m_hudLayerCtrl.IsAllTagsVisible = false;
            m_hudLayerCtrl.EnableClickEffect(false);
            // The restore callback must mirror every flag cleared above; a flag added to one list
            // but not the other stays hidden after sharing.
            DoShareUITask.StartDoShareUITask(() =>
            {
                m_solarSystemUITask.EnableViewModeButton(true);
                m_solarSystemUITask.EnableScreenShootButton(true);
                m_hudLayerCtrl.EnableClickEffect(true);
                m_hudLayerCtrl.IsAllTagsVisible = true;
            });
        }
        /// <summary>
        /// Handles the normal attack button. The target is resolved from targetId, or the
        /// highest-priority attackable enemy if that id does not resolve to a space target, and the
        /// IFF state then picks the action. Neutral and enemy targets are locked, and friendly
        /// targets get a move-close command plus a tip instead.
        /// </summary>
        protected void OnUINormalAttackButtonClick(uint targetId)
        {
            if (m_selfShipClientObj.IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.CannotUseSelfWeaponInJumping, true);
                return;
            }


            // A targetId that does not resolve to an ILBSpaceTarget, including 0, falls back to
            // automatic selection.
            ClientSpaceObject clientSpcaeObject = this.PlayerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceObject>(targetId);
            ILBSpaceTarget attackTarget = clientSpcaeObject as ILBSpaceTarget;
            if (attackTarget == null)
            {
                // If automatic selection also finds nothing, a NoTarget tip is shown and nothing
                // is sent.
                attackTarget = this.PlayerContext.SelfShip.GetLBTargetSelect().GetAttackableEnemyByPriority();
                if (attackTarget == null)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.NoTarget, true);
                    return;
                }
            }

            // IFF states other than Neutral, Enemy and Friend reach the default case and do
            // nothing.
            switch (m_selfShipClientObj.GetLBIFF().GetIFFStateForTarget(attackTarget))
            {
                case IFFState.Neutral:
                case IFFState.Enemy:
                    {
                        LogicBlockShipCompFireControllBase fireControll = m_selfShipClientObj.GetLBFireControll();
                        int errCode;
                        // The lock check runs before any warning dialog, so the player is never
                        // asked to confirm an attack that cannot lock.
                        if (!fireControll.CheckLockTarget(attackTarget, out errCode))
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(errCode, true);
                            return;
                        }

                        var weaponGroup = m_selfShipClientObj.GetLBInSpaceWeaponEquip().GetNormalAttackWeaponGroup();
                        // When a warning dialog is shown, the lock is deferred to
                        // OnUINormalAttackLockImp. That method resolves the target and checks the
                        // jump state and the lock again when the player confirms. No warning check
                        // happens when there is no normal-attack weapon group.
                        if (weaponGroup != null && CheckIsShowAttackWarningBox(attackTarget, weaponGroup, () => OnUINormalAttackLockImp(targetId)))
                            return;

                        // The operation-time check comes after the dialog decision, so the
                        // deferred path runs it again inside OnUINormalAttackLockImp.
                        if (!this.PlayerContext.CheckOprationTimeInSpace(true))
                            return;

                        SendSelfPlayerSpaceShipLockTargetReq(attackTarget as ClientSpaceObject);
                        PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_LockTarget);
                    }
                    break;
                // A friendly target is approached instead of attacked, using the original targetId
                // rather than the resolved target.
                case IFFState.Friend:
                    {
                        if (!this.PlayerContext.CheckOprationTimeInSpace(true))
                            return;

                        // The move command approaches the original targetId, not the resolved
                        // target.
                        MoveCmd cmd = new MoveCmd()
                        {
                            m_type = MoveCmd.CmdType.MoveCloseToTarget,
                            m_targetObjId = targetId,
                        };

                        SendSelfPlayerSpaceShipCmdMove(cmd);
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NormalAttackTipForUnattackableTarget));
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Whatever the isStop value, this takes the normal weapon offline on the server, turns off
        /// AI fire delegation and marks the attack button inactive. The UI update and tip are
        /// skipped when the UI task is null.
        /// </summary>
        private void OnWeaponUICtrlAutoFireValueChange(bool isStop)
        {
            if (!this.PlayerContext.CheckOprationTimeInSpace(true))
                return;

            // The offline request is sent before the local delegation state changes.
            this.PlayerContext.SendWeaponOfflineReq();
            OnFireCtrlDelegateToAIStateChangeImp(false);
            if (m_solarSystemUITask != null)
            {
                m_solarSystemUITask.SetNormalAttackWeaponState(false);
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_NormalWeaponOffline);
            }
        }
        /// <summary>
        /// The public entry point applies the in-space operation-time check; internal callers use
        /// the Imp method directly to skip it.
        /// </summary>
        private void OnFireCtrlDelegateToAIStateChange(bool isEnable)
        {
            if (!this.PlayerContext.CheckOprationTimeInSpace(true))
                return;

            OnFireCtrlDelegateToAIStateChangeImp(isEnable);
        }
        /// <summary>
        /// Syncs high-slot auto-fire with isEnable and, unless sendMessage is false, tells the
        /// server. It then shows a notice and plays a voice line for the new state.
        /// </summary>
        private void OnFireCtrlDelegateToAIStateChangeImp(bool isEnable, bool sendMessage = true)
        {
            var currIsEnable = m_selfShipClientObj.GetLBFireControll().IsHighSlotAutoRun();
            // Returns early when the state already matches, so repeated calls send no duplicate
            // request and play no duplicate speech.
            if (currIsEnable == isEnable)
                return;

            // The local flag is set on PlayerContext.SelfShip, while the current value above is
            // read from m_selfShipClientObj.
            this.PlayerContext.SelfShip.GetLBFireControll().EnableHighSlotAutoRun(isEnable);

            // Passing sendMessage as false changes only the local state, for cases where the
            // server already knows the new state.
            if (sendMessage)
                this.PlayerContext.SendFireCtrlDelegateToAIStateChangeReq(isEnable);

            StringTableManagerBase stringTableManager = GameManager.Instance.StringTableManager;
            // Enabling shows the text as a ship move-command state notice, while disabling shows
            // it as a tip window. The string key comes from the client config string table entry
            // in each branch.
            if (isEnable)
            {
                var configKey = ((EllaLio.ConfigData.ClientConfigDataLoader)GameManager.Instance.ConfigDataLoader).
                    GetConfigDataStringTable(105).ValueStrKey;
                var chShipMoveCmdStateNotice = stringTableManager.GetStringInDefaultStringTable(configKey);
                m_solarSystemUITask.m_noticeUITask.ShowShipMoveCmdState(chShipMoveCmdStateNotice);
                PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_BeginAutoFight);
            }
            else
            {
                var configKey = ((EllaLio.ConfigData.ClientConfigDataLoader)GameManager.Instance.ConfigDataLoader).
                    GetConfigDataStringTable(106).ValueStrKey;
                var chTipWindow = stringTableManager.GetStringInDefaultStringTable(configKey);
                TipWindowUITask.ShowTipWindow(chTipWindow);
                PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_StopAutoFight);
            }
        }
        /// <summary>
        /// Fires the super weapon at the target selected in the UI, or with target id 0 if none is
        /// selected. It does nothing when the ship has no super weapon group.
        /// </summary>
        private void OnUISuperWeaponEquipAttackTargetShip()
        {
            LBSuperWeaponEquipGroupBase superWeaponEquipInfo = m_selfShipClientObj.GetLBInSpaceWeaponEquip().GetSuperWeaponEquipGroup();
            if (superWeaponEquipInfo == null)
                return;

            var currSelectedTargetItemUIInfo = m_solarSystemUITask.GetCurrSelectedTargetItemUIInfo();
            // A missing selection is passed on as id 0, so the launch check decides whether a
            // targetless launch is allowed.
            uint targetId = currSelectedTargetItemUIInfo == null ? 0 : currSelectedTargetItemUIInfo.GetObjectID();
            int errCode;

            // The trailing true is passed to the launch check. On failure the error tip is always
            // shown, and only the ammo, range and energy error codes also play a voice line.
            if (!m_selfShipClientObj.GetLBFireControll().CheckForLaunchSuperWeaponEquipGroup(targetId, out errCode, true))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errCode, true);

                switch ((ErrorCodes)errCode)
                {
                    case ErrorCodes.SpaceShip_Common_EquipBulletNumNotEnough:
                        PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_NotEnoughAmmo);
                        break;
                    case ErrorCodes.SpaceShip_Common_WeaponOutOfShootRange:
                        PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_TargetOutofRange);
                        break;
                    case ErrorCodes.SpaceShip_Common_EquipEnergyNotEnough:
                        PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_NotEnoughEnergy);
                        break;
                    default:
                        break;
                }
                return;
            }

            // The warning check runs only with a selected target, using its ShipInfo. Without a
            // selection the launch proceeds without a prompt.
            if (currSelectedTargetItemUIInfo != null && CheckIsShowAttackWarningBox(currSelectedTargetItemUIInfo.ShipInfo, superWeaponEquipInfo, OnUISuperWeaponEquipAttackTargetShipImp))
                return;

            OnUISuperWeaponEquipAttackTargetShipImp();
        }
        /// <summary>
        /// Dispatches a weapon or equipment slot button. Each kind runs its own launch check,
        /// optional warning dialog and send step. While jumping, the handler only stops the
        /// repeatable user guide.
        /// </summary>
        private void OnUIWeaponEquipButtonClick(SolarSystemUITask.WeaponEquipGroupItemUIInfo weaponEquipInfo)
        {
            // The jump test here uses PlayerContext.SelfShip, whereas the normal attack handler
            // uses m_selfShipClientObj.
            if (this.PlayerContext.SelfShip.IsInJumping())
            {
                m_solarSystemUITask.StopRepeatableUserGuide();
                return;
            }

            // The attack target depends on whether the group is hostile, so hostile and helpful
            // groups can aim at different selections.
            if (weaponEquipInfo.IsWeaponGroup())
            {
                ILBSpaceTarget weaponEquipTarget = m_solarSystemUITask.GetCurrWeaponEquipAttackTarget(weaponEquipInfo.IsHostile());
                int errCode;
                if (!m_selfShipClientObj.GetLBFireControll().CheckForLaunchWeaponGroup(weaponEquipInfo.GetWeaponGroup(), weaponEquipTarget, out errCode))
                {
                    Debug.Log("<color=red>OnUIWeaponButtonClickImp errCode = </color>" + errCode);
                    TipWindowUITask.ShowTipWindowWithErrorCode(errCode, true);

                    switch ((ErrorCodes)errCode)
                    {
                        case ErrorCodes.SpaceShip_Common_EquipBulletNumNotEnough:
                            PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_NotEnoughAmmo);
                            break;
                        case ErrorCodes.SpaceShip_Common_WeaponOutOfShootRange:
                            PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_TargetOutofRange);
                            break;
                        case ErrorCodes.SpaceShip_Common_EquipEnergyNotEnough:
                            PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_NotEnoughEnergy);
                            break;
                        default:
                            break;
                    }

                    return;
                }
                // When a dialog is shown, the send is deferred to the callback, which captures the
                // same info and target resolved here.
                if (CheckIsShowAttackWarningBox(weaponEquipTarget, weaponEquipInfo.GetWeaponGroup(), () => OnUIWeaponButtonClickImp(weaponEquipInfo, weaponEquipTarget)))
                    return;

                OnUIWeaponButtonClickImp(weaponEquipInfo, weaponEquipTarget);
            }
            else if (weaponEquipInfo.IsEquipGroup())
            {
                // Equipment failures give voice feedback only for low energy, and unlike weapon
                // failures they also stop the repeatable user guide.
                ILBSpaceTarget weaponEquipTarget = m_solarSystemUITask.GetCurrWeaponEquipAttackTarget(weaponEquipInfo.IsHostile());
                int errCode;
                if (!m_selfShipClientObj.GetLBFireControll().CheckForLaunchEquipGroup(weaponEquipInfo.GetEquipGroup(), weaponEquipTarget, out errCode))
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errCode, true);
                    // Only low energy has a voice line here; every other error code shows just the
                    // tip.
                    switch ((ErrorCodes)errCode)
                    {
                        case ErrorCodes.SpaceShip_Common_EquipEnergyNotEnough:
                            PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_NotEnoughEnergy);
                            break;
                    }
                    m_solarSystemUITask.StopRepeatableUserGuide();
                    return;
                }

                if (CheckIsShowAttackWarningBox(weaponEquipTarget, weaponEquipInfo.GetEquipGroup(), () => OnUIEquipButtonClickImp(weaponEquipInfo, weaponEquipTarget)))
                    return;

                OnUIEquipButtonClickImp(weaponEquipInfo, weaponEquipTarget);
            }
        }
        /// <summary>
        /// Sends an equipment use request. Signal-type equipment is refused in wormhole systems and
        /// when an unexpired signal of the same type exists in the current system. Every early exit
        /// stops the repeatable user guide.
        /// </summary>
        void OnUIEquipButtonClickImp(SolarSystemUITask.WeaponEquipGroupItemUIInfo weaponEquipInfo, ILBSpaceTarget target)
        {
            if (!this.PlayerContext.CheckOprationTimeInSpace(true))
            {
                m_solarSystemUITask.StopRepeatableUserGuide();
                return;
            }

            LogicBlockSpaceSignalBase logicBlockSignal = this.PlayerContext.GetLBSpaceSignal();

            SignalType signalType = logicBlockSignal.MapEquipTypeToSignalType(weaponEquipInfo.GetStaticWeaponEquipInfo().GetEquipType());
            // Equipment whose type maps to INVALID is not a signal device and skips both signal
            // checks.
            if (signalType != SignalType.INVALID)
            {
                // This wormhole test reads m_GDBSolarSystemInfo, while EnterMotherShipStationImpl
                // reads PlayerContext.CurrSolarSystemInfo.
                if (m_GDBSolarSystemInfo.SolarsystemType == (int)GESolarSystemType.GESolarSystemType_WormHoleSolarSystem)
                {
                    m_solarSystemUITask.StopRepeatableUserGuide();
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.TheSolarSystemCannotSendSignal, true);
                    return;
                }

                List<SignalInfo> spaceSignalInfos = logicBlockSignal.GetSpaceSignalListBySolarSystemId(this.PlayerContext.CurrSolarSystemId);
                // This refusal applies only when the system's signal list is non-null and not empty.
                if (spaceSignalInfos != null && spaceSignalInfos.Count > 0 &&
                    logicBlockSignal.CheckSpaceSignalNotExpiredBySolarSystemId(this.PlayerContext.CurrSolarSystemId, signalType))

                {
                    m_solarSystemUITask.StopRepeatableUserGuide();
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.CannotEditSignalInSameTypeSignalExist, true);
                    return;
                }
            }

            // The target object id is 0 when there is no target. The group index and slot type
            // both come from the static equip info.
            bool rt = this.PlayerContext.SendEquipUseReq(weaponEquipInfo.GetStaticWeaponEquipInfo().GetGroupIndex(),
                                           target == null ? 0 : target.GetObjectId(),
                                           weaponEquipInfo.GetStaticWeaponEquipInfo().GetSlotType());
            // A false send result is treated as a lost connection, so the relogin UI is started.
            if (!rt)
            {
                m_solarSystemUITask.StopRepeatableUserGuide();
                StartReloginUITask();
            }
        }

        /// <summary>
        /// Sends the weapon group use request after the operation-time check, with target id 0 if
        /// there is none. A false result starts relogin.
        /// </summary>
        private void OnUIWeaponButtonClickImp(SolarSystemUITask.WeaponEquipGroupItemUIInfo weaponEquipInfo, ILBSpaceTarget target)
        {
            if (!this.PlayerContext.CheckOprationTimeInSpace(true))
                return;

            bool rt = this.PlayerContext.SendWeaponUseReq(weaponEquipInfo.GetStaticWeaponEquipInfo().GetGroupIndex(), target == null ? 0 : target.GetObjectId());
            if (!rt)
            {
                StartReloginUITask();
            }
        }

        /// <summary>
        /// Runs directly or as a confirmation callback. It reads the selected target again at run
        /// time instead of using the id captured before a dialog.
        /// </summary>
        void OnUISuperWeaponEquipAttackTargetShipImp()
        {
            if (!this.PlayerContext.CheckOprationTimeInSpace(true))
                return;

            Debug.LogWarning("攻击前犯罪行为检测2");
            // If the selection changed while a prompt was open, the newly selected target is the
            // one attacked.
            var currSelectedTargetItemUIInfo = m_solarSystemUITask.GetCurrSelectedTargetItemUIInfo();
            uint targetId = currSelectedTargetItemUIInfo == null ? 0 : currSelectedTargetItemUIInfo.GetObjectID();
            bool rt = this.PlayerContext.SendSuperWeaponReq(targetId);
            if (!rt)
            {
                StartReloginUITask();
            }


        }

        /// <summary>
        /// Confirmation callback for a normal attack. It repeats the jump check, target resolution
        /// and lock check from OnUINormalAttackButtonClick but skips the IFF switch and the warning
        /// dialog, then locks the target.
        /// </summary>
        void OnUINormalAttackLockImp(uint targetId)
        {
            if (m_selfShipClientObj.IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.CannotUseSelfWeaponInJumping, true);
                return;
            }
            // The target is resolved again from targetId, so an object that disappeared during the
            // dialog falls back to automatic selection.
            ClientSpaceObject clientSpcaeObject = this.PlayerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceObject>(targetId);
            ILBSpaceTarget attackTarget = clientSpcaeObject as ILBSpaceTarget;
            if (attackTarget == null)
            {
                attackTarget = this.PlayerContext.SelfShip.GetLBTargetSelect().GetAttackableEnemyByPriority();
                if (attackTarget == null)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.NoTarget, true);
                    return;
                }
            }

            LogicBlockShipCompFireControllBase fireControll = m_selfShipClientObj.GetLBFireControll();
            int errCode;
            if (!fireControll.CheckLockTarget(attackTarget, out errCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errCode, true);
                return;
            }

            if (!this.PlayerContext.CheckOprationTimeInSpace(true))
                return;

            SendSelfPlayerSpaceShipLockTargetReq(attackTarget as ClientSpaceObject);
            PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_LockTarget);
        }

        /// <summary>
        /// The selection is always stored. The camera follows it only in the Normal watch state, so
        /// other watch states keep their current trace target.
        /// </summary>
        void OnUISelectedObject(SpaceObjectType objType, uint objId)
        {
            m_selectedObjType = objType;
            m_selectedObjId = objId;

            if (m_currWatchState == SolarSystemShipCameraWatchState.Normal)
            {
                SetCameraTraceTarget(objType, objId);
            }
        }

        /// <summary>
        /// Toggles between watching the given object and watching the player's own ship, and
        /// updates the watch button to match. Nothing changes while the ship is jumping.
        /// </summary>
        protected void OnCameraWatchTarget(SpaceObjectType objType, uint objId)
        {
            if (m_selfShipClientObj.SimObject.IsJumping())
                return;

            // When watching self, the camera switches to the target and the button shows the
            // watching state; otherwise it returns to self.
            if (m_isCameraWatchSelf)
            {
                SetCameraWatchTarget(objType, objId);
                m_solarSystemUITask.SetWatchButtonState(true);

            }
            else
            {
                SetCameraWatchSelf();
                m_solarSystemUITask.SetWatchButtonState(false);
            }
        }

        /// <summary>
        /// Each HUD button press moves the camera to the next watch state.
        /// </summary>
        void OnHUDButtonClick()
        {
            SetCameraToNextWatchState();
        }

        /// <summary>
        /// Confirming the scene-leave notice sends the ship back to the nearest space station.
        /// </summary>
        void OnSceneLeaveNotifyComfirm()
        {
            BackToNearestSpaceStation();
        }

        #region 攻击警告弹框
        /// <summary>
        /// Returns true when a dialog was shown and the action is deferred to callBack, and false
        /// when the caller should act now. Crime and Friendly pass callBack straight to the dialog,
        /// while Both chains a crime prompt and then a friendly-attack message box before calling
        /// it.
        /// </summary>
        protected bool CheckIsShowAttackWarningBox(ILBSpaceTarget currSelectedTarget, LBInSpaceWeaponEquipGroupBase weaponEquipInfo, Action callBack)
        {
            bool isRangeAttack;
            switch (CheckAttackState(currSelectedTarget, weaponEquipInfo, out isRangeAttack))
            {

                // Both is only reached for targeted attacks, where isRangeAttack is false, so
                // passing a literal false matches what the Crime case would pass.
                case WeaponEquipAttackPromptType.Both:
                    CrimePromptUITask.ShowCrimePrompt(() =>
                    {
                        MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AttemptAttackFriendTip),
                        () =>
                        {
                            if (callBack != null)
                                callBack();
                        }, null);
                    }, false);
                    return true;
                case WeaponEquipAttackPromptType.Crime:
                    // The range flag lets the crime prompt tell an area launch apart from a
                    // targeted one.
                    CrimePromptUITask.ShowCrimePrompt(callBack, isRangeAttack);
                    return true;
                case WeaponEquipAttackPromptType.Friendly:
                    MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AttemptAttackFriendTip), callBack, null);
                    return true;
                case WeaponEquipAttackPromptType.None:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Classifies the warning needed before a launch. A range attack by a hostile group gives
        /// Crime if any attackable enemy or neutral in range is not a legal target, and None
        /// otherwise. Non-hostile groups and a null target give None. Targeted hostile attacks
        /// combine the friendly, legality and prompt-setting checks below.
        /// </summary>
        protected WeaponEquipAttackPromptType CheckAttackState(ILBSpaceTarget currSelectedTarget, LBInSpaceWeaponEquipGroupBase weaponEquipInfo, out bool isRangeAttack)
        {
            // A group that does not need a target at launch counts as a range attack.
            isRangeAttack = !weaponEquipInfo.IsNeedTargetOnLaunch();
            var isHostile = weaponEquipInfo.IsHostile();
            // A range group that is not hostile falls through and then returns None at the
            // isHostile check.
            if (isRangeAttack)
            {
                if (isHostile)
                {
                    if (weaponEquipInfo.IsOrdinaryEquip())
                    {
                        List<ILBSpaceTarget> enemyOrNeutrals = ((LBEquipGroupBase)weaponEquipInfo).GetAllAttackableEnemyOrNeutral();
                        foreach (var enemyOrNeutral in enemyOrNeutrals)
                        {
                            if (!m_selfShipClientObj.GetLBPVP().Islegal4AttackTarget(enemyOrNeutral))
                                return WeaponEquipAttackPromptType.Crime;
                        }
                    }
                    if (weaponEquipInfo.IsSuperEquip())
                    {

                        List<ILBSpaceTarget> enemyOrNeutrals = ((LBSuperWeaponEquipGroupBase)weaponEquipInfo).GetAllAttackableEnemyOrNeutral();
                        foreach (var enemyOrNeutral in enemyOrNeutrals)
                        {
                            if (!m_selfShipClientObj.GetLBPVP().Islegal4AttackTarget(enemyOrNeutral))
                                return WeaponEquipAttackPromptType.Crime;
                        }
                    }
                    return WeaponEquipAttackPromptType.None;
                }
            }

            // Helpful groups never need a warning, whatever the target.
            if (!isHostile)
            {
                return WeaponEquipAttackPromptType.None;
            }

            // A targeted hostile launch with no selection has nothing to classify, so no dialog is
            // shown.
            if (currSelectedTarget == null)
            {
                return WeaponEquipAttackPromptType.None;
            }
            //判断攻击的目标是否属于 非犯罪目标
            var isCanAttackTargetNoCrime = m_selfShipClientObj.GetLBPVP().Islegal4AttackTarget(currSelectedTarget);
            // Without a client diplomacy block the target is treated as not friendly.
            var isFriendlyTarget = false;
            var LBDiplomacyClient = this.PlayerContext.GetLBDiplomacy() as LogicBlockDiplomacyClient;
            if (LBDiplomacyClient != null)
                isFriendlyTarget = LBDiplomacyClient.GetTargetListViewStateForTargetInView(currSelectedTarget.GetObjectId()) == TargetListViewState.DiplomacyFriendly;

            var isEnablePromptFlag = this.PlayerContext.GetLBUserSetting().GetIllegalAttackPromptState();
            // A friendly target gives Friendly when the attack is legal or the illegal-attack
            // prompt is off. For example, legal true and prompt on gives Friendly.
            if (isFriendlyTarget)
            {
                if (isCanAttackTargetNoCrime || !isEnablePromptFlag)
                    return WeaponEquipAttackPromptType.Friendly;
            }
            // Reached only for a friendly target that is illegal to attack with the prompt on,
            // which gives Both. For example, legal false and prompt on gives Both.
            if (isFriendlyTarget)
                return WeaponEquipAttackPromptType.Both;
            // For a target that is not friendly, an illegal attack warns only when the prompt
            // setting is on, so legal false and prompt off gives None.
            if (!isCanAttackTargetNoCrime)
            {
                if (isEnablePromptFlag)
                    return WeaponEquipAttackPromptType.Crime;
            }
            return WeaponEquipAttackPromptType.None;
        }
        #endregion
    }
}
