/*
 * Controls what the solar-system scene shows, turns UI target ids into client objects, jump points
 * and positions, and hides the UI when the player is idle. The visibility setters pass a flag to
 * the ship, celestial and HUD layer controllers. Each one skips a controller that has not been
 * created, and the whole-layer path also masks the UI layers through SceneManager. The target
 * helpers read the current client solar system and config data, and they return null, false or the
 * origin when a target cannot be resolved. For auto-hide, InitAutoHideData sets a deadline, and
 * TickForAutoHide checks input and combat against it on each call. PauseAutoHide and
 * ResumeAutoHide keep a count per name that blocks hiding, and AutoHideUI applies or clears the
 * layer mask and the camera auto-rotation.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.SimSolarSystemNs;
using Dest.Math;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        public bool ShowByManual { get;private set; }

        /// <summary>
        /// Writes one debug log line for the ship. It gives the counts of high-slot weapon groups
        /// and launchable equip groups, then the config Type and ID of every entry in each list. A
        /// null ship logs nothing.
        /// </summary>
        protected void ShowShipWeaponEquipInfo(ClientSpaceShip ship)
        {
            if (ship == null)
            {
                return;
            }

            var msgBuilder = new System.Text.StringBuilder();
            var weaponEquipInfo = ship.GetLBInSpaceWeaponEquip();

            // The prefix is chosen by runtime type: the self player ship gets the short form, and
            // any other ship also gets its ObjId in the message.
            if (ship is ClientSelfPlayerSpaceShip)
            {
                msgBuilder.Append(string.Format("自己的武器装备信息--武器*{0} 装备*{1}", 
                    weaponEquipInfo.GetHighSlotWeaponGroupList().Count,
                    weaponEquipInfo.GetLaunchableEquipGroupList().Count));

            }
            else
            {
                msgBuilder.Append(string.Format("别人的武器装备信息(objId == {2})--武器*{0} 装备*{1}", 
                    weaponEquipInfo.GetHighSlotWeaponGroupList().Count,
                    weaponEquipInfo.GetLaunchableEquipGroupList().Count,
                    ship.ObjId));

            }

            foreach (var itemInfo in weaponEquipInfo.GetHighSlotWeaponGroupList())
            {
                msgBuilder.Append(string.Format("[weaponType:{0},id:{1}] ", itemInfo.GetConfInfo().Type, itemInfo.GetConfInfo().ID));
            }

            foreach (var itemInfo in weaponEquipInfo.GetLaunchableEquipGroupList())
            {
                msgBuilder.Append(string.Format("[equipType:{0},id:{1}] ", itemInfo.GetConfInfo().Type, itemInfo.GetConfInfo().ID));
            }
                
            Debug.Log(msgBuilder.ToString());
        }
        
        /// <summary>
        /// Sets the ship, celestial and HUD controllers as a whole and skips any that are null. It
        /// then updates the UI layers with showNPCChat left false, so hiding here never keeps the
        /// NPC chat layer out of the mask.
        /// </summary>
        public void SetSolarSystemLayerVisible(bool visible)
        {
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.SetVisible(visible);
            }

            if (m_celestialLayerCtrl != null)
            {
                m_celestialLayerCtrl.SetVisible(visible);
            }

            if (m_hudLayerCtrl != null)
            {
                m_hudLayerCtrl.SetVisible(visible);
            }
            // Runs even when every controller is null, so the UI mask always follows the flag.
            SetSolarSystemAllUILayerVisible(visible);
        }

        /// <summary>
        /// Sets the individual object categories inside the ship layer controller rather than the
        /// controller itself. Celestial objects are not included. Every call does nothing when
        /// m_shipLayerCtrl is null.
        /// </summary>
        public void SetShipLayerVisible(bool visible)
        {
            SetSelfShipVisible(visible);
            SetOtherShipVisible(visible);
            SetNpcShipVisible(visible);
            SetBulletObjectVisible(visible);
            SetSpaceStationVisible(visible);
            SetStarGateVisible(visible);
            SetSpaceSimpleObjectVisible(visible);
            SetSceneObjectVisible(visible);
        }

        public void SetHudLayerVisible(bool visible)
        {
            if (m_hudLayerCtrl != null)
            {
                m_hudLayerCtrl.SetVisible(visible);
            }
        }

        /// <summary>
        /// Showing clears the scene manager's layer transparent mask. Hiding builds a list of layer
        /// names and passes it to SetLayerTransparentMask with true. showNPCChat only matters on
        /// the hide path.
        /// </summary>
        public void SetSolarSystemAllUILayerVisible(bool visible, bool showNPCChat = false)
        {
            if (visible)
            {
                SceneManager.Instance.ClearLayerTransparentMask();
            }
            else
            {
                //星图管理器需要特殊处理下
                var starMapManagerTask = UIManager.Instance.FindUITaskWithName("StarMapManagerUITask", true);
                // If the star map manager UI task is running, it is paused first. The solar system
                // UI task is then made visible and its visible handler run, so that task is up
                // before the mask is applied.
                if (starMapManagerTask != null && starMapManagerTask.State == Task.TaskState.Running)
                {
                    starMapManagerTask.Pause();
                    m_solarSystemUITask.SetVisible(true);
                    this.OnSolarSystemUITaskVisible();
                }

                var excludedLayerNames = new List<string>();
                // The NPC chat notice layer is listed only when the caller asks for it.
                if (showNPCChat)
                {
                    excludedLayerNames.Add("SolarSystemNoticeNPCChatLayer");
                }

                // The screen fade layer is listed on every hide, whatever showNPCChat is.
                excludedLayerNames.Add("ScreenFadeInOutUILayer");
                SceneManager.Instance.SetLayerTransparentMask(excludedLayerNames, true);
            }
        }

        /// <summary>
        /// This wrapper and the ones after it forward the flag to the matching m_shipLayerCtrl
        /// method. Each does nothing when the controller has not been created.
        /// </summary>
        public void SetSelfShipVisible(bool visible)
        {
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.SetSelfShipVisible(visible);
            }
        }

        public void SetOtherShipVisible(bool visible)
        {
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.SetOtherShipVisible(visible);
            }
        }

        public void SetNpcShipVisible(bool visible)
        {
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.SetNpcShipVisible(visible);
            }
        }

        public void SetSpaceStationVisible(bool visible)
        {
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.SetSpaceStationVisible(visible);
            }
        }

        public void SetStarGateVisible(bool visible)
        {
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.SetStarGateVisible(visible);
            }
        }

        public void SetSpaceSimpleObjectVisible(bool visible)
        {
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.SetSpaceSimpleObjectVisible(visible);
            }
        }

        public void SetSceneObjectVisible(bool visible)
        {
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.SetSceneObjectVisible(visible);
            }
        }
        public void SetBulletObjectVisible(bool visible)
        {
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.SetBulletObjectVisible(visible);
            }
        }

        /// <summary>
        /// The celestial and planet-like building setters go through m_celestialLayerCtrl instead
        /// of the ship layer controller.
        /// </summary>
        public void SetCelestialVisible(bool visible)
        {
            if (m_celestialLayerCtrl != null)
            {
                m_celestialLayerCtrl.SetCelestialVisible(visible);
            }
        }

        /// <summary>
        /// The name list is passed through unchanged, and the call is dropped when m_shipLayerCtrl
        /// is null.
        /// </summary>
        public void SetRefNameObjectVisible(List<string> refNameList, bool visible)
        {
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.SetRefNameObjectVisible(refNameList, visible);
            }
        }

        public void SetPlanetLikeBuildingVisible(bool visible)
        {
            if (m_celestialLayerCtrl != null)
            {
                m_celestialLayerCtrl.SetPlanetLikeBuildingVisible(visible);
            }
        }

        /// <summary>
        /// Turns on the normal-attack weapon state in the UI task (if one exists) before sending
        /// the request. targetObj.ObjId is read with no null check, so callers must pass a resolved
        /// object. A false result from the send starts the relogin UI.
        /// </summary>
        protected void SendSelfPlayerSpaceShipLockTargetReq(ClientSpaceObject targetObj)
        {
            if (m_solarSystemUITask != null)
            {
                m_solarSystemUITask.SetNormalAttackWeaponState(true);
            }

            bool ret = PlayerContext.SendLockTargetReq(targetObj.ObjId);
            if (ret == false)
            {
                StartReloginUITask();
            }
        }

        /// <summary>
        /// Resolves a UI target to a client object. For the four ship-like types, targetId is an
        /// ObjId passed to the generic lookup. Planets, stations and star gates cast it to int and
        /// look it up by GDB solar system object id. Star, Scene, PlanetLikeBuilding and any other
        /// type return null, and each lookup can also return null.
        /// </summary>
        protected ClientSpaceObject GetClientSpaceObjectByUITargetId(SpaceObjectType type, uint targetId)
        {
            ClientSpaceObject targetObj = null;
            switch (type)
            {
                case SpaceObjectType.SpaceObjectType_PlayerShip:
                case SpaceObjectType.SpaceObjectType_NpcShip:
                case SpaceObjectType.SpaceObjectType_DropBox:
                case SpaceObjectType.SpaceObjectType_HiredCaptainShip:
                    targetObj = PlayerContext.CurrClientSolarSystem.
                                GetObjectByObjId<ClientSpaceObject>(targetId);
                    break;
                case SpaceObjectType.SpaceObjectType_Planet:
                    targetObj = PlayerContext.CurrClientSolarSystem.
                                GetClientPlanetByGDBSolarSystemObjectId((int)targetId);
                    break;
                case SpaceObjectType.SpaceObjectType_SpaceStation:
                    targetObj = PlayerContext.CurrClientSolarSystem.
                                GetClientSpaceStationByGDBSolarSystemObjectId((int)targetId);
                    break;
                case SpaceObjectType.SpaceObjectType_StarGate:
                    targetObj = PlayerContext.CurrClientSolarSystem.
                                GetClientStarGateByGDBSolarSystemObjectId((int)targetId);
                    break;
                default:
                    break;

            }
            return targetObj;
        }
        /// <summary>
        /// Returns true with jumpLocation set when the target resolves. It returns false for a
        /// missing target or an unhandled type, and then jumpLocation stays at (0,0,0). Every
        /// branch except PlanetLikeBuilding and the fallbacks that use a raw location goes through
        /// GetJumpLocation, which reads the self ship.
        /// </summary>
        protected bool GetJumpToTargetLocationByUITargetId(SpaceObjectType type, uint targetId, 
            out Vector3D jumpLocation)
        {
            jumpLocation = new Vector3D(0, 0, 0);
            switch (type)
            {
                case SpaceObjectType.SpaceObjectType_PlayerShip:
                case SpaceObjectType.SpaceObjectType_NpcShip:
                case SpaceObjectType.SpaceObjectType_DropBox:
                case SpaceObjectType.SpaceObjectType_HiredCaptainShip:
                    {
                        var targetObj = PlayerContext.CurrClientSolarSystem.
                                        GetObjectByObjId<ClientSpaceObject>(targetId);
                        if (targetObj != null)
                        {
                            // Casts to ClientSpaceShip for all four types, including DropBox. It
                            // uses GetLocation, while GetTargetLocationByTargetTypeAndId uses
                            // SmoothLocation.
                            jumpLocation = ((ClientSpaceShip)targetObj).GetLocation();
                            return true;
                        }
                    }
                    break;
                case SpaceObjectType.SpaceObjectType_Star:
                    {
                        var gdbStarInfo = PlayerContext.CurrClientSolarSystem.GetStar();

                        if (gdbStarInfo != null)
                        {
                            // The constant is read as parts per ten thousand that widen the keep
                            // distance. For example, radius 20000 with value 1500 gives
                            // 20000*(1+0.15) = 23000, which is then cast to int.
                            var randomCoefficient = 
                                PlayerContext.ConfigDataLoader.GetConfigDataConfigableConst(
                                FirstMeetSpaceGateUserGuideGroupId).Value;

                            // The star is taken to sit at the origin, and targetId is not used in
                            // this branch.
                            Vector3D targetLocation = Vector3D.zero;
                            jumpLocation = GetJumpLocation(targetLocation,
                                (int)(gdbStarInfo.Radius*(1.0+randomCoefficient/10000.0)));
                            return true;
                        }
                    }
                    break;
                case SpaceObjectType.SpaceObjectType_Planet:
                    {
                        var gdbPlanetInfo = PlayerContext.CurrClientSolarSystem.
                                        GetPlanetById((int)targetId);

                        if (gdbPlanetInfo != null)
                        {

                            // Uses the same widening as the star branch, but around the planet's
                            // own location. For example, radius 6000 with value 500 gives 6300.
                            var randomCoefficient = 
                                PlayerContext.ConfigDataLoader.GetConfigDataConfigableConst(
                                FirstMeetSpaceGateUserGuideGroupId).Value;

                            Vector3D targetLocation = new Vector3D(
                                gdbPlanetInfo.LocationX, gdbPlanetInfo.LocationY,
                                gdbPlanetInfo.LocationZ);
                            jumpLocation = GetJumpLocation(targetLocation,
                                (int)(gdbPlanetInfo.Radius*(1.0+randomCoefficient/10000.0)));
                            return true;
                        }
                    }
                    break;
                case SpaceObjectType.SpaceObjectType_PlanetLikeBuilding:
                {
                    var gdbPlanetLikeBuildingInfo = PlayerContext.CurrClientSolarSystem.
                        GetPlanetLikeBuildingById((int)targetId);

                    // This branch returns false directly when nothing is found; the others break
                    // to the final return false.
                    if (gdbPlanetLikeBuildingInfo == null)
                        return false;

                    var starLocation = new Vector3D(gdbPlanetLikeBuildingInfo.LocationX,
                        gdbPlanetLikeBuildingInfo.LocationY,
                        gdbPlanetLikeBuildingInfo.LocationZ);

                    var portalLocation = new Vector3D(gdbPlanetLikeBuildingInfo.PortalStation.LocationX,
                        gdbPlanetLikeBuildingInfo.PortalStation.LocationY,
                        gdbPlanetLikeBuildingInfo.PortalStation.LocationZ);

                    // The building's centre and its PortalStation position feed the portal
                    // calculation, with the radius divided by MinDistanceForEyesToShip and cast to
                    // int. No random offset is added, and PortalStation is read without a null
                    // check.
                    jumpLocation = SimSolarSystem.CalcPortalJumpTargetPos(starLocation, portalLocation,
                        (int)(gdbPlanetLikeBuildingInfo.Radius / MinDistanceForEyesToShip));
                    return true;
                }
                case SpaceObjectType.SpaceObjectType_SpaceStation:
                    {
                        var gdbSpaceStationInfo = PlayerContext.CurrClientSolarSystem.
                                        GetSpaceStationById((int)targetId);

                        if (gdbSpaceStationInfo != null)
                        {

                            // Both config entries are fetched by ResId before any choice is made.
                            // The order used below is: attached planet-like building portal, then
                            // collision RadiusMax*1.5 (4000 gives 6000), then ArroundDistance,
                            // then the station's exact location.
                            var spaceStation3DInfo = PlayerContext.ConfigDataLoader.
                                GetConfigDataSpaceStation3DInfo(gdbSpaceStationInfo.ResId);

                            var spaceStationResInfo = PlayerContext.ConfigDataLoader.
                                GetConfigDataSpaceStationResInfo(gdbSpaceStationInfo.ResId);



                            Vector3D targetLocation = new Vector3D(
                                gdbSpaceStationInfo.LocationX, gdbSpaceStationInfo.LocationY,
                                gdbSpaceStationInfo.LocationZ);

                            // When WithPlanetId names a planet-like building, the station itself
                            // is treated as that building's portal, and this takes priority over
                            // the config-based distances.
                            var planetLikeBuildingInfo = PlayerContext.CurrClientSolarSystem
                                .GetPlanetLikeBuildingById(gdbSpaceStationInfo.WithPlanetId);

                            if (planetLikeBuildingInfo != null)
                            {
                                var starLocation = new Vector3D(planetLikeBuildingInfo.LocationX,
                                    planetLikeBuildingInfo.LocationY,
                                    planetLikeBuildingInfo.LocationZ);

                                var portalLocation = new Vector3D(gdbSpaceStationInfo.LocationX, gdbSpaceStationInfo.LocationY,
                                    gdbSpaceStationInfo.LocationZ);

                                jumpLocation = SimSolarSystem.CalcPortalJumpTargetPos(starLocation, portalLocation,
                                    (int)(planetLikeBuildingInfo.Radius/MinDistanceForEyesToShip));
                                return true;
                            }

                            if (spaceStation3DInfo != null)
                            {

                                jumpLocation = GetJumpLocation(targetLocation,
                                    (int)(spaceStation3DInfo.Collision.RadiusMax * 1.5f));
                                return true;
                            }

                            if (spaceStationResInfo != null)
                            {
                                jumpLocation = GetJumpLocation(targetLocation, spaceStationResInfo.ArroundDistance);
                                return true;
                            }

                            // With no config data at all, the exact station position is returned
                            // without any keep distance or random offset.
                            jumpLocation = targetLocation;
                            return true;
                        }
                    }
                    break;
                case SpaceObjectType.SpaceObjectType_StarGate:
                    {
                        var gdbStargateInfo = PlayerContext.CurrClientSolarSystem.
                                        GetStarGateById((int)targetId);

                        if (gdbStargateInfo != null)
                        {

                            // Star gates use the same fallback order as stations, minus the portal
                            // step, with config looked up by ConfTempleteId.
                            var starGate3DInfo = PlayerContext.ConfigDataLoader.
                                GetConfigDataStargate3DInfo(gdbStargateInfo.ConfTempleteId);

                            var starGateInfo = PlayerContext.ConfigDataLoader.
                                GetConfigDataStarGateInfo(gdbStargateInfo.ConfTempleteId);

                            Vector3D targetLocation = new Vector3D(
                                gdbStargateInfo.LocationX, gdbStargateInfo.LocationY,
                                gdbStargateInfo.LocationZ);

                            if (starGate3DInfo != null)
                            {
                                jumpLocation = GetJumpLocation(targetLocation,
                                    (int)(starGate3DInfo.Collision.RadiusMax * 1.5f));
                                return true;
                            }

                            if (starGateInfo != null)
                            {
                                jumpLocation = GetJumpLocation(targetLocation, starGateInfo.ArroundDistance);
                                return true;
                            }

                            // Without either config entry, the gate's exact position is returned
                            // unchanged.
                            jumpLocation = targetLocation;
                            return true;
                        }
                    }
                    break;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Asks SimSolarSystem for a point that keeps targetKeepDistance from the target, measured
        /// against the self ship's current location. It then returns a random point within radius
        /// 5000 of that point, drawn from m_random, so repeated calls give different results.
        /// m_selfShipClientObj must be set.
        /// </summary>
        private Vector3D GetJumpLocation(Vector3D jumpTargetLocation, int targetKeepDistance)
        {
            var jumpInTarget = SimSolarSystem.CalcJumpTargetPos(jumpTargetLocation,
                m_selfShipClientObj.GetLocation(), targetKeepDistance);

            return CommonLogicUtil.GetRandomPostionInSphere(jumpInTarget, 5000, m_random);
        }

        /// <summary>
        /// Returns the target's current position for display or aiming. Ships use SmoothLocation,
        /// and planets, stations and gates use their stored coordinates. An unresolved target or
        /// unhandled type returns (0,0,0), which callers cannot tell apart from a real origin.
        /// </summary>
        protected Vector3D GetTargetLocationByTargetTypeAndId(
            SpaceObjectType type, uint targetId)
        {
            switch (type)
            {
                case SpaceObjectType.SpaceObjectType_PlayerShip:
                case SpaceObjectType.SpaceObjectType_NpcShip:
                case SpaceObjectType.SpaceObjectType_DropBox:
                case SpaceObjectType.SpaceObjectType_HiredCaptainShip:
                    {
                        var targetObj = PlayerContext.CurrClientSolarSystem.
                                        GetObjectByObjId<ClientSpaceObject>(targetId);

                        if (targetObj != null)
                        {
                            return ((ClientSpaceShip)targetObj).SmoothLocation;
                        }
                    }
                    break;
                case SpaceObjectType.SpaceObjectType_Planet:
                    {
                        var gdbPlanetInfo = PlayerContext.CurrClientSolarSystem.
                                        GetPlanetById((int)targetId);
                        if (gdbPlanetInfo != null)
                        {
                            return new Vector3D(
                                gdbPlanetInfo.LocationX, gdbPlanetInfo.LocationY,
                                gdbPlanetInfo.LocationZ);
                        }
                    }
                    break;
                case SpaceObjectType.SpaceObjectType_SpaceStation:
                    {
                        var gdbSpaceStationInfo = PlayerContext.CurrClientSolarSystem.
                                        GetSpaceStationById((int)targetId);
                        if (gdbSpaceStationInfo != null)
                        {

                            return new Vector3D(
                                gdbSpaceStationInfo.LocationX, gdbSpaceStationInfo.LocationY,
                                gdbSpaceStationInfo.LocationZ);
                        }
                    }
                    break;
                case SpaceObjectType.SpaceObjectType_StarGate:
                    {
                        var gdbStargateInfo = PlayerContext.CurrClientSolarSystem.
                                        GetStarGateById((int)targetId);
                        if (gdbStargateInfo != null)
                        {
                            return new Vector3D(
                                gdbStargateInfo.LocationX, gdbStargateInfo.LocationY,
                                gdbStargateInfo.LocationZ);
                        }
                    }
                    break;
                case SpaceObjectType.SpaceObjectType_Scene:
                {
                    // Scenes are looked up by instance id in the LB solar system info. The result
                    // is nullable, so HasValue guards the read.
                    var sceneInfo = PlayerContext.GetLBSolarSystemInfo()
                        .GetGlobalSceneByInstanceId(targetId);
                    if (sceneInfo.HasValue)
                    {
                        var scene = sceneInfo.Value;
                        return scene.m_location;
                    }
                }
                    break;
                default:
                    break;

            }
            return new Vector3D(0,0,0);
        }

        /// <summary>
        /// Opens the relogin UI through UIManager. If StartUITask returns null, the failure is only
        /// logged, and the caller continues as if nothing happened.
        /// </summary>
        protected void StartReloginUITask()
        {
            var reloginBySessionUIIntent = new ReloginBySessionUIIntent("ReloginUITask", null, "WaitForReloginConfirm");
            var uiTask = UIManager.Instance.StartUITask(reloginBySessionUIIntent);
            if (uiTask == null)
            {
                Debug.LogError("StartUITask for ReloginUITask fail");
            }
        }

        /// <summary>
        /// Stops this task; the bool argument is ignored.
        /// </summary>
        protected void OnReturnToLoginConfirmed(bool obj)
        {
            Stop();
        }

        /// <summary>
        /// Values above 1 are clamped to 1, and there is no lower clamp. When memory is rich and
        /// the entry is from space, the value is mapped into 0.8–1.0, so 0.5 becomes 0.8+0.1 = 0.9.
        /// Otherwise it is passed through unchanged.
        /// </summary>
        protected static void UpdateLoadingProcessValue(float value, EnterSolarSystemType enterType)
        {
            if (value > 1)
            {
                value = 1;
            }

            if (GameManager.Instance.IsMemoryRich() && enterType == EnterSolarSystemType.FromSpace)
            {
                ScreenFadeInOutUITask.UpdateProcessValue(0.8f + 0.2f * value);
            }
            else
            {
                ScreenFadeInOutUITask.UpdateProcessValue(value);
            }
        }

        protected ProjectXPlayerContext PlayerContext
        {
            // Uses an as-cast, so this is null if the game manager holds a different context type.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        #region AutoHide

        /// <summary>
        /// Resets the hidden flag and drops every outstanding pause count. It reads the interval in
        /// seconds from config and sets the first deadline to now plus that interval. For example,
        /// with an interval of 30 the UI may hide 30 seconds after init if no input or combat
        /// occurs.
        /// </summary>
        private void InitAutoHideData()
        {
            m_isUIHide = false;
            m_diableAutoHideCountDic.Clear();

            m_autoHideTimeInterval = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                (int)ConfigableConstId.ConfigableConstId_SolarSystemUIAutoHideTime).Value;
            m_autoHideTime = DateTime.Now.AddSeconds(m_autoHideTimeInterval);
            Debug.Log($"[自动隐藏]初始化自动隐藏,当前时间:{DateTime.Now},下次隐藏时间;{m_autoHideTime},时间间隔：{m_autoHideTimeInterval}");
        }

        /// <summary>
        /// Meant to run every frame. A deadline of DateTime.MaxValue turns the whole check off.
        /// Activity only restores the UI when no pause is recorded, so a UI hidden during a pause
        /// stays hidden until ResumeAutoHide clears the last one.
        /// </summary>
        private void TickForAutoHide()
        {
            if (m_autoHideTime == DateTime.MaxValue)
                return;
            
            // Holding any key, or the self ship being in a fight, counts as activity and pushes
            // the deadline one full interval ahead.
            if ((UnityEngine.Input.anyKey || (m_selfShipClientObj != null && m_selfShipClientObj.GetLBFireControll().IsInFight())))
            {
                if (m_isUIHide &&
                    m_diableAutoHideCountDic.Count == 0)
                {
                    AutoHideUI(false);
                }
                m_autoHideTime = DateTime.Now.AddSeconds(m_autoHideTimeInterval);
                return;
            }
            
            // Hiding happens only once the deadline has passed, no pause names are recorded, and
            // the UI is not already hidden.
            if (m_diableAutoHideCountDic.Count == 0)
            {
                if (!m_isUIHide && DateTime.Now > m_autoHideTime)
                {
                    AutoHideUI(true);
                }
            }
        }
        
        /// <summary>
        /// The cutscene start and end use the same name, so each start is balanced by its end;
        /// questId is not used.
        /// </summary>
        private void OnChapterQuestCutsceneStartNtf(int questId)
        {
            PauseAutoHide("ChapterQuestCutscene");
        }
        
        private void OnChapterQuestCutsceneEnd()
        {
            ResumeAutoHide("ChapterQuestCutscene");
        }

        /// <summary>
        /// Does nothing if the requested state is already current. A hide is refused while the
        /// camera watch state is not Normal or a user guide is active; the deadline is then moved
        /// one interval ahead so the next tick retries later.
        /// </summary>
        private void AutoHideUI(bool isHide)
        {
            Debug.Log(
                $"[自动隐藏]AutoHide isHide:{isHide} hideTime:{m_autoHideTime} currHideState:{m_isUIHide}");
            if (isHide == m_isUIHide)
            {
                return;
            }

            if (isHide)
            {
                if (m_currWatchState != SolarSystemShipCameraWatchState.Normal ||
                    UserGuideUITask.IsInUserGuide())
                {
                    m_autoHideTime = DateTime.Now.AddSeconds(m_autoHideTimeInterval);
                    return;
                }

                m_isUIHide = true;
                
                // Hiding masks the scene layers, with the tip window and common prompt layers
                // passed in the list, and starts the camera auto-rotation.
                SceneManager.Instance.SetLayerTransparentMask(
                    new List<string> {"TipWindowUILayer", "CommonPromptUILayer"});
                StartCameraRotate();
            }
            else
            {
                m_isUIHide = false;

                // Showing clears the mask and stops the rotation, the reverse of the hide branch.
                SceneManager.Instance.ClearLayerTransparentMask();
                EndCameraRotate();
            }
        }

        private void StartCameraRotate()
        {
            Debug.Log($"[自动隐藏] 开始旋转");
            // Reads m_shipLayerCtrl and its camera controller directly, so the ship layer
            // controller must exist when a hide goes ahead.
            m_shipLayerCtrl.m_shipCameraOperationCtrl.EnableCameraAutoRotate(true,
                80f);
        }

        private void EndCameraRotate()
        {
            Debug.Log($"[自动隐藏] 停止旋转");
            m_shipLayerCtrl.m_shipCameraOperationCtrl.EnableCameraAutoRotate(false, 0);
        }

        /// <summary>
        /// Counts nested pauses per name: the first pause stores 1 and each repeat adds 1, so
        /// pausing "A" twice leaves A=2. When the name is absent, TryGetValue leaves count at 0, so
        /// the log shows 1. It never changes the UI directly; it only blocks hiding and
        /// activity-based restoring.
        /// </summary>
        private void PauseAutoHide(string name)
        {
            int count;
            if (m_diableAutoHideCountDic.TryGetValue(name, out count))
            {
                m_diableAutoHideCountDic[name] = count + 1;
            }
            else
            {
                m_diableAutoHideCountDic[name] = 1;
            }
            
            Debug.Log($"[自动隐藏]PauseAutoHide by {name}, diableCount:{count + 1}");
        }

        /// <summary>
        /// Undoes one pause. A count below 2 removes the name, and a higher count is decremented,
        /// so A=2 becomes 1 and then is removed. Resuming an unknown name only logs.
        /// </summary>
        private void ResumeAutoHide(string name)
        {
            int count;
            if (m_diableAutoHideCountDic.TryGetValue(name, out count))
            {
                if (count < 2)
                {
                    m_diableAutoHideCountDic.Remove(name);
                    Debug.Log($"[自动隐藏]ResumeAutoHide by {name}, diableCount:{0}");
                }
                else
                {
                    m_diableAutoHideCountDic[name] = count - 1;
                    Debug.Log($"[自动隐藏]ResumeAutoHide by {name}, diableCount:{count - 1}");
                }
            }
            else
            {
                Debug.Log($"[自动隐藏]ResumeAutoHide by {name},not exist ");
            }

            // Once no pause names remain, a UI hidden during the pause is shown again.
            if (m_isUIHide && m_diableAutoHideCountDic.Count == 0)
            {
                AutoHideUI(false);
            }
            
            // The deadline is always reset, so a full interval must pass after any resume before
            // the next auto-hide.
            m_autoHideTime = DateTime.Now.AddSeconds(m_autoHideTimeInterval);
        }
        #endregion
    }
}
