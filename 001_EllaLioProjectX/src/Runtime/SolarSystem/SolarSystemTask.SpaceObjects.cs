/*
 * Turns logical space objects into scene controllers and reacts to ship and space-object events
 * for the solar-system scene. CreateSpaceObjectInLayer looks up the client object named by an
 * enter message, builds its controller in the ship layer at the converted location and counts it
 * against shared display limits. OnSpaceObjectCreateFinalComplete then replays buffs and creation
 * or invisibility effects on the finished controller. UpdateSpaceObjectStateFromLogicData routes
 * each ship controller through per-kind methods into one shared step that pushes smoothed movement
 * into the controller and ticks it. The event handlers keep selection, lock, weapon tracing,
 * camera, HUD and sound state consistent as ships go invisible, die, leave view or leave fight,
 * and forward most notices to the UI task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.SimSolarSystemNs;
using EllaLio.Utils;
using Dest.Math;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        /// <summary>
        /// Runs on a controller whose creation has finished, so that effects for state the ship
        /// already carries are shown on it. Each buff is fed through OnShipBuffAttached with a null
        /// third argument, the same path a newly attached buff would take.
        /// </summary>
        protected void OnSpaceObjectCreateFinalComplete(SpaceObjectControllerBase ctrl)
        {
            ClientSpaceShip instance = ctrl.ClientSpaceObject as ClientSpaceShip;
            if (instance != null)
            {
                // Three passes over the ship's buff container: fight buffs, then ship-animation
                // buffs, then pure display-effect buffs. Buffs of any other type are not replayed
                // here.
                IEnumerable<LBShipFightBuf> allFightBufViewList = ((LogicBlockShipCompBufContainerClient)instance.GetLBBufContainer()).GetAllFightBufViewList();
                foreach (LBShipFightBuf fightBuf in allFightBufViewList)
                {
                    this.OnShipBuffAttached(instance, fightBuf, null);
                }
                IEnumerable<LBBufBase> animationBufList = ((LogicBlockShipCompBufContainerClient)instance.GetLBBufContainer()).GetBufListByBufType(BufType.BufType_ShipAnimation);
                foreach (LBBufBase animationBuf in animationBufList)
                {
                    this.OnShipBuffAttached(instance, animationBuf, null);
                }
                IEnumerable<LBBufBase> displayEffectBufList = ((LogicBlockShipCompBufContainerClient)instance.GetLBBufContainer()).GetBufListByBufType(BufType.BufType_PureDisplayEffect);
                foreach (LBBufBase displayEffectBuf in displayEffectBufList)
                {
                    this.OnShipBuffAttached(instance, displayEffectBuf, null);
                }
            }
            // This check is separate from the ClientSpaceShip block above, so an NPC ship gets
            // both its buffs and its creation effect. An object that is not a ship skips both
            // blocks.
            if (ctrl.ClientSpaceObject is ClientNpcSpaceShip)
            {
                ClientNpcSpaceShip clientNpcSpaceShip = ctrl.ClientSpaceObject as ClientNpcSpaceShip;
                // A CreateAnimEffect of zero means the NPC has no creation effect to play.
                if (clientNpcSpaceShip.CreateAnimEffect != 0)
                {
                    this.OnNPCShipAnimEffect(clientNpcSpaceShip, clientNpcSpaceShip.CreateAnimEffect, 1u, 1u, 1);
                }
            }
            else if (ctrl.ClientSpaceObject is ClientPlayerSpaceShip)
            {
                ClientPlayerSpaceShip target = ctrl.ClientSpaceObject as ClientPlayerSpaceShip;
                SpaceShipController spaceShipController = ctrl as SpaceShipController;
                // A player ship that is already invisible when its controller is created starts
                // the invisible-start effect immediately. The effect is skipped when the
                // controller is not a SpaceShipController.
                if (target.GetLBSpaceTarget().IsInvisible() && spaceShipController != null)
                {
                    spaceShipController.GetShipEffectCtrl().PlayNamedEffect(ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleStart, null);
                }
            }
        }

        /// <summary>
        /// Builds the ship-layer controller for one object entering the scene, chosen by the enter
        /// message's object type. Every case reads the client object from the current solar system
        /// by ObjectId and converts its Location with Transform2ShipLayerLocation. On a failed
        /// create the error is logged and null is returned; an unhandled type also returns null.
        /// </summary>
        protected SpaceObjectControllerBase CreateSpaceObjectInLayer(ProSpaceObjectEnterInfo enterInfo)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.GetPlayerContext<ProjectXPlayerContext>();
            SpaceObjectType spaceObjectType = (SpaceObjectType)enterInfo.SpaceObjectType;
            // The user's ship display setting only affects ship kinds. When it is off, ships are
            // created with the hidden flag set.
            bool isShipDisplayHidden = !playerContext.GetLBUserSetting().GetShipDisplayState();
            switch (spaceObjectType)
            {
                case SpaceObjectType.SpaceObjectType_Moon:
                {
                    // The object must already exist in CurrClientSolarSystem, because its Location
                    // is read straight away.
                    ClientMoon clientMoon = playerContext.CurrClientSolarSystem.GetObjectByObjId<ClientMoon>(enterInfo.ObjectId);
                    Vector3 location = Transform2ShipLayerLocation(clientMoon.Location);
                    MoonController moonController = this.m_shipLayerCtrl.CreateMoon(clientMoon, location, this);
                    if (moonController == null)
                    {
                        Debug.LogError("CreateMoon in layer fail");
                    }
                    return moonController;
                }
                case SpaceObjectType.SpaceObjectType_StarGate:
                {
                    ClientStarGate clientStarGate = playerContext.CurrClientSolarSystem.GetObjectByObjId<ClientStarGate>(enterInfo.ObjectId);
                    Vector3 location = Transform2ShipLayerLocation(clientStarGate.Location);
                    StarGateController starGateController = this.m_shipLayerCtrl.CreateStarGate(clientStarGate, location, this);
                    if (starGateController == null)
                    {
                        Debug.LogError("CreateStarGate in layer fail");
                    }
                    return starGateController;
                }
                case SpaceObjectType.SpaceObjectType_SpaceStation:
                {
                    ClientSpaceStation clientSpaceStation = playerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceStation>(enterInfo.ObjectId);
                    Vector3 location = Transform2ShipLayerLocation(clientSpaceStation.Location);
                    SpaceStationController spaceStationController = this.m_shipLayerCtrl.CreateSpaceStation(clientSpaceStation, location, this);
                    if (spaceStationController == null)
                    {
                        Debug.LogError("CreateSpaceStation in layer fail");
                    }
                    return spaceStationController;
                }
                case SpaceObjectType.SpaceObjectType_PlayerShip:
                {
                    ClientOtherPlayerSpaceShip clientShip = playerContext.CurrClientSolarSystem.GetObjectByObjId<ClientOtherPlayerSpaceShip>(enterInfo.ObjectId);
                    Vector3 location = Transform2ShipLayerLocation(clientShip.Location);
                    SpaceShipController spaceShipController = this.m_shipLayerCtrl.CreateOtherPlayerSpaceShip(clientShip, location, this);
                    if (spaceShipController == null)
                    {
                        Debug.LogError("CreateOtherPlayerSpaceShip in layer fail");
                    }
                    // All ship kinds share m_spaceShipDisplayLimit. The counter
                    // m_currDisplaySpaceShipCount is passed by ref so that
                    // SetSpaceObjectDisplayState can update the shared count as ships are shown.
                    this.SetSpaceObjectDisplayState(spaceShipController, this.m_spaceShipDisplayLimit, ref this.m_currDisplaySpaceShipCount, isShipDisplayHidden);
                    return spaceShipController;
                }
                case SpaceObjectType.SpaceObjectType_NpcShip:
                {
                    ClientNpcSpaceShip clientShip = playerContext.CurrClientSolarSystem.GetObjectByObjId<ClientNpcSpaceShip>(enterInfo.ObjectId);
                    Vector3 location = Transform2ShipLayerLocation(clientShip.Location);
                    // createWithEffect is true only when CreateEffectType is 0. For example, a
                    // CreateEffectType of 2 gives false.
                    bool createWithEffect = enterInfo.NpcShipViewInfo.CreateEffectType == 0;
                    SpaceShipController spaceShipController = this.m_shipLayerCtrl.CreateNpcSpaceShip(clientShip, location, this, createWithEffect);
                    if (spaceShipController == null)
                    {
                        Debug.LogError("CreateNpcSpaceShip in layer fail");
                    }
                    this.SetSpaceObjectDisplayState(spaceShipController, this.m_spaceShipDisplayLimit, ref this.m_currDisplaySpaceShipCount, isShipDisplayHidden);
                    return spaceShipController;
                }
                case SpaceObjectType.SpaceObjectType_HiredCaptainShip:
                {
                    ClientHiredCaptainSpaceShip clientShip = playerContext.CurrClientSolarSystem.GetObjectByObjId<ClientHiredCaptainSpaceShip>(enterInfo.ObjectId);
                    Vector3 location = Transform2ShipLayerLocation(clientShip.Location);
                    // Same rule as for NPC ships, read from the hired-captain view info: a
                    // CreateEffectType of 0 gives true.
                    bool createWithEffect = enterInfo.HiredCaptainShipViewInfo.CreateEffectType == 0;
                    SpaceShipController spaceShipController = this.m_shipLayerCtrl.CreateHiredCaptainShip(clientShip, location, this, createWithEffect);
                    if (spaceShipController == null)
                    {
                        Debug.LogError("CreateHiredCaptainSpaceShip in layer fail");
                    }
                    this.SetSpaceObjectDisplayState(spaceShipController, this.m_spaceShipDisplayLimit, ref this.m_currDisplaySpaceShipCount, isShipDisplayHidden);
                    return spaceShipController;
                }
                case SpaceObjectType.SpaceObjectType_SimpleObject:
                {
                    ClientSpaceSimpleObject clientSimpleObject = playerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceSimpleObject>(enterInfo.ObjectId);
                    Vector3 location = Transform2ShipLayerLocation(clientSimpleObject.Location);
                    SpaceSimpleObjectController spaceSimpleObjectController = this.m_shipLayerCtrl.CreateSpaceSimpleObject(clientSimpleObject, location, this);
                    if (spaceSimpleObjectController == null)
                    {
                        Debug.LogError("CreateSpaceSimpleObject in layer fail");
                    }
                    // Simple objects, scene objects and drop boxes use a separate limit and
                    // counter, m_spaceObjectDisplayLimit and m_currDisplaySpaceObjectCount. They
                    // are never hidden by the ship display setting, so false is passed.
                    this.SetSpaceObjectDisplayState(spaceSimpleObjectController, this.m_spaceObjectDisplayLimit, ref this.m_currDisplaySpaceObjectCount, false);
                    return spaceSimpleObjectController;
                }
                case SpaceObjectType.SpaceObjectType_SceneObject:
                {
                    ClientSpaceSceneObject clientSceneObject = playerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceSceneObject>(enterInfo.ObjectId);
                    Vector3 location = Transform2ShipLayerLocation(clientSceneObject.Location);
                    SpaceSceneObjectController spaceSceneObjectController = this.m_shipLayerCtrl.CreateSceneObject(clientSceneObject, location, this);
                    if (spaceSceneObjectController == null)
                    {
                        Debug.LogError("CreateSceneObject in layer fail");
                    }
                    this.SetSpaceObjectDisplayState(spaceSceneObjectController, this.m_spaceObjectDisplayLimit, ref this.m_currDisplaySpaceObjectCount, false);
                    return spaceSceneObjectController;
                }
                case SpaceObjectType.SpaceObjectType_DropBox:
                {
                    ClientSpaceDropBox clientDropBox = playerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceDropBox>(enterInfo.ObjectId);
                    Vector3 location = Transform2ShipLayerLocation(clientDropBox.Location);
                    SpaceDropBoxController spaceDropBoxController = this.m_shipLayerCtrl.CreateSpaceDropBox(clientDropBox, location, this);
                    if (spaceDropBoxController == null)
                    {
                        Debug.LogError("CreateSceneObject in layer fail");
                    }
                    this.SetSpaceObjectDisplayState(spaceDropBoxController, this.m_spaceObjectDisplayLimit, ref this.m_currDisplaySpaceObjectCount, false);
                    return spaceDropBoxController;
                }
                default:
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Only ship types are updated here. Moons, gates, stations and other objects fall through
        /// the switch untouched.
        /// </summary>
        protected void UpdateSpaceObjectStateFromLogicData(SpaceObjectControllerBase ctrl)
        {
            ClientSpaceObject clientSpaceObject = ctrl.ClientSpaceObject;
            switch (clientSpaceObject.GetInstanceType())
            {
                // NPC and hired-captain ships both take the NPC path, which casts the client
                // object to ClientNpcSpaceShip.
                case SpaceObjectType.SpaceObjectType_NpcShip:
                case SpaceObjectType.SpaceObjectType_HiredCaptainShip:
                    {
                        this.UpdateSpaceObjectStateFromLogicData4NpcShip(ctrl as SpaceShipController, clientSpaceObject as ClientNpcSpaceShip);
                        break;
                    }
                case SpaceObjectType.SpaceObjectType_PlayerShip:
                    {
                        // The self ship is told apart by controller identity with m_selfShipCtrl,
                        // not by its object type.
                        if (ctrl == this.m_selfShipCtrl)
                        {
                            this.UpdateSpaceObjectStateFromLogicData4SelfPlayerShip(ctrl as SpaceShipController, clientSpaceObject as ClientSelfPlayerSpaceShip);
                        }
                        else
                        {
                            this.UpdateSpaceObjectStateFromLogicData4OtherPlayerShip(ctrl as SpaceShipController, clientSpaceObject as ClientOtherPlayerSpaceShip);
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// The three per-kind methods each forward unchanged to
        /// UpdateSpaceObjectStateFromLogicData4Ship, so a step for one kind only belongs in its own
        /// wrapper.
        /// </summary>
        protected void UpdateSpaceObjectStateFromLogicData4SelfPlayerShip(SpaceShipController ctrl, ClientSelfPlayerSpaceShip clientObj)
        {
            UpdateSpaceObjectStateFromLogicData4Ship(ctrl, clientObj);
        }

        protected void UpdateSpaceObjectStateFromLogicData4OtherPlayerShip(SpaceShipController ctrl, ClientOtherPlayerSpaceShip clientObj)
        {
            UpdateSpaceObjectStateFromLogicData4Ship(ctrl, clientObj);
        }

        protected void UpdateSpaceObjectStateFromLogicData4NpcShip(SpaceShipController ctrl, ClientNpcSpaceShip clientObj)
        {
            UpdateSpaceObjectStateFromLogicData4Ship(ctrl, clientObj);
        }

        protected void UpdateSpaceObjectStateFromLogicData4Ship(SpaceShipController ctrl, ClientSpaceShip clientObj)
        {
            // Move state is pushed only when the logic object implements
            // ISimMovemnetParamProvider. Otherwise the controller is still ticked, just without a
            // movement update.
            ISimMovemnetParamProvider movementParamProvider = clientObj.GetLBSpaceObject() as ISimMovemnetParamProvider;
            // The smoothed location and rotation are used rather than raw values. Rotation is
            // narrowed from double to float one component at a time.
            Vector3 position = Transform2ShipLayerLocation(clientObj.SmoothLocation);
            Vector3D smoothRotation = clientObj.SmoothRotation;
            Vector3 rotation = new Vector3
            {
                x = (float)smoothRotation.x,
                y = (float)smoothRotation.y,
                z = (float)smoothRotation.z
            };
            bool isJumping = clientObj.SimObject.IsJumping();
            Vector4D velocity = clientObj.SimObject.GetVelocity();
            // Speed is the w component of the 4D velocity vector.
            double speed = velocity.w;
            if (movementParamProvider != null)
            {
                double maxCruiseSpeed = movementParamProvider.GetMaxCruiseSpeed();
                double defaultMaxCruiseSpeed = movementParamProvider.GetDefaultMaxCruiseSpeed();
                double jumpMaxSpeed = movementParamProvider.GetJumpMaxSpeed();
                bool hasBoosterBuff = ((LogicBlockShipCompBufContainerClient)clientObj.GetLBBufContainer()).HasAnyBoosterBuff();
                // m_isGridChangedOnCurrTick passes this tick's grid-change flag into the move
                // update.
                ctrl.UpdateShipMoveState(position, rotation, speed, maxCruiseSpeed, defaultMaxCruiseSpeed, jumpMaxSpeed, isJumping, hasBoosterBuff, m_isGridChangedOnCurrTick);
            }
            // Tick runs after the move state is set, so the controller works with this tick's
            // values.
            ctrl.Tick();
        }

        /// <summary>
        /// Drops the HUD target tag for the removed object. The null check lets this run when no
        /// HUD layer exists.
        /// </summary>
        public void OnRemovedFromSpace(ClientSpaceObject obj)
        {
            if (this.m_hudLayerCtrl != null)
            {
                this.m_hudLayerCtrl.RemoveTargetTag(obj.ObjId);
            }
        }

        public void OnInvisibleStart(ILBSpaceTarget ship)
        {
            // For another ship, going invisible clears the local selection and the fire-control
            // lock if that ship was the locked target, matched by object id. For the player's own
            // ship, only a voice line plays.
            if (ship != this.m_selfShipClientObj)
            {
                ILBSpaceTarget lockedTarget = this.m_selfShipClientObj.GetLBFireControll().GetLockedTarget();
                if (lockedTarget != null && lockedTarget.GetObjectId() == ship.GetObjectId())
                {
                    // The selection is reset to id 0 and the Invalid type.
                    this.m_selectedObjId = 0u;
                    this.m_selectedObjType = SpaceObjectType.SpaceObjectType_Invalid;
                    this.m_selfShipClientObj.GetLBFireControll().ClearLockTarget();
                }
                this.m_solarSystemUITask.OnInvisibleStart(ship);
            }
            else
            {
                PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_InvisibleStart, 1f);
            }
        }

        /// <summary>
        /// Only other ships are forwarded to the UI; the player's own ship is ignored.
        /// </summary>
        public void OnInvisibleEnd(ILBSpaceTarget ship)
        {
            if (ship != this.m_selfShipClientObj)
            {
                this.m_solarSystemUITask.OnInvisibleEnd(ship);
            }
        }

        /// <summary>
        /// These handlers are empty on purpose; they exist only to satisfy the listener interfaces.
        /// </summary>
        public void OnShipEnterScene(ILBSpaceTarget ship)
        {
        }

        public void OnShipLeaveScene(ILBSpaceTarget ship)
        {
        }

        public void OnTargetEnterIFF(ILBSpaceTarget target, IFFState state)
        {
        }

        public void OnLockTarget(ClientSpaceShip ship, ILBSpaceTarget target)
        {
            // The camera moves to trace the newly locked target only while high-slot auto-run is
            // off. The lock sound plays in either case.
            if (!this.m_selfShipClientObj.GetLBFireControll().IsHighSlotAutoRun())
            {
                ClientSpaceObject objectByObjId = this.PlayerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceObject>(target.GetObjectId());
                if (objectByObjId != null)
                {
                    // Traces the target using the type and id taken from the client object looked
                    // up by that id. Nothing happens if the lookup finds no object.
                    this.SetCameraTraceTargetImp(objectByObjId.GetInstanceType(), objectByObjId.ObjId, false);
                }
            }
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_SolarSystemLockTarget, null, 1f);
        }

        public void OnLockedTargetLost(ClientSpaceShip ship)
        {
            // Losing the lock clears whatever the camera was tracking.
            this.m_shipLayerCtrl.m_shipCameraOperationCtrl.ClearCameraTrackObj();
        }

        public void OnShipShieldBroken(ClientSpaceShip ship)
        {
            // Only the player's own ship triggers the shield-break camera shake.
            if (ship == this.PlayerContext.SelfShip)
            {
                this.m_shipLayerCtrl.m_shipCameraOperationCtrl.StartShieldBreakCameraShake();
            }
        }

        /// <summary>
        /// Order matters here: free the damage UI, tell the ship's controller, then branch on
        /// whether the dead ship is the player's own. The UI task is notified last, for every ship.
        /// </summary>
        public void OnDead(ClientSpaceShip ship)
        {
            this.m_hudLayerCtrl.SetDamageUICtrlToFree(ship.ObjId);
            SpaceShipController spaceShipController = this.m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (spaceShipController != null)
            {
                spaceShipController.OnDead();
                if (spaceShipController == this.m_selfShipCtrl)
                {
                    // The player's own controller stops delivering its events once the ship is
                    // dead.
                    this.UnregisterSelfShipControllerEvent();
                }
                else
                {
                    // If the dead ship was the locked target, both the weapon and the super-weapon
                    // controllers drop it as a trace target.
                    ILBSpaceTarget lockedTarget = this.m_selfShipClientObj.GetLBFireControll().GetLockedTarget();
                    if (lockedTarget != null && lockedTarget.GetObjectId() == ship.ObjId)
                    {
                        IShipWeaponController shipWeaponController = this.m_selfShipCtrl.GetShipWeaponController();
                        shipWeaponController.LoseTraceTarget(spaceShipController);
                        IShipSuperWeaponController shipSuperWeaponController = this.m_selfShipCtrl.GetShipSuperWeaponController();
                        shipSuperWeaponController.LoseTraceTarget(spaceShipController);
                    }
                    // A camera following the dead ship returns to watching the player's own ship.
                    if (this.m_shipLayerCtrl.m_shipCameraOperationCtrl.IsCameraFollowTarget(spaceShipController))
                    {
                        this.m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraWatchSelf(this.m_selfShipCtrl, false, false, EnterSolarSystemType.FromSpace, false, null);
                    }
                }
            }
            // The camera's trace object is checked on the client ship itself, so this runs even
            // when no controller was found.
            if (this.m_shipLayerCtrl.m_shipCameraOperationCtrl.IsTheTraceObject(ship))
            {
                this.m_shipLayerCtrl.m_shipCameraOperationCtrl.ClearCameraTrackObj();
            }
            if (ship == this.m_solarSystemUITask.m_noticeUITask.CurrentTargetObj)
            {
                this.m_solarSystemUITask.m_noticeUITask.ClearShipMoveCmdState();
            }
            // The player's own death sets m_isSelfShipDead, plays the death voice line and camera
            // shake, and records a death sail-report event under the current solar system id.
            if (ship == this.PlayerContext.SelfShip)
            {
                this.m_isSelfShipDead = true;
                PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_SelfShipDestoryed, 1f);
                this.m_shipLayerCtrl.m_shipCameraOperationCtrl.StartOnExploreCameraShake();
                LogicBlockSailReportClient lBSailReport = this.PlayerContext.GetLBSailReport();
                lBSailReport.StartRecordSailReportEvent(this.m_GDBSolarSystemInfo.Id, SailReportEventType.SailReportEventType_Death, string.Empty);
                // For a guild flagship with a super equip group, the charging, loop and end sounds
                // are all stopped using that group's config.
                if (ship.IsGuildFlagShip())
                {
                    LBSuperEquipGroupBase superEquipGroup = ship.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
                    if (superEquipGroup != null)
                    {
                        this.StopSound4FlagShip(spaceShipController, ParamKey_SuperEquipChargingAudio, superEquipGroup.GetConfInfo());
                        this.StopSound4FlagShip(spaceShipController, ParamKey_SuperEquipLoopAudio, superEquipGroup.GetConfInfo());
                        this.StopSound4FlagShip(spaceShipController, ParamKey_SuperEquipEndAudio, superEquipGroup.GetConfInfo());
                    }
                }
            }
            ((IClientSpaceShipEventListener)this.m_solarSystemUITask).OnDead(ship);
        }

        public void OnEnterView(ILBSpaceTarget target)
        {
        }

        /// <summary>
        /// Leaving view drops weapon and super-weapon traces on the ship whether or not it was
        /// locked. If the camera was watching it, the camera returns to the player's own ship. The
        /// damage UI for it is freed. None of this runs when the id has no SpaceShipController.
        /// </summary>
        public void OnLeaveView(ILBSpaceTarget target)
        {
            SpaceShipController spaceShipController = this.m_shipLayerCtrl.GetSpaceObjectById(target.GetObjectId()) as SpaceShipController;
            if (spaceShipController != null)
            {
                IShipWeaponController shipWeaponController = this.m_selfShipCtrl.GetShipWeaponController();
                shipWeaponController.LoseTraceTarget(spaceShipController);
                IShipSuperWeaponController shipSuperWeaponController = this.m_selfShipCtrl.GetShipSuperWeaponController();
                shipSuperWeaponController.LoseTraceTarget(spaceShipController);
                if (this.m_cameraWatchSpaceObject != null && target.GetObjectId() == this.m_cameraWatchSpaceObject.ObjId)
                {
                    // Matched by object id against m_cameraWatchSpaceObject; a null watch object
                    // skips this step.
                    this.SetCameraWatchSelf(false, false, EnterSolarSystemType.FromSpace, false, null);
                }
                this.m_hudLayerCtrl.SetDamageUICtrlToFree(target.GetObjectId());
            }
        }

        public void OnEnterFight(ClientSpaceShip ship)
        {
            // Only the player's own ship reacts to entering fight. The super-weapon launch
            // animator parameter is set to true, and a low-armour voice warning may play.
            if (ship == this.m_selfShipClientObj)
            {
                this.m_selfShipCtrl.StartPlayShipAnimation(SpaceShipController.ShipAnimatorParam_SuperWeaponLaunch, true, false);
                float currArmor = this.m_selfShipClientObj.GetLBBasicCtx().GetCurrArmor();
                float armorMax = this.m_selfShipClientObj.GetLBBasicCtx().GetArmorMax();
                // lowArmorPercent is divided by 100f, a float division. For example, a Value of 30
                // gives 0.3, so 250 armour of 1000 (0.25) plays the warning.
                var configDataConfigableConst = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ArmorPercentForLowArmorWarning);
                int lowArmorPercent = configDataConfigableConst.Value;
                // Low-HP speech when the armour ratio falls to or below the config constant 32
                // read as a percent. A zero armorMax gives a non-finite
                // ratio here.
                if (currArmor / armorMax <= lowArmorPercent / 100f)
                {
                    PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_SelfShipLowHP, 1f);
                }
            }
        }

        public void OnLeaveFight(ClientSpaceShip ship)
        {
            // Leaving fight frees the ship's damage UI and clears the camera trace if that ship
            // was the traced object.
            this.m_hudLayerCtrl.SetDamageUICtrlToFree(ship.ObjId);
            if (this.m_shipLayerCtrl.m_shipCameraOperationCtrl.IsTheTraceObject(ship))
            {
                this.m_shipLayerCtrl.m_shipCameraOperationCtrl.ClearCameraTrackObj();
            }
            if (ship == this.m_selfShipClientObj)
            {
                // The launch animator parameter is set back to false for the player's own ship.
                this.m_selfShipCtrl.StartPlayShipAnimation(SpaceShipController.ShipAnimatorParam_SuperWeaponLaunch, false, false);
                // The PvP sail-report event is stopped only if a first PvP target was met during
                // this fight.
                if (this.m_isMeetTheFirstPvpTargetInFight)
                {
                    LogicBlockSailReportClient lBSailReport = this.PlayerContext.GetLBSailReport();
                    lBSailReport.StopRecordSailReportEvent(this.m_GDBSolarSystemInfo.Id, SailReportEventType.SailReportEventType_PvpFight, false);
                }
                // The flag is reset in every case, so each fight starts fresh.
                this.m_isMeetTheFirstPvpTargetInFight = false;
            }
        }

        public void OnTargetNoticeChanged(ClientSpaceShip ship, TargetNoticeType newTargetNotice)
        {
            // Notice changes are forwarded to the UI only for ships other than the player's own.
            if (this.m_selfShipClientObj != ship)
            {
                this.m_solarSystemUITask.OnTargetNoticeChanged(ship, newTargetNotice);
            }
        }

        public void OnHideInTargetListChanged(ClientSpaceShip ship, bool isHide)
        {
            // Same rule as for target notices: changes for the player's own ship are not
            // forwarded.
            if (this.m_selfShipClientObj != ship)
            {
                this.m_solarSystemUITask.OnHideInTargetListChanged(ship, isHide);
            }
        }
    }
}
