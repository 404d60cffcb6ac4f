/*
 * Reacts to events from the client ship simulation, arriving through the two listener interfaces:
 * hits, damage-over-time buffs, buffs attached and detached, jump phases, drop-box pickups,
 * item-store additions and NPC animation cues. Hits, damage-over-time and jumps update the
 * player's sail report. Damage counts only when the own ship is the target or the source. Jump
 * distance runs from the location stored in OnStartJumping to the own ship's location in
 * OnJumpEnd, and m_isKeepZOffSetOnJumpingEnd carries the camera choice across the same two calls.
 * Buff and NPC effects whose ship view is not created yet are pushed to queue lists; otherwise
 * their resource paths are collected and the visible change is set as the update action of a
 * pipeline context. Several listener methods have empty bodies.
 */
namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.ClientSolarSystemNs;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.ProjectX.Runtime.UI;
    using Dest.Math;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public partial class SolarSystemTask : MapSceneTaskBase, EllaLio.ProjectX.ClientSolarSystemNs.IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        public void OnSyncEventOnHit(ClientSpaceShip ship, LBSyncEventOnHitInfo hitInfo)
        {
            // Damage is counted before the display setting is read, so the sail report totals grow
            // even when damage text is turned off.
            this.CountDamageInfoFromOnHit(ship, hitInfo);
            if (this.PlayerContext.GetLBUserSetting().GetDamageTextDisplayState())
            {
                // This test compares object references, while the tests below compare ObjId. When
                // the own ship is hit outside a fight, the early return skips both the damage text
                // and the camera shake.
                if ((ship == this.m_selfShipClientObj) && !ship.GetLBFireControll().IsInFight())
                {
                    return;
                }
                // Damage text appears when the own ship is either the target or the source of the
                // hit, so hits between two other ships show nothing.
                if ((this.m_selfShipClientObj.ObjId == ship.ObjId) || (this.m_selfShipClientObj.ObjId == hitInfo.m_srcObjId))
                {
                    this.m_hudLayerCtrl.AddDamageCountText(ship.ObjId, hitInfo);
                }
                // The camera shakes only when the own ship takes the hit, never when it deals it.
                // The strength passed in is derived from the hit's damage.
                if (this.m_selfShipClientObj.ObjId == ship.ObjId)
                {
                    this.m_shipLayerCtrl.m_shipCameraOperationCtrl.StartOnHitCameraShake(GetCameraShakeProbabilityWithDamage(hitInfo.GetDamage()));
                }
            }
        }

        /// <summary>
        /// The two checks are independent. If the own ship's id is both the target and the source,
        /// the same damage is added to both the suffered and the caused totals.
        /// </summary>
        protected void CountDamageInfoFromOnHit(ClientSpaceShip ship, LBSyncEventOnHitInfo hitInfo)
        {
            LogicBlockSailReportClient lBSailReport = this.PlayerContext.GetLBSailReport();
            if (ship.ObjId == this.m_selfShipClientObj.ObjId)
            {
                lBSailReport.AddTotalSufferDamage(hitInfo.GetDamage());
            }
            if (hitInfo.m_srcObjId == this.m_selfShipClientObj.ObjId)
            {
                lBSailReport.AddTotalCasueDamage(hitInfo.GetDamage());
            }
        }

        public void OnSyncEventBufDotDamage(ClientSpaceShip ship, uint srcObjectId, ulong bufInstance, float value, BufType bufType)
        {
            // Only shield and armor damage-over-time buffs reach the sail report. Every other buff
            // type is ignored here.
            if ((bufType == BufType.BufType_DOTShield) || (bufType == BufType.BufType_DOTArmor))
            {
                this.CountDamageInfoFromBufDotDamge(ship, srcObjectId, value);
            }
        }

        /// <summary>
        /// Counts the same way as CountDamageInfoFromOnHit, but uses the raw tick value passed in
        /// instead of a hit record.
        /// </summary>
        protected void CountDamageInfoFromBufDotDamge(ClientSpaceShip ship, uint srcObjectId, float value)
        {
            LogicBlockSailReportClient lBSailReport = this.PlayerContext.GetLBSailReport();
            if (ship.ObjId == this.m_selfShipClientObj.ObjId)
            {
                lBSailReport.AddTotalSufferDamage(value);
            }
            if (srcObjectId == this.m_selfShipClientObj.ObjId)
            {
                lBSailReport.AddTotalCasueDamage(value);
            }
        }

        public void OnWeaponLaunch(LBInSpaceWeaponEquipGroupBase weapon, LBSpaceProcessWeaponLaunchBase process)
        {
        }

        public void OnShipBuffAttached(ClientSpaceShip ship, LBBufBase buf, ILBBufSource bufSource)
        {
            // The view counts as pending when the target ship has no controller or has not
            // finished creating it. For a fight buff it is also pending when a nonzero source id
            // has no finished controller. A source id of 0 needs no source ship.
            bool isViewPending = false;
            SpaceShipController controller = this.m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if ((controller == null) || !controller.IsCreateCompleted())
            {
                isViewPending = true;
            }
            SpaceShipController buffSourceShip = null;
            LBShipFightBuf fightBuf = buf as LBShipFightBuf;
            if (fightBuf != null)
            {
                buffSourceShip = this.m_shipLayerCtrl.GetSpaceObjectById(fightBuf.SrcTargetObjId) as SpaceShipController;
                if ((fightBuf.SrcTargetObjId != 0) && ((buffSourceShip == null) || !buffSourceShip.IsCreateCompleted()))
                {
                    isViewPending = true;
                }
            }
            if (isViewPending)
            {
                // While pending, the buff and its source go to the queue list unchanged, and no
                // effect or animation is started in this call.
                this.PushShipBuffToQueueList(ship, buf, bufSource);
            }
            else
            {
                // For a guild flag ship, a super-weapon loop animation buff sets the remaining
                // auto-try count to 30 before the first try to start the loop animation.
                if ((buf.GetBufType() == BufType.BufType_ShipAnimation) && ship.IsGuildFlagShip())
                {
                    LBBufShipAnimation animation = buf as LBBufShipAnimation;
                    ShipAnimationType shipAnimationType = animation.GetShipAnimationType();
                    if (shipAnimationType == ShipAnimationType.SuperWeaponEquipLoop)
                    {
                        this.m_restAutoTryStartFlagShipLoopAnimCount = 30;
                        this.TryStartFlagShipLoopAnim(ship.ObjId);
                    }
                }
                // Creating the effect is gated by IsCreateSpaceEffect. The buff's dynamic resource
                // paths are collected first, and the attach runs only as the pipeline's update
                // action. The closure captures buffSourceShip, which stays null for buffs that are
                // not fight buffs.
                if (this.IsCreateSpaceEffect(controller, null, EffectImportantLevel.Normal))
                {
                    ShipBuffEffectController shipBuffEffectCtrl = controller.GetShipBuffEffectCtrl();
                    if (shipBuffEffectCtrl != null)
                    {
                        List<string> allDetial = new List<string>();
                        shipBuffEffectCtrl.CollectAllDynamicResPathByBuffInfo(buf, allDetial);
                        SolarSystemTask.SolarSystemTaskUpdatePipeLineCtx pipeLineCtx = this.CreateCustomPipeCtx(allDetial);
                        pipeLineCtx.m_updateViewAction = () => {
                            shipBuffEffectCtrl.AttachShipBuff(buf, buffSourceShip);
                        };
                        this.StartUpdatePipeLine(pipeLineCtx);
                    }
                }
            }
        }

        public void OnShipBuffDetached(ClientSpaceShip ship, LBBufBase buf)
        {
            // If the ship has no controller, nothing is detached here and nothing is removed from
            // the pending buff queue.
            SpaceShipController spaceObjectById = this.m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (spaceObjectById != null)
            {
                ShipBuffEffectController shipBuffEffectCtrl = spaceObjectById.GetShipBuffEffectCtrl();
                if (shipBuffEffectCtrl != null)
                {
                    shipBuffEffectCtrl.DetachShipBuff(buf.InstanceId);
                }
                // When a flag ship's super-weapon loop buff ends, the end trigger plays. The loop
                // sound is swapped for the end sound using the config of the own ship's super
                // equip group, and both sounds are skipped when that group is null.
                LBBufShipAnimation animation = buf as LBBufShipAnimation;
                if ((animation != null) && ship.IsGuildFlagShip())
                {
                    ShipAnimationType shipAnimationType = animation.GetShipAnimationType();
                    if (shipAnimationType == ShipAnimationType.SuperWeaponEquipLoop)
                    {
                        spaceObjectById.StartPlayShipAnimation(SuperEquipEndAnimTriggerName, true, true);
                        LBSuperEquipGroupBase superEquipGroup = this.m_selfShipClientObj.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
                        if (superEquipGroup != null)
                        {
                            this.StopSound4FlagShip(spaceObjectById, "Loop", superEquipGroup.GetConfInfo());
                            this.PlaySound4FlagShip(spaceObjectById, "End", superEquipGroup.GetConfInfo());
                        }
                    }
                }
            }
        }

        public void OnShipBuffAttachedFromWormhole(ClientSpaceShip ship, LBBufBase buf, bool isContinueBuf)
        {
        }

        public void OnSuperWeaponAttackable(bool hasTarget)
        {
        }

        public void OnSyncMoveState(ClientSpaceShip ship, EllaLio.ProjectX.SimSolarSystemNs.SimSpaceShip.MoveCmd cmd)
        {
        }

        public void OnJumpPrepare(ClientSpaceShip ship)
        {
            // The jump-prepare voice plays only for the own ship, and other ships' prepare events
            // are ignored.
            if (ship == this.m_selfShipClientObj)
            {
                PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_JumpPrepare, 1f);
            }
        }

        public void OnJumpPrepareEnd(ClientSpaceShip ship, bool isJumpingEnable)
        {
        }

        public void OnStartJumping(ClientSpaceShip ship)
        {
            // A jump that starts while the task's resources still load finds no ship layer yet: it
            // goes on as for a ship with no view, whose tunnel the view's tick shows once loaded.
            SpaceShipController spaceObjectById = this.m_shipLayerCtrl == null ? null : this.m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (spaceObjectById != null)
            {
                // Every ship with a view enters the low-speed jump visuals. Camera and sound
                // changes follow only for the own ship, and only while no scene animation runs.
                spaceObjectById.EnterLowSpeedJump();
                if ((this.m_currSceneAnimation == null) && (ship == this.m_selfShipClientObj))
                {
                    this.ShowTacticalViewLine(false, false, 0f, 0f);
                    // The Z offset is kept at jump end only when the camera is not counting down
                    // after a manual operation. OnJumpEnd reads this flag.
                    this.m_isKeepZOffSetOnJumpingEnd = !this.m_shipLayerCtrl.m_cameraInputCtrl.IsCameraManualOperationCountDown();
                    this.m_currWatchState = SolarSystemShipCameraWatchState.Normal;
                    this.m_shipLayerCtrl.m_cameraInputCtrl.LockScale = false;
                    this.m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = false;
                    // The camera is unlocked for scale and rotation before it moves to the jump
                    // view, so the jump view can set both.
                    this.m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraToJumpView(this.m_selfShipCtrl, 1.5f);
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_JumpStartAudioResFullPath, null, 1f);
                    PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_StartJump, 1f);
                }
                // The jump count rises only for the own ship, and only when that ship has a view
                // controller, because this check sits inside the controller test.
                if (this.m_selfShipClientObj == ship)
                {
                    LogicBlockSailReportClient lBSailReport = this.PlayerContext.GetLBSailReport();
                    lBSailReport.AddTotalJumpCount();
                }
                // OnJumpEnd measures the flown distance from this stored point.
                this.m_jumpStartLocation = this.m_selfShipClientObj.GetLocation();
            }
        }

        public void OnEnterHighSpeedJumping(ClientSpaceShip ship)
        {
        }

        public void OnLeaveHighSpeedJumping(ClientSpaceShip ship)
        {
            // The end-of-jump sounds play when leaving high speed, not in OnJumpEnd, and only for
            // the own ship with no scene animation running.
            if ((this.m_currSceneAnimation == null) && (ship == this.m_selfShipClientObj))
            {
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_JumpEndAudioResFullPath, null, 1f);
                PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_EndJump, 1f);
            }
        }

        public void OnJumpEnd(ClientSpaceShip ship)
        {
            // The camera goes back to watching the own ship unless it is in the scene-animation
            // state. The keep-Z flag stored at jump start is passed for both Z-offset arguments.
            if ((this.m_shipLayerCtrl.m_shipCameraOperationCtrl.CurrCameraState != SolarSystemCameraOperationController.SolarSystemCameraState.SceneAnimation) && (ship == this.m_selfShipClientObj))
            {
                this.m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraWatchSelf(this.m_selfShipCtrl, this.m_isKeepZOffSetOnJumpingEnd, false, EnterSolarSystemType.FromSpace, this.m_isKeepZOffSetOnJumpingEnd, null);
            }
            // The distance always runs from the stored start point to the own ship's current
            // location, and it is added to the total only when the own ship ended its jump.
            if (ship == this.m_selfShipClientObj)
            {
                double flyDistance = Vector3D.DistanceEx(this.m_selfShipClientObj.Location, this.m_jumpStartLocation);
                LogicBlockSailReportClient lBSailReport = this.PlayerContext.GetLBSailReport();
                lBSailReport.AddTotalFlyDistance(flyDistance);
            }
        }

        public void OnMovementCompleteExceptJumping(ClientSpaceShip ship, EllaLio.ProjectX.SimSolarSystemNs.SimSpaceShip.MoveCmd cmd)
        {
        }

        public void OnArroundTargetMovementModuleStartToCloseToTarget(ClientSpaceShip ship, double radius, uint targetObjId)
        {
        }

        public void OnArroundTargetMovementModuleStartToArroundToTarget(ClientSpaceShip ship, double radius, uint targetObjId)
        {
        }

        protected void OnPickDropBoxStartImp(ClientSpaceShip ship, ILBSpaceDropBox dropBox, float time)
        {
        }

        public void OnPickDropBoxStart(ClientSpaceShip ship, ILBSpaceDropBox dropBox, float time)
        {
            ILBSpaceDropBox oldDropBox = dropBox;
            // Work is delayed by one tick, and both controllers are looked up inside the delegate.
            // The ship and the drop box must both have controllers by then, or no loot effect
            // plays.
            this.ExecAfterTicks(delegate {
                EllaLio.ProjectX.Runtime.SolarSystem.SpaceShipController spaceObjectById = this.m_shipLayerCtrl.GetSpaceObjectById(ship.GetObjectId()) as EllaLio.ProjectX.Runtime.SolarSystem.SpaceShipController;
                if (spaceObjectById != null)
                {
                    SpaceDropBoxController dropBoxController = this.m_shipLayerCtrl.GetSpaceObjectById(oldDropBox.GetObjId()) as SpaceDropBoxController;
                    if (dropBoxController != null)
                    {
                        if (this.IsCreateSpaceEffect(spaceObjectById, null, EffectImportantLevel.Normal))
                        {
                            List<string> allDetial = new List<string>();
                            ShipEffectController shipEffectCtrl = spaceObjectById.GetShipEffectCtrl();
                            shipEffectCtrl.CollectAllDynamicResPathByEffectName("StandardFX_ABS/NpcInteraction/Loot_Pfb", allDetial);
                            SolarSystemTask.SolarSystemTaskUpdatePipeLineCtx pipeLineCtx = this.CreateCustomPipeCtx(allDetial);
                            // The same effect path is used to collect resources and to play the
                            // effect. The pickup time passes through as the loop channel's time,
                            // and the drop box controller is its other end.
                            pipeLineCtx.m_updateViewAction = () => shipEffectCtrl.PlayCommonLoopChannelEffect("StandardFX_ABS/NpcInteraction/Loot_Pfb", dropBoxController, time);
                            this.StartUpdatePipeLine(pipeLineCtx);
                        }
                    }
                }
            } , 1UL);
        }

        public void OnPickDropBoxEnd(ClientSpaceShip ship, ILBSpaceDropBox dropBox, List<ShipStoreItemInfo> itemList)
        {
            // Only the own ship's pickups produce feedback. Each picked item shows a tip and a
            // chat line, and it also shows the obtain effect when the solar system UI is visible.
            if (ship == this.m_selfShipClientObj)
            {
                string pickSuccessFormat = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess, new object[0]);
                string dropItemAnnouncementFormat = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MsgAnnouncement_DropItemGet, new object[0]);
                foreach (ShipStoreItemInfo info in itemList)
                {
                    string msg = SolarSystemUIHelper.GetDropBoxItemDescStr(info.m_itemInfo.m_type, info.m_itemInfo.m_configId, info.m_itemInfo.m_count);
                    TipWindowUITask.ShowTipWindow(string.Format(pickSuccessFormat, msg));
                    if (this.m_solarSystemUITask.IsVisible)
                    {
                        ItemObtainEffectUITask.ShowItemObtainEffectUITask(info.m_itemInfo.m_type, info.m_itemInfo.m_configId, new Action(this.m_solarSystemUITask.ShowShipItemStoreGetItemEffect));
                    }
                    ChatUIHelper.AddMsgToChat(string.Format(dropItemAnnouncementFormat, msg), ChatChannel.Sys);
                }
                string pickFailFormat = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemFail, new object[0]);
                // After the successes, every item the drop box returns for this player's game user
                // id is reported with the fail format. A null list shows nothing.
                List<ItemInfo> dropItemList4Player = dropBox.GetDropItemList4Player(this.PlayerContext.m_gameUserId);
                if (dropItemList4Player != null)
                {
                    foreach (ItemInfo dropItem in dropItemList4Player)
                    {
                        string failTip = string.Format(pickFailFormat, SolarSystemUIHelper.GetDropBoxItemDescStr(dropItem.m_type, dropItem.m_configId, dropItem.m_count));
                        TipWindowUITask.ShowTipWindow(failTip);
                    }
                }
            }
        }

        public void OnShipItemStoreAddItem(List<ShipStoreItemInfo> itemList)
        {
            // Holds the config id of the last ship-type item in the list, and 0 means no ship was
            // received. For items [ship 101, module, ship 205] it ends as 205, so only one
            // new-ship sequence starts.
            int newShipConfigId = 0;
            string pickSuccessFormat = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess, new object[0]);
            foreach (ShipStoreItemInfo info in itemList)
            {
                string tipText = string.Format(pickSuccessFormat, SolarSystemUIHelper.GetDropBoxItemDescStr(info.m_itemInfo.m_type, info.m_itemInfo.m_configId, info.m_itemInfo.m_count));
                TipWindowUITask.ShowTipWindow(tipText);
                // Unlike drop-box pickup, the chat line here reuses the success tip text instead
                // of a separate announcement format.
                ChatUIHelper.AddMsgToChat(tipText, ChatChannel.Sys);
                if (this.m_solarSystemUITask.IsVisible)
                {
                    ItemObtainEffectUITask.ShowItemObtainEffectUITask(info.m_itemInfo.m_type, info.m_itemInfo.m_configId, new Action(this.m_solarSystemUITask.ShowShipItemStoreGetItemEffect));
                }
                if (info.m_itemInfo.m_type == StoreItemType.StoreItemType_Ship)
                {
                    newShipConfigId = info.m_itemInfo.m_configId;
                }
            }
            if (newShipConfigId != 0)
            {
                CommonUIUtil.StartNewShipGetActionQueue(newShipConfigId);
            }
        }

        public void OnShipItemStoreRemoveITem(List<ShipStoreItemInfo> itemList)
        {
        }

        public void OnDropBoxEnterView(ClientSpaceShip ship, ILBSpaceDropBox dropBox)
        {
        }

        public void OnDropBoxLeaveView(ClientSpaceShip ship, ILBSpaceDropBox dropBox)
        {
        }

        public void OnNPCShipAnimEffect(ClientSpaceShip ship, NpcShipAnimEffectType effect, uint startTime, uint endTime, int openParam = 1)
        {
            SpaceShipController spaceObjectById = this.m_shipLayerCtrl.GetSpaceObjectById(ship.GetLBSpaceObject().GetObjectId()) as SpaceShipController;
            // Cues for a ship without a finished view are queued with all their arguments,
            // including openParam. Effect types not matched below do nothing.
            if ((spaceObjectById == null) || !spaceObjectById.IsCreateCompleted())
            {
                this.PushNPCShipAnimEffectToQueueList(ship, effect, startTime, endTime, openParam);
            }
            else if (effect == NpcShipAnimEffectType.FakeJumpIn)
            {
                // The three fake jump and fade effects are skipped when the ship has no effect
                // controller.
                if (spaceObjectById.GetShipEffectCtrl() != null)
                {
                    spaceObjectById.GetShipEffectCtrl().PlayNamedEffect(ShipNamedEffectType.ShipNamedEffectType_ShipFakeJumpIn, null);
                }
            }
            else if (effect == NpcShipAnimEffectType.FakeJumpOut)
            {
                if (spaceObjectById.GetShipEffectCtrl() != null)
                {
                    spaceObjectById.GetShipEffectCtrl().PlayNamedEffect(ShipNamedEffectType.ShipNamedEffectType_ShipFakeJumpOut, null);
                }
            }
            else if (effect == NpcShipAnimEffectType.FakeFadeIn4Invisible)
            {
                if (spaceObjectById.GetShipEffectCtrl() != null)
                {
                    spaceObjectById.GetShipEffectCtrl().PlayNamedEffect(ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeIn, null);
                }
            }
            else if (effect == NpcShipAnimEffectType.Custom1)
            {
                // openParam becomes a bool: the default 1 starts the Custom animator parameter as
                // true, and 0 passes false.
                spaceObjectById.StartPlayShipAnimation(SpaceShipController.ShipAnimatorParam_Custom1, openParam != 0, false);
            }
            else if (effect == NpcShipAnimEffectType.Custom2)
            {
                spaceObjectById.StartPlayShipAnimation(SpaceShipController.ShipAnimatorParam_Custom2, openParam != 0, false);
            }
            else if (effect == NpcShipAnimEffectType.Custom3)
            {
                spaceObjectById.StartPlayShipAnimation(SpaceShipController.ShipAnimatorParam_Custom3, openParam != 0, false);
            }
        }

        public void OnNeutralTargetChangeToEnemy(ILBSpaceTarget target)
        {
        }
    }
}
