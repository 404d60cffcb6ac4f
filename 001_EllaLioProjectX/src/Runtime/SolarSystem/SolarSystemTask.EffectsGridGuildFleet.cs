/*
 * Decides, per frame and per shot, whether a combat effect is spawned, using live effect counts, a
 * per-frame creation counter, the player's effect setting and random rolls scaled by display
 * performance. It also re-centres the space grid on the player's ship, then re-places the layer
 * objects whose layer positions come from world locations. Guild fleet requests (fleet jump,
 * stargate use, focus fire, protect) are gated by cooldown, operation-time and fleet checks before
 * they go out through PlayerContext, and failure acknowledgements are shown as tip windows. Solar
 * system HUD markers for stations, stargates, planets, the star and global scenes are refreshed
 * with screen position, visibility and surface distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime.TaskNs;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.ZendaNex.Runtime;
using UnityEngine.Profiling;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using Dest.Math;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        /// <summary>
        /// Gives 200 when the object is inside the ship layer camera's view and 0 otherwise, so
        /// on-screen objects get the higher display priority.
        /// </summary>
        protected float GetDispalyPriorityByViewPort(SpaceObjectControllerBase spaceObjectCtrl)
        {
            if (spaceObjectCtrl.IsObjectVisibleByCamera(m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera()))
            {
                return 200f;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// True only for ship controllers that are not the player's own ship; scene objects, drop
        /// boxes and the self ship all give false.
        /// </summary>
        protected bool IsOtherSpaceShip(SpaceObjectControllerBase spaceObject)
        {
            if(!(spaceObject is SpaceShipController))
            {
                return false;
            }

            if (spaceObject == m_selfShipCtrl)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches only the three non-ship controller types, so a SpaceShipController is never
        /// counted as a space object here.
        /// </summary>
        protected bool IsSpaceObject(SpaceObjectControllerBase spaceObject)
        {
            return spaceObject is SpaceSimpleObjectController || spaceObject is SpaceDropBoxController || spaceObject is SpaceSceneObjectController;
        }
        /// <summary>
        /// Bullet budget: the soft limit is reached at m_bulletDisplayLimit active bullets, and the
        /// heavy limit at 1.5 times that, or once this frame's approvals reach
        /// SingleFrameTickEffectCreateCountLimit. With a limit of 40, 40 active bullets is busy and
        /// 60 is heavily over.
        /// </summary>
        protected bool IsCreateBulletEffect(SpaceShipController srcShip, SpaceShipController targetShip, EffectImportantLevel importantLevel = EffectImportantLevel.Normal)
        {
            bool reachCountLimit = SpaceEffectManager.Instance.ActiveBulletCount >= m_bulletDisplayLimit;
            bool exceedCountlimitHeavily = (SpaceEffectManager.Instance.ActiveBulletCount >= m_bulletDisplayLimit * 1.5f) || m_currFrameTickEffectCreateCount >= SingleFrameTickEffectCreateCountLimit;
            var isCreateEffect = IsCreateEffectImp(srcShip, targetShip, importantLevel, reachCountLimit, exceedCountlimitHeavily);
            // Only approved effects add to the per-frame counter, so refused requests do not use
            // up the frame's creation allowance.
            if(isCreateEffect)
            {
                OnEffectWouldCreated();
            }
            return isCreateEffect;
        }

        /// <summary>
        /// Same decision as IsCreateBulletEffect, but measured against active space effects and
        /// m_spaceEffectDisplayLimit. Both methods share the single per-frame counter.
        /// </summary>
        protected bool IsCreateSpaceEffect(SpaceShipController srcShip, SpaceShipController targetShip, EffectImportantLevel importantLevel = EffectImportantLevel.Normal)
        {
            bool reachCountLimit = SpaceEffectManager.Instance.ActiveSpaceEffectCount >= m_spaceEffectDisplayLimit;
            bool exceedCountlimitHeavily = (SpaceEffectManager.Instance.ActiveSpaceEffectCount >= m_spaceEffectDisplayLimit * 1.5f) || m_currFrameTickEffectCreateCount >= SingleFrameTickEffectCreateCountLimit;
            var isCreateEffect = IsCreateEffectImp(srcShip, targetShip, importantLevel, reachCountLimit, exceedCountlimitHeavily);
            if (isCreateEffect)
            {
                OnEffectWouldCreated();
            }
            return isCreateEffect;
        }

        /// <summary>
        /// Any effect that involves the player's ship as source or target takes the self rules; all
        /// the rest take the rules for other ships.
        /// </summary>
        protected bool IsCreateEffectImp(SpaceShipController srcShip, SpaceShipController targetShip, EffectImportantLevel importantLevel = EffectImportantLevel.Normal, bool reachCountLimit = false, bool exceedCountlimitHeavily = false)
        {
            if(srcShip == m_selfShipCtrl || targetShip == m_selfShipCtrl)
            {
                return IsCreateEffectImp4Self(srcShip, targetShip, importantLevel, reachCountLimit, exceedCountlimitHeavily);
            }
            else
            {
                return IsCreateEffectImp4Other(srcShip, targetShip, importantLevel, reachCountLimit, exceedCountlimitHeavily);
            }
        }

        /// <summary>
        /// The self-launch branch returns before the heavy-limit roll, so the player's own shots
        /// never face the 1-in-20 cut. Only effects aimed at the player do.
        /// </summary>
        protected bool IsCreateEffectImp4Self(SpaceShipController srcShip, SpaceShipController targetShip, EffectImportantLevel importantLevel = EffectImportantLevel.Normal, bool reachCountLimit = false, bool exceedCountlimitHeavily = false)
        {
            bool isDisableOtherShipEffect = false;
            // Without a PlayerContext the setting is read as false.
            if(PlayerContext != null)
            {
                isDisableOtherShipEffect = PlayerContext.GetLBUserSetting().GetSpecialEffectState();
            }
            if(srcShip == m_selfShipCtrl && targetShip == m_selfShipCtrl) // self emit energy
            {
                return true;
            }
            else if(srcShip == m_selfShipCtrl)  // self launch
            {
                // Rates are rolled only when busy or when the setting is false. Under the soft
                // limit with the setting true, a self launch is always shown.
                if(reachCountLimit || !isDisableOtherShipEffect)
                {
                    return IsMeetEffectCreateRate(m_selfLaunchEffectCreateRate, importantLevel);
                }
                else
                {
                    return true;
                }
            }

            // IsMeetRate(20) passes about once in 20 calls, so when heavily over the limit roughly
            // 95% of effects aimed at the player are dropped before the rate roll.
            if(exceedCountlimitHeavily && !IsMeetRate(20))
            {
                return false;
            }

            if(targetShip == m_selfShipCtrl) // target self
            {
                // The busy rate table applies when over the soft limit or when the setting is
                // false. Otherwise the normal table is used.
                if (reachCountLimit || !isDisableOtherShipEffect)
                {
                    return IsMeetEffectCreateRate(m_selfTargetEffectCreateRateOnBusy, importantLevel);
                }
                else
                {
                    return IsMeetEffectCreateRate(m_selfTargetEffectCreateRateOnNormal, importantLevel); ;
                }
            }

            // Reached only when neither ship is the player's, which the dispatcher in
            // IsCreateEffectImp never routes here.
            return false;
        }

        /// <summary>
        /// Effects between two non-player ships are created only when the user setting returns
        /// true. Then a 1-in-20 gate applies at either count limit, and finally a rate roll whose
        /// table depends on the source ship.
        /// </summary>
        protected bool IsCreateEffectImp4Other(SpaceShipController srcShip, SpaceShipController targetShip, EffectImportantLevel importantLevel = EffectImportantLevel.Normal, bool reachCountLimit = false, bool exceedCountlimitHeavily = false)
        {
            bool isDisableOtherShipEffect = false;
            if (PlayerContext != null)
            {
                isDisableOtherShipEffect = PlayerContext.GetLBUserSetting().GetSpecialEffectState();
            }

            if (!isDisableOtherShipEffect)
            {
                return false;
            }

            if(reachCountLimit || exceedCountlimitHeavily)
            {
                if(!IsMeetRate(20))
                {
                    return false;
                }
            }

            // A null source ship, or one whose display is inactive, falls to the non-display rate
            // table.
            if(srcShip != null && srcShip.DisplayActive)
            {
                return IsMeetEffectCreateRate(m_displayShipEffectCreateRate, importantLevel);
            }
            else
            {
                return IsMeetEffectCreateRate(m_noneDisplayShipEffectCreateRate, importantLevel);
            }
        }
        /// <summary>
        /// rateInfo is indexed by the current display performance level, so it needs one entry for
        /// each level. Urgent always passes. Normal passes when a roll in [0, rate] is under 2, and
        /// higher levels when it is under 1. With a rate of 10, that is about 20% for Normal and
        /// 10% for the others. A rate of 1 or less passes almost always.
        /// </summary>
        protected bool IsMeetEffectCreateRate(int[] rateInfo, EffectImportantLevel importantLevel = EffectImportantLevel.Normal)
        {
            if(importantLevel == EffectImportantLevel.Urgent)
            {
                return true;
            }

            bool isWantLighterEffect = importantLevel > EffectImportantLevel.Normal;
            float importantBufferRate = isWantLighterEffect ? 1 : 2;
            var curDisplyPerformance = GetDisplayPerformanceLevel();
            var random = UnityEngine.Random.Range(0f, rateInfo[(int)curDisplyPerformance]);
            return random < (1 * importantBufferRate);
        }

        /// <summary>
        /// Passes when a float roll in [0, rateValue] is below 1, so about 1 in rateValue. A value
        /// of 1 or less nearly always passes.
        /// </summary>
        protected bool IsMeetRate(int rateValue)
        {
            var random = UnityEngine.Random.Range(0f, rateValue);
            return random < 1;
        }

        /// <summary>
        /// Counts approved effects since the last call to ClearFrameTickEffectCreateCount. That
        /// count feeds the heavy-limit test.
        /// </summary>
        private void OnEffectWouldCreated()
        {
            m_currFrameTickEffectCreateCount++;
        }

        private void ClearFrameTickEffectCreateCount()
        {
            m_currFrameTickEffectCreateCount = 0;
        }

        // pipeline handle
        // before update space object view;
        protected bool UpdateSpaceGridDataCtx(SolarSystemTaskUpdatePipeLineCtx solarSystemPipeCtx = null)
        {
            // Returns false, leaving the grid untouched, when there is no player context or self
            // ship yet.
            var playerCtx = ZendaNex.Runtime.GameManager.Instance.GetPlayerContext<ProjectXPlayerContext>();
            if(playerCtx == null || playerCtx.SelfShip == null)
            {
                return false;
            }

            // The ship counts as inside the current centre grid until it is 100000 beyond the
            // grid's edge on some axis. This keeps the centre from flipping back and forth when
            // the ship moves near a border.
            if(IsInGride(m_currCenterGridIndex, SpaceGideSize,100000, playerCtx.SelfShip.Location))
            {
                return false;
            }

            // The pipeline context is flagged so that the later grid-change steps know to run in
            // this update.
            if(solarSystemPipeCtx != null)
            {
                solarSystemPipeCtx.m_isCenterSpaceGridChanged = true;
            }

            // The new centre location is the grid index times the grid size on each axis. For
            // example, size 1000 and index (2, -1, 0) give (2000, -1000, 0).
            m_currCenterGridIndex = CommonDefine_SolarSystemUtil.GetGridIndexForPoint(SpaceGideSize, playerCtx.SelfShip.Location);
            m_currCenterGridLocation.x = m_currCenterGridIndex.X * SpaceGideSize;
            m_currCenterGridLocation.y = m_currCenterGridIndex.Y * SpaceGideSize;
            m_currCenterGridLocation.z = m_currCenterGridIndex.Z * SpaceGideSize;
            return true;
        }

        /// <summary>
        /// Runs when the centre grid changes, before resources load. Celestials entering view get
        /// layer objects, leaving ones lose their object and HUD tag, and every remaining object's
        /// layer position is re-derived from its world location.
        /// </summary>
        protected void PreProcessBeforeResLoad4GridChanged(SolarSystemTaskUpdatePipeLineCtx pipeCtx)
        {
            foreach (var celestial in pipeCtx.m_enterViewCelestialList)
            {                
                CreateCelestialInLayer(celestial);
            }

            foreach (var celestial in pipeCtx.m_leaveViewCelestialList)
            {
                m_celestialLayerCtrl.RemoveSpaceObject(celestial.ObjId);

                // remove hudEffect
                if (m_hudLayerCtrl != null)
                {
                    m_hudLayerCtrl.RemoveTargetTag(celestial.ObjId);
                }
            }

            m_celestialLayerCtrl.ForeachSpaceObject((elem) =>
            {
                elem.SetLocation(Transform2CelestialLayerLocation(elem.ClientSpaceObject.Location));
            });

            m_shipLayerCtrl.ForeachSpaceObject((elem) =>
            {
                // The player's own ship is skipped, so its layer position is not rewritten here.
                if (elem.ClientSpaceObject != m_selfShipClientObj)
                {
                    elem.SetLocation(Transform2ShipLayerLocation(elem.ClientSpaceObject.Location));
                }
            });            
        }

        /// <summary>
        /// Runs after resource loading, and tells each newly created celestial controller its
        /// resources are ready. Entries with no controller in the layer are skipped.
        /// </summary>
        protected void UpdateView4GridChanged(SolarSystemTaskUpdatePipeLineCtx pipeCtx)
        {
            foreach (var celestial in pipeCtx.m_enterViewCelestialList)
            {
                SpaceObjectControllerBase ctrl = m_celestialLayerCtrl.GetSpaceObjectById(celestial.ObjId);

                if (ctrl != null)
                {
                    ctrl.OnResourcesReady();
                }
            }
        }

        /// <summary>
        /// Axis-aligned cube test with inclusive bounds. halfRange is half the grid size plus the
        /// buffer. With size 200000 and buffer 100000 it is 200000, so each coordinate must lie
        /// within 200000 of the grid centre.
        /// </summary>
        protected bool IsInGride(SpaceGrideIndex gridIndex, double gridSize, double bufferSize, Vector3D point)
        {
            var gridCenter = CommonDefine_SolarSystemUtil.GetGridCenterPosByIndex(gridSize, gridIndex);
            double halfRange = gridSize / 2 + bufferSize;
            if (System.Math.Abs(point.x - gridCenter.x) <= halfRange &&
                System.Math.Abs(point.y - gridCenter.y) <= halfRange &&
                System.Math.Abs(point.z - gridCenter.z) <= halfRange)
            {
                return true;
            }
            return false;
        }

        #region 逻辑流程探讨

        /// <summary>
        /// Both fleet movement notifications call the same fire-control AI-state handler with both
        /// flags false.
        /// </summary>
        private void OnGuildFleetMembersJumpingNtf()
        {
            OnFireCtrlDelegateToAIStateChangeImp(false, false);
        }

        /// <summary>
        /// 军团所有成员跳星门服务器通知
        /// </summary>
        private void OnGuildFleetMembersUseStargateNtf()
        {
            OnFireCtrlDelegateToAIStateChangeImp(false, false);
        }

        /// <summary>
        /// 军团所有成员跳星门回调
        /// </summary>
        /// <param name="result">回调结果</param>
        private void OnGuildFleetMembersUseStargateAck(int result)
        {
            // Only non-OK results are acted on, by showing the error code as a tip window. Success
            // is silent.
            if(result != (int)ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
        }

        /// <summary>
        /// 军团所有成员跳转回调
        /// </summary>
        /// <param name="result"></param>
        private void OnGuildFleetMembersJumpingAck(int result)
        {
            if(result != (int)ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
        }

        /// <summary>
        /// UI层请求军团所有成员跳转到UI层选中对象
        /// </summary>
        /// <param name="type"></param>
        /// <param name="targetId"></param>
        private void OnUIGuildFleetMembersJumpingToTarget(SpaceObjectType type, uint targetId)
        {
            // The fleet cooldown is checked before anything else, and a tip window reports it when
            // still active.
            if (!LbGuild.CheckFleetOperationCdTime(GuildFleetOperationType.MembersJumping))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.Error_Guild_Fleet_On_Cd, true);
                return;
            }
            
            //如果是场景，直接选中就能跳转，不需要检测跳转条件，其余要求检测
            if (type == SpaceObjectType.SpaceObjectType_Scene)
            {
                // Scene targets are sent by id with a zero vector. Other targets are sent with id
                // 0 and a computed location, so each request carries either an id or a location.
                SendGuildFleetMembersJumpingReq(targetId, new Vector3D());
            }
            else
            {
                Vector3D jumpLocation;
                // If no jump location can be derived for the target, the request is dropped with
                // only a log entry and no tip window.
                if (!GetJumpToTargetLocationByUITargetId(type, targetId, out jumpLocation))
                {
                    Debug.LogError($"OnUIJumpToLocationWithFleet error: can't jump to target, type = {type}, id = {targetId}");
                    return;
                }
                SendGuildFleetMembersJumpingReq(0, jumpLocation);
            }
        }

        /// <summary>
        /// 发送军团所有成员跳转请求
        /// </summary>
        /// <param name="targetId"></param>
        /// <param name="jumpLocation"></param>
        private void SendGuildFleetMembersJumpingReq(uint targetId, Vector3D jumpLocation)
        {
            // Fails silently here, since any feedback is left to CheckOprationTimeInSpace, which
            // is called with true.
            if (!PlayerContext.CheckOprationTimeInSpace(true))
            {
                return;
            }
            ulong fleedId = LbGuild.GetGuildFleetId();
            int errorCode;
            // The fleet-side check supplies the error code shown when the jump is refused.
            if (LbGuild.CheckForGuildFleetMembersJumping(fleedId, out errorCode))
            {
                PlayerContext.SendGuildFleetMembersJumpingReq(fleedId, jumpLocation, targetId);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode, true);
            }
        }

        /// <summary>
        /// UI请求军团所有成员跳星门
        /// </summary>
        /// <param name="starGate"></param>
        private void OnUIGuildFleetMembersUseStargate(GDBStargateInfo starGate)
        {
            // Checks the MembersJumping cooldown, so stargate use and fleet jumps share one
            // cooldown.
            if (!LbGuild.CheckFleetOperationCdTime(GuildFleetOperationType.MembersJumping))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.Error_Guild_Fleet_On_Cd, true);
                return;
            }
            if (!PlayerContext.CheckOprationTimeInSpace(true))
            {
                return;
            }
            ulong fleedId = LbGuild.GetGuildFleetId();
            int errorCode;
            if (LbGuild.CheckForGuildFleetMembersUseStargate(fleedId, out errorCode))
            {
                PlayerContext.SendGuildFleetMembersUseStargateReq(fleedId, starGate.Id);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode, true);
            }
        }
        /// <summary>
        /// UI请求军团舰队集中火力化目标
        /// </summary>
        /// <param name="target"></param>
        private void OnUIGuildFleetFireFocusTarget(ILBSpaceTarget target)
        {
            //选中的目标就是集火目标，不用再次做请求
            if (target.GetObjectId() == LbGuild.GetFleetFireFocusTargetId())
            {
                return;
            }
            ulong fleetId = LbGuild.GetGuildFleetId();
            int errorCode;
            if (LbGuild.CheckForGuildFleetFireFocusTargetReq(fleetId, m_selfShipClientObj, target, out errorCode))
            {
                LBWeaponGroupBase useEquip = null;
                // The flagship rates the attack warning by its first high-slot weapon group; any
                // other ship uses its normal attack group.
                if (m_selfShipClientObj.IsGuildFlagShip())
                {
                    useEquip = m_selfShipClientObj.GetLBInSpaceWeaponEquip().GetHighSlotWeaponGroupByIndex(0);//旗舰高槽1
                }
                else
                {
                    useEquip = m_selfShipClientObj.GetLBInSpaceWeaponEquip().GetNormalAttackWeaponGroup();//旗舰的其他船则用普通攻击武器器
                }
                // When the warning box is shown (true), the request is left to the callback handed
                // to it. When no box is needed, it is sent right here, so each path sends at most
                // once.
                if (!CheckIsShowAttackWarningBox(target, useEquip, ()=> { PlayerContext.SendGuildFleetFireFocusTargetReq(fleetId, target.GetObjectId()); }))
                {
                    PlayerContext.SendGuildFleetFireFocusTargetReq(fleetId, target.GetObjectId());
                }
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode, true);
            }
        }

        /// <summary>
        /// UI请求军团舰队集中重点保护目标
        /// </summary>
        /// <param name="target"></param>
        private void OnUIGuildFleetProtectTarget(ILBSpaceTarget target)
        {
            //本地重复设置相同的对象，就没必要在向服务器请求了。
            if (target.GetObjectId() == LbGuild.GetFleetProtectTargetId())
            {
                return;
            }
            ulong fleetId = LbGuild.GetGuildFleetId();
            int errorCode;
            if (LbGuild.CheckForGuildFleetProtectTargetReq(fleetId, m_selfShipClientObj, target, out errorCode))
            {
                PlayerContext.SendGuildFleetProtectTargetReq(fleetId, target.GetObjectId());
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode, true);
            }
        }

        /// <summary>
        /// Resolved through PlayerContext on every access, so PlayerContext must be non-null
        /// whenever the fleet handlers run.
        /// </summary>
        private LogicBlockGuildClient LbGuild => PlayerContext.GetLBGuild();

        #endregion

        #region 太阳系界面数据

        /// <summary>
        /// Distance is measured surface to surface: the centre distance minus the target radius
        /// minus the ship's largest radius, clamped at 0. For example, 5000 - 1200 - 300 gives
        /// 3500, and 1000 - 1200 - 300 gives 0.
        /// </summary>
        protected void UpdateSolarSystemConfigObjects(uint id, SpaceObjectType spcaObjectType, Vector3D position, float radius, string name, bool isSelected)
        {
            bool visible = false;
            double distance = System.Math.Max(0, m_selfShipClientObj.CalcDistanceToTarget(position) - radius - m_selfShipClientObj.GetSpaceObjectRadiusMax());

            // Stations, stargates and scenes are projected through the ship layer and its camera.
            // Planets and the star go through the celestial layer and its camera.
            if (spcaObjectType == SpaceObjectType.SpaceObjectType_SpaceStation || spcaObjectType == SpaceObjectType.SpaceObjectType_StarGate || spcaObjectType == SpaceObjectType.SpaceObjectType_Scene)
            {
                var location = Transform2ShipLayerLocation(position);
                var targetImagePos = m_shipLayerCtrl.transform.TransformPoint(location);
                var shipScreenPos = m_shipLayerCtrl.GetSpaceObjectScreenPosition(targetImagePos);
                visible = CommonUIUtil.IsObjectVisibleByCamera(targetImagePos, m_shipLayerCtrl.m_shipCameraTransformCtrl.m_camera);
                // The HUD is updated whether or not the object is visible, and the visible flag is
                // passed along.
                m_hudLayerCtrl.UpdateSolarSystemConfigObjects(visible, id, spcaObjectType, shipScreenPos, name, isSelected, distance);
            }
            else
            {
                var location = Transform2CelestialLayerLocation(position);
                var targetImagePos = m_celestialLayerCtrl.transform.TransformPoint(location);
                var shipScreenPos = m_celestialLayerCtrl.GetSpaceObjectScreenPosition(targetImagePos);
                visible = CommonUIUtil.IsObjectVisibleByCamera(targetImagePos, m_celestialLayerCtrl.GetCelestialLayerCamera());
                m_hudLayerCtrl.UpdateSolarSystemConfigObjects(visible, id, spcaObjectType, shipScreenPos, name, isSelected, distance);
            }
        }

        private void UpdateSpaceStationsList()
        {
            // Stations with no cached name get an empty name, and those with no 3D config get
            // radius 0.
            foreach (var station in m_GDBSolarSystemInfo.SpaceStations)
            {
                string name;
                if(!m_spaceStationId2NameDic.TryGetValue(station.Id, out name))
                {
                    name = string.Empty;
                }
                var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceStation3DInfo(station.ResId);
                var radius = config == null ? 0 : config.Collision.RadiusMax;
                UpdateSolarSystemConfigObjects((uint)station.Id, SpaceObjectType.SpaceObjectType_SpaceStation, new Vector3D(station.LocationX, station.LocationY, station.LocationZ), radius, name, IsSelectedSpaceObject(SpaceObjectType.SpaceObjectType_SpaceStation, (uint)station.Id));
            }
        }

        private void UpdateStarGatesList()
        {
            foreach (var startgate in m_GDBSolarSystemInfo.StarGates)
            {
                string name;
                // Same fallbacks as stations, with the collision radius read from the stargate's
                // 3D config.
                if (!m_starGateId2NameDic.TryGetValue(startgate.Id, out name))
                {
                    name = string.Empty;
                }
                var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataStargate3DInfo(startgate.ConfTempleteId);
                var radius = config == null ? 0 : config.Collision.RadiusMax;
                UpdateSolarSystemConfigObjects((uint)startgate.Id, SpaceObjectType.SpaceObjectType_StarGate, new Vector3D(startgate.LocationX, startgate.LocationY, startgate.LocationZ), radius, name, IsSelectedSpaceObject(SpaceObjectType.SpaceObjectType_StarGate, (uint)startgate.Id));
            }
        }

        private void UpdatePlantsList()
        {
            string name;
            // Planets use their own radius from the solar system data rather than a 3D config.
            foreach (var planet in m_GDBSolarSystemInfo.Planets)
            {
                if (!m_plantId2NameDic.TryGetValue(planet.Id, out name))
                {
                    name = string.Empty;
                }
                UpdateSolarSystemConfigObjects((uint)planet.Id, SpaceObjectType.SpaceObjectType_Planet, 
                    new Vector3D(planet.LocationX, planet.LocationY, planet.LocationZ), (float)planet.Radius, name, IsSelectedSpaceObject(SpaceObjectType.SpaceObjectType_Planet, (uint)planet.Id));
            }

            // The star is placed at the system's GLocationX and GLocationZ with y set to 0, and is
            // labelled with the solar system name.
            UpdateSolarSystemConfigObjects((uint)m_GDBSolarSystemInfo.Star.Id, SpaceObjectType.SpaceObjectType_Star, 
                new Vector3D(m_GDBSolarSystemInfo.GLocationX, 0, m_GDBSolarSystemInfo.GLocationZ), 
                (float)m_GDBSolarSystemInfo.Star.Radius, m_solarSystemName, IsSelectedSpaceObject(SpaceObjectType.SpaceObjectType_Star, (uint)m_GDBSolarSystemInfo.Star.Id));
        }

        private void UpdateGlobalScene()
        {
            var lbSolarInfo = PlayerContext.GetLBSolarSystemInfo();
            LinkedList<GlobalSceneInfo> sceneInfos = lbSolarInfo.GetGlobalSceneListInOrder();
            // The name cache is rebuilt when the count differs or a listed scene is missing from
            // it. Add throws if an instance id appears twice.
            if(m_globalSceneId2NameDict.Count != sceneInfos.Count || sceneInfos.Any(s => !m_globalSceneId2NameDict.ContainsKey(s.m_sceneInstanceId)))
            {
                m_globalSceneId2NameDict.Clear();
                foreach (var item in sceneInfos)
                {
                    if (!string.IsNullOrEmpty(item.m_sceneReplaceName))
                    {
                        m_globalSceneId2NameDict.Add(item.m_sceneInstanceId, item.m_sceneReplaceName);
                    }
                    else
                    {
                        // Without a replacement name, the displayed name comes from the scene
                        // config's string key in the default string table.
                        var sceneInfoCfg = ConfigDataLoader.GetConfigDataSceneInfo(item.m_sceneId);
                        m_globalSceneId2NameDict.Add(item.m_sceneInstanceId, StringTableProvider.GetStringInDefaultStringTable(sceneInfoCfg.NameStrKey));
                    }
                }
            }
            
            // Scenes are drawn with radius 0, so their distance is measured to the scene's
            // location point.
            foreach (var item in sceneInfos)
            {
                string name;
                if (!m_globalSceneId2NameDict.TryGetValue(item.m_sceneInstanceId, out name))
                {
                    name = string.Empty;
                }
                UpdateSolarSystemConfigObjects(item.m_sceneInstanceId, SpaceObjectType.SpaceObjectType_Scene, item.m_location, 0, name, IsSelectedSpaceObject(SpaceObjectType.SpaceObjectType_Scene, item.m_sceneInstanceId));
            }
        }

        private void UpdateSolarSystemStaticObjectsHud()
        {
            // Skips the whole refresh until all three layer controllers exist, since every marker
            // needs the ship or celestial layer and the HUD.
            if (m_shipLayerCtrl == null || m_celestialLayerCtrl == null || m_hudLayerCtrl == null)
            {
                return;
            }
            //太阳系星球、空间站、星门、工作场地
            UpdateSpaceStationsList();
            UpdateStarGatesList();
            UpdatePlantsList();
            UpdateGlobalScene();
        }

        #endregion

    }
}
