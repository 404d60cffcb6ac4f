/*
 * Implements the ship and space-object event callbacks for the solar-system UI and turns a few of
 * them into UI updates. Movement callbacks write or clear the ship move-state line in
 * m_noticeUITask. Target callbacks change entries in m_noFriendlyTargetId2UIInfoDict, but only for
 * targets that dictionary already tracks. OnInteractionStart and OnInteractionEnd share
 * m_interactionType, so the start callback has to run first for the end callback to open the jump
 * star map after a teleport-tunnel interaction. Callbacks with empty bodies only satisfy the
 * implemented interfaces.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ConfigData;
using System;
using UnityEngine;
using UnityEngine.Playables;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask : UITaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        #region move event

        public void OnLeaveHighSpeedJumping(ClientSpaceShip ship)
        {
            Debug.Log("OnLeaveHighSpeedJumping:" + ship.GetName());
        }

        public void OnJumpEnd(ClientSpaceShip ship)
        {
            Debug.Log("OnJumpEnd:" + ship.GetName());
            // An empty string clears the move-state text once the jump finishes. m_isJumpEnd is
            // set before the wing-ship buttons are refreshed.
            m_noticeUITask.ShowShipMoveCmdState(string.Empty);
            m_isJumpEnd = true;
            UpdateWingShipButtonState();
        }

        public void OnMovementCompleteExceptJumping(ClientSpaceShip ship, SimSpaceShip.MoveCmd cmd)
        {
            // Only a completed Stop command clears the move-state text. Other command types leave
            // the current text in place.
            switch (cmd.m_type)
            {
                case SimSpaceShip.MoveCmd.CmdType.Stop:
                    // The null check lets a Stop completion arrive before the notice task exists
                    // without throwing.
                    if (m_noticeUITask != null)
                    {
                        m_noticeUITask.ShowShipMoveCmdState(string.Empty);
                    }
                    break;
                default:
                    break;
            }
        }

        public void OnArroundTargetMovementModuleStartToCloseToTarget(ClientSpaceShip ship, double radius, uint targetObjId)
        {
            // The loader is cast to ClientConfigDataLoader to reach the client string-table
            // config. Entry 97 gives a string key, which is resolved through the default string
            // table and shown together with this ship's own name.
            var config = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            var strTblMgr = GameManager.Instance.StringTableManager;

            // The entry id is used as it stands. Only its ValueStrKey is read.
            var tableStrKey = config.GetConfigDataStringTable(97).ValueStrKey;
            var stateName = strTblMgr.GetStringInDefaultStringTable(tableStrKey);
            var name = ship.GetName();

            m_noticeUITask.ShowShipMoveCmdState(stateName, name);
        }

        /// <summary>
        /// Builds a move-state line from string-table entry 96, the target's display name and the
        /// gap between the two hulls. If the target id no longer resolves in the current solar
        /// system, the move-state line is cleared and nothing is shown.
        /// </summary>
        public void OnArroundTargetMovementModuleStartToArroundToTarget(ClientSpaceShip ship, double radius, uint targetObjId)
        {
            var config = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            var strTblMgr = GameManager.Instance.StringTableManager;

            var tableStrKey = config.GetConfigDataStringTable(96).ValueStrKey;
            var stateName = strTblMgr.GetStringInDefaultStringTable(tableStrKey);

            var target = PlayerCtx.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceObject>(targetObjId);
            if (target == null)
            {
                m_noticeUITask.ClearShipMoveCmdState();
                return;
            }

            // The display name starts as the object's own name. A ship target replaces it with its
            // owner's name, and a ClientPlayerSpaceShip target uses the owner name together with
            // the guild code name. A player ship that is not a ClientPlayerSpaceShip keeps
            // GetName(), as does any object that is not a ship.
            var name = target.GetName();

            if (target is ClientSpaceShip targetShip)
            {
                if (targetShip.IsPlayerShip())
                {
                    if (targetShip is ClientPlayerSpaceShip playerShip)
                    {
                        name = CharacterUIHelper.GetPlayerFullName(targetShip.GetLBSpaceObject().GetOwnerName(), playerShip.GetLBGuildInfo().GetGuildCodeName());
                    }
                }
                else
                {
                    name = targetShip.GetLBSpaceObject().GetOwnerName();
                }
            }

            // The orbit radius is measured centre to centre, so both objects' largest radii are
            // taken away to give the surface gap, which cannot go below zero. For example, a
            // radius of 5000 with radii 300 and 1200 gives 3500, and a radius of 1000 gives -500,
            // which is shown as 0.
            radius = Math.Max(radius - ship.GetSpaceObjectRadiusMax() - target.GetSpaceObjectRadiusMax(), 0);
            // The label and the formatted distance are joined by two spaces. The target name is
            // passed separately.
            m_noticeUITask.ShowShipMoveCmdState($"{stateName}  {StringFormatUtil.ConvertDistanceFloatWithUnitToString(radius)}", name);
        }

        #endregion
        #region target event

        public void OnPickDropBoxStart(ClientSpaceShip ship, ILBSpaceDropBox dropBox, float time)
        {
        }

        public void OnPickDropBoxEnd(ClientSpaceShip ship, ILBSpaceDropBox dropBox, List<ShipStoreItemInfo> itemList)
        {
        }

        public void OnShipItemStoreAddItem(List<ShipStoreItemInfo> itemList)
        {
        }

        public void OnShipItemStoreRemoveITem(List<ShipStoreItemInfo> itemList)
        {
        }

        public void OnDropBoxEnterView(ClientSpaceShip ship, ILBSpaceDropBox dropBox)
        {
            // Drop boxes entering the view of any other ship are ignored. Only the player's own
            // ship changes the target list.
            if (ship == SelfShip)
            {
                UpdateTargetListInfluenceEventFlag_OnDropBoxEnterView(dropBox);
            }
        }

        public void OnDropBoxLeaveView(ClientSpaceShip ship, ILBSpaceDropBox dropBox)
        {
        }

        public void OnNPCShipAnimEffect(ClientSpaceShip ship, NpcShipAnimEffectType effect, uint startTime, uint endTime, int openParam)
        {
        }

        public void OnNeutralTargetChangeToEnemy(ILBSpaceTarget target)
        {
            TargetItemUIInfo uiInfo;
            // Targets missing from the non-friendly dictionary are ignored. For tracked ones, the
            // cached IFF state is switched to Enemy before the manipulation-stop handler runs for
            // the same object id.
            if (!m_noFriendlyTargetId2UIInfoDict.TryGetValue(target.GetObjectId(), out uiInfo))
            {
                return;
            }

            uiInfo.IFFStateToSelfShip = IFFState.Enemy;

            UIManipulationStopEvent_OnNeutralTargetChangeToEnemy(target.GetObjectId());
        }

        public void OnInteractionStart(ClientSpaceShip ship, uint targetNpcObjId, uint durationTime)
        {
            // The timestamp and interaction type are reset before the target lookup. If the lookup
            // fails, a later OnInteractionEnd therefore finds None and skips the teleport branch.
            m_interactionStartTime = DateTime.Now;
            m_interactionType = SceneInteractionType.None;
            m_currWaitForInverstigateState = 0; //检视结束/或者交互开始时，重置调查结果
            // The target is always looked up through SelfShip's space context, even when the event
            // is for another ship.
            var targetSpaceObject = SelfShip.GetSpaceCtx().GetSpaceTargetById(targetNpcObjId) as ILBInSpaceShip;

            if (targetSpaceObject == null)
            {
                return;
            }

            if (ship == SelfShip)
            {
                // The message text and the interaction type both come from the target's
                // interaction block. The type is saved so OnInteractionEnd can decide whether to
                // open the star map.
                var text = ((targetSpaceObject.GetLBInteraction() as LogicBlockShipCompInteractionClient).GetSceneInteractionMsg());
                m_interactionType = (targetSpaceObject.GetLBInteraction() as LogicBlockShipCompInteractionClient).GetInteractionType();
                // durationTime is in milliseconds and is turned into seconds for the UI, so 2500
                // becomes 2.5.
                m_mainCtrl.CurrentSolarSystemTargetInteractionUICtrl.StartTargetInteraction(durationTime / 1000f, text);
            }
        }

        public void OnInteractionEnd(ClientSpaceShip ship, uint targetNpcObjId, int stopReason)
        {
            // Interactions ending on other ships do not affect this UI.
            if (ship == SelfShip)
            {
                //停止交互播放动画
                m_mainCtrl.CurrentSolarSystemTargetInteractionUICtrl.StopTargetInteraction();

                // The interaction animation has already stopped at this point, even on failure. A
                // non-OK reason is shown as an error tip, and m_interactionType keeps its value
                // until the next OnInteractionStart resets it.
                if (stopReason != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(stopReason);
                    return;
                }

                if (m_interactionType == SceneInteractionType.UseTeleportTunnel ||
                    m_interactionType == SceneInteractionType.UseFlagShipTeleportTunnel)
                {
                    //暂停前台
                    FakePause();
                    // 打开跳跃星图
                    var ownerId = PlayerCtx.GetLBCharacter().GetSolarSystemId();
                    // Zero is passed for an ordinary teleport tunnel. Only the flag-ship tunnel
                    // fills in an instance id.
                    var tunnelInstanceId = 0UL;
                    if (m_interactionType == SceneInteractionType.UseFlagShipTeleportTunnel)
                    {
                        // The instance id comes from the target's data container, but only when
                        // the target still resolves and its container is a flag-ship container.
                        // Otherwise the id stays 0.
                        var targetSpaceObject = SelfShip.GetSpaceCtx().GetSpaceTargetById(targetNpcObjId) as ILBInSpaceShip;
                        if (targetSpaceObject != null)
                        {
                            var dataContainer = targetSpaceObject.GetShipDataContainer() as IInSpaceFlagShipDataContainer;
                            if (dataContainer != null)
                            {
                                tunnelInstanceId = dataContainer.GetInstanceId();
                            }
                        }
                    }
                    // The character's current solar-system id is passed as ownerId, together with
                    // the tunnel instance id found above. The remaining arguments are fixed
                    // values.
                    StarMapManagerUITask.StartStarMapForStarfieldUITask(CurrentIntent, ownerId, 0, 0,
                        GEBrushType.GEBrushType_Sovereign, null, 0, false, null, false, 1, tunnelInstanceId);
                    // myx is called only when it has been set.
                    if (myx != null)
                    {
                        myx();
                    }

                    // Resetting the type means a repeated end event for the same interaction does
                    // not open the star map a second time.
                    m_interactionType = SceneInteractionType.None;
                }
            }
        }

        public void OnTargetAdd2HateList(ClientSpaceShip ship, ILBSpaceTarget target)
        {
            TargetItemUIInfo uiInfo;
            // Only targets already tracked in the non-friendly dictionary are marked as fighting
            // the player's ship. The ship argument is not checked.
            if (!m_noFriendlyTargetId2UIInfoDict.TryGetValue(target.GetObjectId(), out uiInfo))
            {
                return;
            }

            uiInfo.IsFightingToSelfShip = true;
        }

        public void OnBlinkInterrupted(ClientSpaceShip ship, int reason)
        {
            // The interruption reason is not used. The same fixed error code is always shown.
            TipWindowUITask.ShowTipWindowWithErrorCode(-734);
        }

        public void OnFlagShipTeleportStartCharging(ILBInSpaceFlagShip ship)
        {
        }

        public void OnFlagShipTeleportChargingFinish(ILBInSpaceFlagShip ship)
        {
        }

        public void OnFlagShipTeleportChargingFail(ILBInSpaceFlagShip ship)
        {
        }

        public void OnFlagShipTeleportProcessingFail(ILBInSpaceFlagShip ship)
        {
        }

        public void OnFlagShipTeleportFailNtf(int result)
        {
            // The result code from the notification is passed straight to the error-tip window.
            TipWindowUITask.ShowTipWindowWithErrorCode(result);
        }

        #endregion

        #region super equip event
        
        public void OnSuperEquipLaunch(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnSuperEquipCharge(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnSuperEquipFire(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnSuperEquipCancel(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }
        
        public void OnSuperEquipLaunchEnd(ClientSpaceShip ship, LBSuperEquipGroupBase equip,
            LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnSuperEquipEffect(ClientSpaceShip ship, LBSuperEquipGroupBase equip,
            LBSpaceProcessEquipLaunchBase process, string effectName)
        {
        }

        public void OnAoeSuperEquipProcessFire(ClientSpaceShip ship,
            LBSuperEquipGroupBase equip, StructProcessSuperEquipAoeLaunch process)
        {
        }

        public void OnSuperEquipRecoveryEnergy(ClientSpaceShip Ship,
            LBSuperEquipGroupBase equip, LBSpaceProcessEquipPeriodicDamageLaunch process)
        {
        }
        #endregion

        #region super railgun

        public void OnSuperRailgunWeaponGroupUnitCharge(ClientSpaceShip ship,
            LBSuperWeaponGroupRailgunClient weaponGroup, LBSpaceProcessSuperRailgunLaunch process, ushort unitIndex)
        {
        }

        public void OnSuperRailgunWeaponGroupUnitFire(ClientSpaceShip ship,
            LBSuperWeaponGroupRailgunClient weaponGroup, LBSpaceProcessSuperRailgunLaunch process,
            LBSpaceProcessSuperRailgunBulletFly bulletFlyProcess, ushort unitIndex)
        {
        }

        public void OnSuperRailgunWeaponGroupLaunchProcessCancel(ClientSpaceShip ship,
            LBSuperWeaponGroupRailgunClient weaponGroup, LBSpaceProcessSuperRailgunLaunch process)
        {
        }

        public void OnHitBySuperRailgunBullet(ClientSpaceShip ship,
            LBSpaceProcessSuperRailgunBulletFly bulletFlyProcess)
        {
        }


        #endregion super railgun

        #region super plasma

        public void OnSuperPlasmaWeaponGroupUnitCharge(ClientSpaceShip ship,
            LBSuperWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessSuperWeaponLaunchBase process, ushort unitIndex)
        {
        }

        public void OnSuperPlasmaWeaponGroupUnitFire(ClientSpaceShip ship,
            LBSuperWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessSuperWeaponLaunchBase process,
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
        }

        public void OnSuperPlasmaWeaponGroupLaunchProcessCancel(ClientSpaceShip ship,
            LBSuperWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessSuperWeaponLaunchBase process)
        {
        }

        public void OnHitBySuperPlasmaBullet(ClientSpaceShip ship,
            LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }


        #endregion super plasma

        #region super missile

        public void OnSuperMissileWeaponGroupUnitCharge(ClientSpaceShip ship,
            LBSuperWeaponGroupMissileClient weaponGroup, LBSpaceProcessSuperMissileLaunch process, ushort unitIndex)
        {
        }

        public void OnSuperMissileWeaponGroupUnitFire(ClientSpaceShip ship,
            LBSuperWeaponGroupMissileClient weaponGroup, LBSpaceProcessSuperMissileLaunch process,
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
        }

        public void OnSuperMissileWeaponGroupLaunchProcessCancel(ClientSpaceShip ship,
            LBSuperWeaponGroupMissileClient weaponGroup, LBSpaceProcessSuperMissileLaunch process)
        {
        }

        public void OnHitBySuperMissileBullet(ClientSpaceShip ship,
            LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }

        #endregion super missile

        #region super laser

        public void OnSuperLaserWeaponGroupUnitCharge(ClientSpaceShip ship,
            LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch process, ushort unitIndex)
        {
        }

        public void OnSuperLaserWeaponGroupUnitFire(ClientSpaceShip ship,
            LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch process,
            LBSpaceProcessSuperLaserSingleFire laserSingleFireProcess, ushort unitIndex)
        {
        }

        public void OnSuperLaserWeaponGroupLaunchProcessCancel(ClientSpaceShip ship,
            LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch process)
        {
        }

        public void OnSuperLaserWeaponGroupSingleFireProcessCancel(ClientSpaceShip ship,
            LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserSingleFire process)
        {
        }

        public void OnHitBySuperLaserBullet(ClientSpaceShip ship,
            LBSpaceProcessSuperLaserSingleFire laserSingleFireProcess)
        {
        }

        #endregion super laser

        #region super drone

        public void OnSuperDroneFighterLaunch(ClientSpaceShip ship,
            List<LBSpaceProcessDroneFighterLaunch> processList)
        {
            // Launching super drone fighters hides the super-weapon energy-full effect in the
            // weapon-equipment panel.
            m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.ShowHideSuperWeaponEnergyFullEffect(false);
        }

        public void OnSuperDroneUnitFire(ClientSpaceShip ship,
            LBSuperWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneFighterLaunch process, ushort unitIndex)
        {
        }

        public void OnSuperDroneFighterFire(ClientSpaceShip ship,
            LBSpaceProcessDroneFighterLaunch process, int droneIndex)
        {
        }

        #endregion super drone
    }
}
