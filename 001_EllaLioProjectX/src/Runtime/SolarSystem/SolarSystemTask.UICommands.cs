/*
 * Connects the solar-system UI task's events to handlers that turn player actions into ship move
 * commands, camera rotation, stargate teleports, station entry and wormhole escape.
 * RegisterUITaskEvent and UnregisterUIEvent add and remove the same set of handlers on
 * m_solarSystemUITask. The target-based move handlers first read the jump state of
 * m_selfShipClientObj and resolve the UI target to a client object. They then pass
 * PlayerContext.CheckOprationTimeInSpace(true), call OnFireCtrlDelegateToAIStateChangeImp(false),
 * and send a MoveCmd through SendSelfPlayerSpaceShipCmdMove. Actions that leave the scene go
 * through SolarSystemUIHelper.ConfirmLeaveScene, and their *Impl methods run the operation-time
 * check only when the confirm callback fires. Stargate and station entry either move the ship
 * toward the target or strike directly, depending on CommonLogicUtil.IsJumpValidForDistance.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.SimSolarSystemNs;
using static EllaLio.ProjectX.SimSolarSystemNs.SimSpaceShip;
using EllaLio.ConfigData;
using Dest.Math;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {

        /// <summary>
        /// Subscribes every UI command handler to m_solarSystemUITask. UnregisterUIEvent must
        /// remove exactly this list, so a handler added here also needs a matching removal there.
        /// </summary>
        protected void RegisterUITaskEvent()
        {
            m_solarSystemUITask.EventOnMoveCloseToTarget += OnUIMoveCloseToTarget;
            m_solarSystemUITask.EventOnMoveAwayFromTarget += OnUIMoveAwayFromTarget;
            m_solarSystemUITask.EventOnAroundTarget += OnUIArroundTarget;
            m_solarSystemUITask.EventOnJumpTarget += OnUIJumpToLocation;
            m_solarSystemUITask.EventOnEscapeFromWormhole += OnUIEscapeFromWormhole;
            m_solarSystemUITask.EventOnStopSelfShip += OnUIStopSelfShip;
            m_solarSystemUITask.EventOnForceRotationCamera += OnUIForceRotateCamera;
            m_solarSystemUITask.EventOnGuildFleetMemberTeleportToStarGate += OnUIGuildFleetMembersUseStargate;
            m_solarSystemUITask.EventOnGuildFleetMemberJumpTarget += OnUIGuildFleetMembersJumpingToTarget;
            m_solarSystemUITask.EventOnGuildFleetFireFocusTarget += OnUIGuildFleetFireFocusTarget;
            m_solarSystemUITask.EventOnGuildFleetProtectTarget += OnUIGuildFleetProtectTarget;
            m_solarSystemUITask.EventOnNormalAttackWeaponAutoAttack += OnUINormalAttackButtonClick;
            m_solarSystemUITask.EventOnWeaponUICtrlAutoFireValueChange += OnWeaponUICtrlAutoFireValueChange;
            m_solarSystemUITask.EventOnFireCtrlDelegateToAIStateChange += OnFireCtrlDelegateToAIStateChange;
            m_solarSystemUITask.EventOnWeaponUICtrlSupWeaponButtonClick += OnUISuperWeaponEquipAttackTargetShip;
            m_solarSystemUITask.EventOnWeaponEquipButtonClick += OnUIWeaponEquipButtonClick;
            m_solarSystemUITask.EventOnUISelectedTarget += OnUISelectedObject;
            m_solarSystemUITask.EventOnWatchTarget += OnCameraWatchTarget;
            m_solarSystemUITask.EventOnFunButtonTacticalViewButtonClick += OnHUDButtonClick;
            m_solarSystemUITask.EventOnTeleportToStarGate += OnTeleportToStarGate;
            m_solarSystemUITask.EventOnEnterStation += OnEnterStation;
            m_solarSystemUITask.EventOnStarMapUITaskStart += OnStarMapUITaskStart;
            m_solarSystemUITask.EventOnSolarSystemUITaskVisible += OnSolarSystemUITaskVisible;
            m_solarSystemUITask.EventOnFakePauseUITask += OnSolarSystemUITaskFakePause;
            m_solarSystemUITask.EventOnQuestListTaskResume += OnQuestListTaskResume;
            m_solarSystemUITask.EventOnQuestFinishedBackToStationButtonClick += OnQuestFinishedBackToStationButtonClick;
            m_solarSystemUITask.EventOnGotoNextButtonClickButtonClick += OnQuestFinishedGotoNextButtonClick;
            m_solarSystemUITask.EventOnScreenShootButtonClick += OnScreenShootButtonClick;
        }

        /// <summary>
        /// Mirrors RegisterUITaskEvent one to one. A handler that is never removed leaves a
        /// delegate to this task on the UI task's event, and a second Register call without an
        /// Unregister in between makes every handler run twice.
        /// </summary>
        protected void UnregisterUIEvent()
        {
            m_solarSystemUITask.EventOnMoveCloseToTarget -= OnUIMoveCloseToTarget;
            m_solarSystemUITask.EventOnMoveAwayFromTarget -= OnUIMoveAwayFromTarget;
            m_solarSystemUITask.EventOnAroundTarget -= OnUIArroundTarget;
            m_solarSystemUITask.EventOnJumpTarget -= OnUIJumpToLocation;
            m_solarSystemUITask.EventOnEscapeFromWormhole -= OnUIEscapeFromWormhole;
            m_solarSystemUITask.EventOnStopSelfShip -= OnUIStopSelfShip;
            m_solarSystemUITask.EventOnForceRotationCamera -= OnUIForceRotateCamera;
            m_solarSystemUITask.EventOnGuildFleetMemberTeleportToStarGate -= OnUIGuildFleetMembersUseStargate;
            m_solarSystemUITask.EventOnGuildFleetMemberJumpTarget -= OnUIGuildFleetMembersJumpingToTarget;
            m_solarSystemUITask.EventOnGuildFleetFireFocusTarget -= OnUIGuildFleetFireFocusTarget;
            m_solarSystemUITask.EventOnGuildFleetProtectTarget -= OnUIGuildFleetProtectTarget;
            m_solarSystemUITask.EventOnNormalAttackWeaponAutoAttack -= OnUINormalAttackButtonClick;
            m_solarSystemUITask.EventOnWeaponUICtrlAutoFireValueChange -= OnWeaponUICtrlAutoFireValueChange;
            m_solarSystemUITask.EventOnFireCtrlDelegateToAIStateChange -= OnFireCtrlDelegateToAIStateChange;
            m_solarSystemUITask.EventOnWeaponUICtrlSupWeaponButtonClick -= OnUISuperWeaponEquipAttackTargetShip;
            m_solarSystemUITask.EventOnWeaponEquipButtonClick -= OnUIWeaponEquipButtonClick;
            m_solarSystemUITask.EventOnUISelectedTarget -= OnUISelectedObject;
            m_solarSystemUITask.EventOnWatchTarget -= OnCameraWatchTarget;
            m_solarSystemUITask.EventOnFunButtonTacticalViewButtonClick -= OnHUDButtonClick;
            m_solarSystemUITask.EventOnTeleportToStarGate -= OnTeleportToStarGate;
            m_solarSystemUITask.EventOnEnterStation -= OnEnterStation;
            m_solarSystemUITask.EventOnStarMapUITaskStart -= OnStarMapUITaskStart;
            m_solarSystemUITask.EventOnSolarSystemUITaskVisible -= OnSolarSystemUITaskVisible;
            m_solarSystemUITask.EventOnFakePauseUITask -= OnSolarSystemUITaskFakePause;
            m_solarSystemUITask.EventOnQuestListTaskResume -= OnQuestListTaskResume;
            m_solarSystemUITask.EventOnQuestFinishedBackToStationButtonClick -= OnQuestFinishedBackToStationButtonClick;
            m_solarSystemUITask.EventOnGotoNextButtonClickButtonClick -= OnQuestFinishedGotoNextButtonClick;
            m_solarSystemUITask.EventOnScreenShootButtonClick -= OnScreenShootButtonClick;
        }

        // --------------------UI Event ---------------------

        protected void OnUIMoveCloseToTarget(SpaceObjectType type, uint targetId)
        {
            // While the ship is jumping the request is refused with an error tip and no command is
            // sent.
            if(m_selfShipClientObj.GetLBSpaceObject().IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipIsJumping, true);
                return;
            }
            // During jump preparation only a tip is shown and the method does not return, so the
            // move command still goes out.
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumpPrepare())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_InterruptJumping);
            }

            // The lookup happens before the operation-time check, so an unknown target is logged
            // and dropped without consuming that check.
            var clientTargetObj = GetClientSpaceObjectByUITargetId(type, targetId);
            if(clientTargetObj == null)
            {
                Debug.LogError(string.Format("OnUIMoveCloseToTarget error: can't find target type :{0}  id : {1}", type, targetId));
                return;
            }

            // This gate, the OnFireCtrlDelegateToAIStateChangeImp(false) call and then the send
            // are the same three steps that end every command path in this file.
            if (!PlayerContext.CheckOprationTimeInSpace(true)) return;
            OnFireCtrlDelegateToAIStateChangeImp(false);
            MoveCmd cmd = new MoveCmd();
            cmd.m_type = MoveCmd.CmdType.MoveCloseToTarget;
            // The command carries the resolved client object's ObjId, not the UI-side targetId
            // that was passed in.
            cmd.m_targetObjId = clientTargetObj.ObjId;
            SendSelfPlayerSpaceShipCmdMove(cmd);
        }

        /// <summary>
        /// Follows the same jump checks and target lookup as OnUIMoveCloseToTarget, but sends
        /// MoveAwayFromTarget.
        /// </summary>
        protected void OnUIMoveAwayFromTarget(SpaceObjectType type, uint targetId)
        {
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipIsJumping, true);
                return;
            }
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumpPrepare())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_InterruptJumping);
            }
            var clientTargetObj = GetClientSpaceObjectByUITargetId(type, targetId);
            if (clientTargetObj == null)
            {
                Debug.LogError(string.Format("OnUIMoveAwayFromTarget error: can't find target type :{0}  id : {1}", type, targetId));
                return;
            }
            if (!PlayerContext.CheckOprationTimeInSpace(true)) return;
            OnFireCtrlDelegateToAIStateChangeImp(false);
            MoveCmd cmd = new MoveCmd();
            cmd.m_type = MoveCmd.CmdType.MoveAwayFromTarget;
            // m_vectorParam is set explicitly to zero here; the close-to-target path leaves it at
            // its default.
            cmd.m_vectorParam = Vector3D.zero;
            cmd.m_targetObjId = clientTargetObj.ObjId;

            SendSelfPlayerSpaceShipCmdMove(cmd);
        }

        /// <summary>
        /// Chooses an orbit radius from the target's type, then sends MoveArroundTarget. The casts
        /// below rely on GetClientSpaceObjectByUITargetId returning the class that matches type; if
        /// it returns another class, the explicit cast throws InvalidCastException.
        /// </summary>
        protected void OnUIArroundTarget(SpaceObjectType type, uint targetId)
        {
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipIsJumping, true);
                return;
            }
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumpPrepare())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_InterruptJumping);
            }

            var clientTargetObj = GetClientSpaceObjectByUITargetId(type, targetId);
            if (clientTargetObj == null)
            {
                Debug.LogError(string.Format("OnUIArroundTarget error: can't find target type :{0}  id : {1}", type, targetId));
                return;
            }
            // Types not listed in the switch, for example SpaceObjectType_Scene, keep this default
            // radius of 2000.
            double summaryArroundRadius = 2000d;
            switch(type)
            {
                case SpaceObjectType.SpaceObjectType_SpaceStation:
                    summaryArroundRadius = ((ClientSpaceStation)clientTargetObj).GetShipArroundDistance();
                    break;
                case SpaceObjectType.SpaceObjectType_StarGate:
                    summaryArroundRadius = ((ClientStarGate)clientTargetObj).GetShipArroundDistance();
                    break;
                case SpaceObjectType.SpaceObjectType_PlayerShip:
                case SpaceObjectType.SpaceObjectType_HiredCaptainShip:
                case SpaceObjectType.SpaceObjectType_NpcShip:
                    // For ships the current distance becomes the orbit radius, so the ship keeps
                    // roughly its present range.
                    summaryArroundRadius = m_selfShipClientObj.CalcDistanceToTarget(clientTargetObj);
                    //最小距离
                    float summaryMinDistance = m_selfShipClientObj.GetMinAroundRadius() + ((ClientSpaceShip)clientTargetObj).GetMinAroundRadius();
                    // The result is clamped up to the sum of both ships' minimum around radii. For
                    // example, with a distance of 500 and minimums of 300 and 400, the radius
                    // becomes 700; with a distance of 800 it stays 800.
                    if (summaryArroundRadius < summaryMinDistance)
                        summaryArroundRadius = summaryMinDistance;

                    break;
                case SpaceObjectType.SpaceObjectType_Planet:
                    // A planet is orbited at 1.5 times its configured radius, so a radius of 6000
                    // gives 9000.
                    summaryArroundRadius = (float)((ClientPlanet)clientTargetObj).ConfInfo.Radius * 1.5f;
                    break;
                default:
                    break;
            }
  
            if (!PlayerContext.CheckOprationTimeInSpace(true)) return;
            OnFireCtrlDelegateToAIStateChangeImp(false);
            MoveCmd cmd = new MoveCmd();
            cmd.m_type = MoveCmd.CmdType.MoveArroundTarget;
            // The cast to uint drops the fractional part, so 1234.7 is sent as 1234.
            cmd.m_radiusParam = (uint)summaryArroundRadius;
            cmd.m_targetObjId = clientTargetObj.ObjId;
            SendSelfPlayerSpaceShipCmdMove(cmd);
        }


        /// <summary>
        /// Has no jump-state checks. A target object id of 0 marks the command as aimed at a point,
        /// with the coordinates in m_vectorParam.
        /// </summary>
        protected void OnUIMoveToLocation(Vector3D location)
        {

            if (!PlayerContext.CheckOprationTimeInSpace(true)) return;
            OnFireCtrlDelegateToAIStateChangeImp(false);
            MoveCmd cmd = new MoveCmd();
            cmd.m_type = MoveCmd.CmdType.MoveToLocation;
            cmd.m_vectorParam = location;
            cmd.m_targetObjId = 0;
            SendSelfPlayerSpaceShipCmdMove(cmd);
        }

        /// <summary>
        /// Jump preparation blocks this request with an error, unlike the move handlers, where it
        /// only shows a tip.
        /// </summary>
        protected void OnUIJumpToLocation(SpaceObjectType type, uint targetId)
        {
            // 跳跃中或跳跃准备时不允许选择跳跃
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumpPrepare())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.NotAllowJumpWhenJumpPrepare, true);
                return;
            }
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipIsJumping, true);
                return;
            }

            // A scene target strikes straight away with targetId as the last StrikeInSpace
            // argument, and it skips the leave-scene confirmation that other targets get.
            if(type == SpaceObjectType.SpaceObjectType_Scene)
            {
                if (!PlayerContext.CheckOprationTimeInSpace(true)) return;

                OnFireCtrlDelegateToAIStateChangeImp(false);
                CommonStrikeUtil.StrikeInSpace(NavigationNodeType.GlobalScene, PlayerContext.CurrSolarSystemId, 0, 0, 0, targetId);
            }
            else
            {
                Vector3D jumpLocation;
                // For other target types the jump point is resolved before the dialog opens, so an
                // unresolvable target is logged and no dialog is shown.
                if (!GetJumpToTargetLocationByUITargetId(type, targetId, out jumpLocation))
                {
                    Debug.LogError(string.Format("OnUIJumpToLocation error: can't jump to target, type = {0}, id = {1}",
                        type, targetId));
                    return;
                }

                // jumpLocation is captured by the lambda, so the confirm callback uses the point
                // computed at click time.
                SolarSystemUIHelper.ConfirmLeaveScene(() => 
                    OnUIJumpToLocationImpl(jumpLocation), null, -1);
            }
        }

        /// <summary>
        /// Runs only from the confirm callback, so the operation-time check applies when the player
        /// confirms, not when they click.
        /// </summary>
        private void OnUIJumpToLocationImpl(Vector3D jumpLocation)
        {
            if (!PlayerContext.CheckOprationTimeInSpace(true)) return;
            OnFireCtrlDelegateToAIStateChangeImp(false);
            MoveCmd cmd = new MoveCmd();
            cmd.m_type = MoveCmd.CmdType.JumpToLocation;
            cmd.m_vectorParam = jumpLocation;
            cmd.m_targetObjId = 0;
            SendSelfPlayerSpaceShipCmdMove(cmd);
        }

        /// <summary>
        /// Takes the raw targetId as the object id without a type lookup or jump checks, and sends
        /// a hold radius of 0.
        /// </summary>
        protected void OnUIHoldDistanceToTarget(uint targetId)
        {
            if (!PlayerContext.CheckOprationTimeInSpace(true)) return;
            OnFireCtrlDelegateToAIStateChangeImp(false);
            MoveCmd cmd = new MoveCmd();
            cmd.m_type = MoveCmd.CmdType.HoldDistanceToTarget;
            cmd.m_radiusParam = 0;
            cmd.m_targetObjId = targetId;
            SendSelfPlayerSpaceShipCmdMove(cmd);
        }

        /// <summary>
        /// Checks only for an active jump; jump preparation does not block this request.
        /// </summary>
        protected void OnUIEscapeFromWormhole()
        {
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipIsJumping, true);
                return;
            }
            SolarSystemUIHelper.ConfirmLeaveScene(EscapeFromWormholeImpl, null, -1);
        }

        /// <summary>
        /// Strikes to the wormhole back point in the current solar system. All other StrikeInSpace
        /// arguments are 0.
        /// </summary>
        protected void EscapeFromWormholeImpl()
        {
            if (!PlayerContext.CheckOprationTimeInSpace(true)) return;

            OnFireCtrlDelegateToAIStateChangeImp(false);
            CommonStrikeUtil.StrikeInSpace(NavigationNodeType.WormholeBackPoint, PlayerContext.CurrSolarSystemId, 0, 0, 0, 0);
        }

        /// <summary>
        /// Stop carries no target or vector, so only m_type is set on the command.
        /// </summary>
        protected void OnUIStopSelfShip()
        {
            //跳跃中
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipIsJumping, true);
                return;
            }
            // As in the move handlers, jump preparation produces a tip but the stop command is
            // still sent.
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumpPrepare())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_InterruptJumping);
            }
            if (!PlayerContext.CheckOprationTimeInSpace(true)) return;

            OnFireCtrlDelegateToAIStateChangeImp(false);
            MoveCmd cmd = new MoveCmd();
            cmd.m_type = MoveCmd.CmdType.Stop;
            SendSelfPlayerSpaceShipCmdMove(cmd);
        }

        /// <summary>
        /// Passes the UI's requested angles and duration straight to the ship camera controller,
        /// with no jump or operation-time checks.
        /// </summary>
        protected void OnUIForceRotateCamera( float xDegree, float yDegree, float time)
        {
            //UI请求旋转摄像机
            m_shipLayerCtrl.m_shipCameraOperationCtrl.UpdateCameraRotate(xDegree, yDegree, time);
        }

        //传送前处理
        protected void PreTeleportToStarGate()
        {
            // The solar-system UI layers are hidden before the teleport UI task starts, so the
            // fade-in runs over a cleared HUD.
            SetSolarSystemAllUILayerVisible(false, false);
            UIIntent teleportUIIntent = new UIIntent("SolarSystemTeleportUITask",
                SolarSystemTeleportUITask.SolarSystemTeleportUIMode_FadeInMode);
            UIManager.Instance.StartUITask(teleportUIIntent);
        }

        /// <summary>
        /// Refuses while jumping, otherwise asks for leave-scene confirmation before
        /// TeleportToStarGameImpl runs with the captured stargate info.
        /// </summary>
        protected void OnTeleportToStarGate(GDBStargateInfo stargateInfo)
        {
            // 跳跃中不允许选择跳跃
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipIsJumping, true);
                return;
            }
            SolarSystemUIHelper.ConfirmLeaveScene(() => TeleportToStarGameImpl(stargateInfo), null, -1);
        }

        /// <summary>
        /// Builds the stargate position from its config coordinates. It then either moves the ship
        /// toward the gate or strikes to the gate's destination solar system.
        /// </summary>
        protected void TeleportToStarGameImpl(GDBStargateInfo stargateInfo)
        {
            if (!PlayerContext.CheckOprationTimeInSpace(true)) return;

            OnFireCtrlDelegateToAIStateChangeImp(false);
            //请求传送
            Vector3D location = new Vector3D(stargateInfo.LocationX,
                stargateInfo.LocationY, stargateInfo.LocationZ);
            // The value from Vector3D.DistanceEx is what IsJumpValidForDistance compares against
            // the gate's limit. It is measured from PlayerContext.SelfShip, not from
            // m_selfShipClientObj.
            double sqrDistance = Vector3D.DistanceEx(location, PlayerContext.SelfShip.GetLocation());
            // When the ship is out of range it is sent toward the gate with MoveToUseStarGate,
            // keyed by the gate's config Id cast to uint.
            if (!CommonLogicUtil.IsJumpValidForDistance(stargateInfo, sqrDistance))
            {
                // 向目标点移动
                MoveCmd cmd = new MoveCmd();
                cmd.m_type = MoveCmd.CmdType.MoveToUseStarGate;
                cmd.m_targetObjId = (uint)stargateInfo.Id;
                SendSelfPlayerSpaceShipCmdMove(cmd);
            }
            else
            {
                // 跳跃
                CommonStrikeUtil.StrikeInSpace(NavigationNodeType.SolarSystem,
                    stargateInfo.DestSolarSystemId, 0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Picks a station in the current solar system and routes it through OnEnterStation, so the
        /// jump check and confirmation dialog still apply.
        /// </summary>
        protected void BackToNearestSpaceStation()
        {
            List<GDBSpaceStationInfo> spaceStationList = PlayerContext.CurrSolarSystemInfo.SpaceStations;
            GDBSpaceStationInfo spaceStationInfo = null;

            // With a single station, that station is used without computing any distance.
            if (spaceStationList.Count == 1)
            {
                spaceStationInfo = spaceStationList[0];
            }
            else if (spaceStationList.Count > 1)
            {
                // Linear minimum search. Because the comparison is strict, a tie keeps the station
                // that appears first in the list.
                double nearestDistance = double.MaxValue;
                foreach (GDBSpaceStationInfo info in spaceStationList)
                {
                    Vector3D location = new Vector3D(info.LocationX, info.LocationY, info.LocationZ);
                    // Uses the SelfShip.Location property, whereas the stargate and station
                    // implementations call GetLocation().
                    double sqrDistance = Vector3D.DistanceEx(location, PlayerContext.SelfShip.Location);

                    if (sqrDistance < nearestDistance)
                    {
                        nearestDistance = sqrDistance;
                        spaceStationInfo = info;
                    }
                }
            }
            else
            {
                // With no stations, only an error is logged and nothing else happens, because
                // spaceStationInfo stays null.
                Debug.LogError(string.Format("SolarSystemTask.OnQuestCompleted error, solarSystem id = {0} has no SpaceStation", 
                    PlayerContext.CurrSolarSystemInfo.Id.ToString()));
            }

            if (spaceStationInfo != null)
            {
                OnEnterStation(spaceStationInfo);
            }
        }

        /// <summary>
        /// Refuses while jumping, otherwise defers to EnterStationImpl behind the leave-scene
        /// confirmation.
        /// </summary>
        private void OnEnterStation(GDBSpaceStationInfo spaceStationInfo)
        {
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipIsJumping, true);
                return;
            }
            SolarSystemUIHelper.ConfirmLeaveScene(() => EnterStationImpl(spaceStationInfo), null, -1);
        }

        /// <summary>
        /// Same range decision as TeleportToStarGameImpl. Out of range, the ship moves toward the
        /// station; in range, it strikes into the station.
        /// </summary>
        private void EnterStationImpl(GDBSpaceStationInfo spaceStationInfo)
        {
            if (!PlayerContext.CheckOprationTimeInSpace(true)) return;

            OnFireCtrlDelegateToAIStateChangeImp(false);
            //请求进站
            Vector3D location = new Vector3D(spaceStationInfo.LocationX,
                                  spaceStationInfo.LocationY, spaceStationInfo.LocationZ);
            double sqrDistance = Vector3D.DistanceEx(location, PlayerContext.SelfShip.GetLocation());
            // The station info is checked with the same distance rule used for stargates, using
            // the value returned by DistanceEx.
            if (!CommonLogicUtil.IsJumpValidForDistance(spaceStationInfo, sqrDistance))
            {
                // 向目标点移动
                MoveCmd cmd = new MoveCmd();
                // The station's config Id, cast to uint, identifies the movement target.
                cmd.m_type = MoveCmd.CmdType.MoveToEnterStation;
                cmd.m_targetObjId = (uint)spaceStationInfo.Id;
                SendSelfPlayerSpaceShipCmdMove(cmd);
            }
            else
            {
                //进站
                CommonStrikeUtil.StrikeInSpace(NavigationNodeType.EnterSpaceStation, PlayerContext.CurrSolarSystemId, spaceStationInfo.Id, 0, 0, 0);
            }
        }

        /// <summary>
        /// Uses the same jump check and leave-scene confirmation as station entry, but hands the
        /// confirm callback to EnterMotherShipStationImpl.
        /// </summary>
        private void OnEnterMontherShip()
        {
            if (m_selfShipClientObj.GetLBSpaceObject().IsInJumping())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipIsJumping, true);
                return;
            }

            SolarSystemUIHelper.ConfirmLeaveScene(EnterMotherShipStationImpl, null, -1);
        }
    }
}
