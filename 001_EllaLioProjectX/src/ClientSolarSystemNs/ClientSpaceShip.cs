/*
 * Client-side spaceship assembled from many logic-block components, each of which receives this
 * ship as its owner when initialized. The constructor stores the data container, captain and
 * optional guild info and loads the ship's configuration by id. Initialize builds and initializes
 * every component, then runs a second post-initialize pass. Tick advances a subset of components
 * with the space context's current time. Server move-state and event syncs are forwarded to the
 * space-object and sync-event blocks. Target queries and hit, buff and visibility callbacks are
 * mostly passed straight to the space-target block, with a few going to the space-object block.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.SimSolarSystemNs;
using Dest.Math;


namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public abstract partial class ClientSpaceShip : ClientSpaceObject, ILBInSpaceShip
    {
        /// <summary>
        /// Stores the inputs and loads both configuration records for confId, but creates no
        /// components, so Initialize must be called before anything that reads a logic block;
        /// guildInfo defaults to null and is later passed as-is to the guild-info block.
        /// </summary>
        public ClientSpaceShip(uint objId, int confId, IInSpaceShipDataContainer dc,
            ILBInSpaceShipCaptain captain, IClientSolarSytemSpaceContext spaceContext,
            ShipGuildInfo guildInfo = null)
            : base(objId, spaceContext)
        {
            m_dataContainer = dc;
            m_captain = captain;
            m_guildInfo = guildInfo;
            // Both lookups use the same confId, so the ship's logic config and its 3D config are
            // always taken from the same configuration entry.
            var configLoader = spaceContext.GetConfigDataLoader();
            m_confInfo = configLoader.GetConfigDataSpaceShipInfo(confId);
            m_conf3DInfo = configLoader.GetConfigDataSpaceShip3DInfo(confId);
        }

        /// <summary>
        /// Two-phase setup: every component runs Initialize before any runs PostInitialize, so
        /// post-initialize code can rely on its sibling blocks already existing. It returns false
        /// at the first failing step and does not undo the steps already done.
        /// </summary>
        public virtual bool Initialize()
        {
            if (!this.InitializeAllComp())
            {
                return false;
            }

            if (!this.PostInitializeAllComp())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Subclass factory for the IFF block; the result gets no null check before PostInitialize
        /// is called on it, so an override must return a non-null block.
        /// </summary>
        protected abstract LogicBlockShipCompIFFBase CreateShipCompIFF();

        /// <summary>
        /// Subclass factory for the item-store block; unlike the IFF block, null is allowed here,
        /// because both initialization passes skip the item store when it is null.
        /// </summary>
        protected abstract LogicBlockShipCompItemStoreClient CreateShipCompItemStore();

        /// <summary>
        /// These three abstract checks let each subclass report which kind of ship it is; nothing
        /// in this class reads them.
        /// </summary>
        public abstract bool IsPlayerShip();

        public abstract bool IsHiredCaptainShip();

        public abstract bool IsNpcShip();

        /// <summary>
        /// Creates the component objects first and then initializes them one by one, returning
        /// false at the first failure; components after the failing one are left created but not
        /// initialized. Virtual, so a subclass can extend it.
        /// </summary>
        protected virtual bool InitializeAllComp()
        {
            this.m_lbDelayExec = new LogicBlockShipCompDelayExec();
            this.m_lbInSpaceBasicCtx = new LogicBlockShipCompInSpaceBasicCtxClient();
            this.m_lbInSpaceCaptain = new LogicBlockShipCompInSpaceCaptain();
            this.m_lbInSpaceResource = new LogicBlockShipCompSpaceResource();
            this.m_lbSpaceTarget = new LogicBlockShipCompSpaceTargetClient();
            this.m_lbWeaponEquip = new LogicBlockShipCompInSpaceWeaponEquipClient();
            this.m_lbFireControll = new LogicBlockShipCompFireControllClient();
            this.m_lbDroneFireControll = new LogicBlockShipCompDroneFireControllClient();
            // Created through the abstract factory so that each ship kind supplies its own IFF
            // implementation.
            this.m_lbIFF = this.CreateShipCompIFF();
            this.m_lbTargetSelect = new LogicBlockShipCompTargetSelectBase();
            this.m_lbSyncEvent = new LogicBlockShipCompSyncEventClient();
            this.m_lbProcessContainer = new LogicBlockShipCompProcessContainerClient();
            this.m_lbAOI = new LogicBlockShipCompAOIClient();
            this.m_lbScene = new LogicBlockShipCompSceneBase();
            // May be null, depending on the subclass factory.
            this.m_lbItemStore = this.CreateShipCompItemStore();
            this.m_lbBufContainer = new LogicBlockShipCompBufContainerClient();
            this.m_lbEventDispatcher = new LogicBlockShipCompEventDispatcher();
            this.m_lbEquipVirtualBufContainer = new LogicBlockShipCompInSpaceEquipEffectVirtualBufContainerClient();
            this.m_lbGuildInfo = new LogicBlockShipCompGuildInfo();
            this.m_lbInteraction = new LogicBlockShipCompInteractionClient();

            // The delay-exec block is initialized first, ahead of the basic context and all other
            // blocks.
            if (!this.m_lbDelayExec.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbInSpaceBasicCtx.Initialize(this))
            {
                return false;
            }

            // Receives the guild info given to the constructor, which is null when the caller left
            // the default.
            if (!this.m_lbGuildInfo.Initialize(this, this.m_guildInfo))
            {
                return false;
            }

            // Receives the captain object given to the constructor.
            if (!this.m_lbInSpaceCaptain.Initialize(this, this.m_captain))
            {
                return false;
            }

            if (!this.m_lbInSpaceResource.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbSpaceTarget.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbWeaponEquip.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbFireControll.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbDroneFireControll.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbSyncEvent.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbAOI.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbScene.Initialize(this))
            {
                return false;
            }

            // The item store is optional: a null block counts as success, and both pass-through
            // arguments are null here.
            if (this.m_lbItemStore != null && !this.m_lbItemStore.Initialize(this, null, null))
            {
                return false;
            }

            // The buff container is seeded from the data container's static and dynamic buff
            // lists, so m_dataContainer must be non-null at this point.
            if (!this.m_lbBufContainer.Initialize(
                this, this.m_dataContainer.GetStaticBufList(),
                this.m_dataContainer.GetDynamicBufList()))
            {
                return false;
            }

            if (!this.m_lbEventDispatcher.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbEquipVirtualBufContainer.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbTargetSelect.Initialize(this))
            {
                return false;
            }

            if (!this.m_lbInteraction.Initialize(this))
            {
                return false;
            }
          
            return true;
        }

        /// <summary>
        /// Second pass over the components, in an order that differs from InitializeAllComp: the
        /// basic context, for example, is initialized second but post-initialized near the end.
        /// Each failure returns false at once, and later blocks are not post-initialized.
        /// </summary>
        protected virtual bool PostInitializeAllComp()
        {
            if (!this.m_lbDelayExec.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbGuildInfo.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbInSpaceCaptain.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbInSpaceResource.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbSpaceTarget.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbWeaponEquip.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbFireControll.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbDroneFireControll.PostInitialize())
            {
                return false;
            }

            // Called without a null check, so CreateShipCompIFF must have returned a block.
            if (!this.m_lbIFF.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbTargetSelect.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbSyncEvent.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbAOI.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbScene.PostInitialize())
            {
                return false;
            }

            if (this.m_lbItemStore != null && !this.m_lbItemStore.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbBufContainer.PostInitialize())
            {
                return false;
            }

            // The properties-calc and space-object blocks are not created in InitializeAllComp,
            // yet both are used here without a null check, so they must be assigned before this
            // pass runs.
            if (!this.m_lbPropertiesCalc.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbSpaceObject.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbEventDispatcher.PostInitialize())
            {
                return false;
            }

            // The basic context is post-initialized after the event dispatcher, and only the
            // interaction block follows it.
            if (!this.m_lbInSpaceBasicCtx.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbInteraction.PostInitialize())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The name comes from the space-object block, which must already be assigned.
        /// </summary>
        public override string GetName()
        {
            return this.m_lbSpaceObject.GetName();
        }

        /// <summary>
        /// The base class records the sim object first, and then the space-object block receives
        /// the same instance, so both views stay bound to one simulation object.
        /// </summary>
        public override void AttachSimObject(SimSpaceObject simObj)
        {
            base.AttachSimObject(simObj);
            this.m_lbSpaceObject.AttachSimObject(simObj);
        }

        protected IInSpaceShipDataContainer DataContainer
        {
            get
            {
                return m_dataContainer;
            }
        }

        public ConfigDataSpaceShipInfo ConfInfo
        {
            get
            {
                return this.m_confInfo;
            }
        }

        public ConfigDataSpaceShip3DInfo Conf3DInfo
        {
            get
            {
                return this.m_conf3DInfo;
            }
        }

        /// <summary>
        /// Hides the base property with a typed view; because of the `as` cast, the getter returns
        /// null when the attached sim object is not a SimSpaceShip or when none is attached.
        /// </summary>
        public new SimSpaceShip SimObject
        {
            get
            {
                return base.SimObject as SimSpaceShip;
            }

            set
            {
                base.SimObject = value;
            }
        }

        /// <summary>
        /// Each block gets the context's absolute current time, not deltaMillisecond. Only these
        /// six blocks are ticked, in this order: basic context, drone fire control, process
        /// container, weapon equip, delay exec, fire control.
        /// </summary>
        public override void Tick(uint deltaMillisecond)
        {
            uint currTime = this.m_spaceContext.GetCurrTime();
            
            this.m_lbInSpaceBasicCtx.Tick(currTime);
            this.m_lbDroneFireControll.Tick(currTime);
            this.m_lbProcessContainer.Tick(currTime);
            this.m_lbWeaponEquip.Tick(currTime);
            this.m_lbDelayExec.Tick(currTime);
            this.m_lbFireControll.Tick(currTime);
        }

        /// <summary>
        /// Forwards the server's state snapshot and its timestamp to the space-object block;
        /// virtual so subclasses can add handling.
        /// </summary>
        public virtual void OnServerSyncMoveState(
            SimSpaceShipStateSnapshot snapshot, uint snapshotTime)
        {
            this.m_lbSpaceObject.OnSyncMoveState(snapshot, snapshotTime);
        }

        /// <summary>
        /// Hands one server event batch (time, flags, hit list and event list) to the sync-event
        /// block.
        /// </summary>
        public virtual void OnServerSyncEvent(uint eventTime, SyncEventFlag eventFlag,
            List<LBSyncEventOnHitInfo> onHitList, List<LBSyncEvent> eventList)
        {
            this.m_lbSyncEvent.OnServerSyncEvent(eventTime, eventFlag, onHitList, eventList);
        }

        /// <summary>
        /// Lets the sync-event block finish after a batch has been applied; it is a separate call
        /// from OnServerSyncEvent.
        /// </summary>
        public virtual void PostServerSyncEvent()
        {
            this.m_lbSyncEvent.PostServerSyncEvent();
        }

        /// <summary>
        /// Removal is deferred: the space context removes this ship when the current tick ends, not
        /// during this call.
        /// </summary>
        public void RemoveSelfFromSpace()
        {
            this.m_spaceContext.RemoveObjectOnTickEnd(this);
        }

        public LogicBlockShipCompInSpaceEquipEffectVirtualBufContainerClient GetLBEquipVirtualBufContainer()
        {
            return this.m_lbEquipVirtualBufContainer;
        }

        /// <summary>
        /// Read from the space-target block rather than from the id passed to the constructor.
        /// </summary>
        public uint GetObjectId()
        {
            return this.m_lbSpaceTarget.GetObjectId();
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be called through an ILBSpaceTarget
        /// reference.
        /// </summary>
        bool ILBSpaceTarget.IsWaitForRemove()
        {
            return this.m_lbSpaceTarget.IsWaitForRemove();
        }

        public string GetSpaceTargetName()
        {
            return this.m_lbSpaceTarget.GetSpaceTargetName();
        }

        public float GetMinAroundRadius()
        {
            return this.m_lbSpaceTarget.GetMinAroundRadius();
        }

        /// <summary>
        /// Decided only from the configured ship type, independent of the guild info or the
        /// guild-info block.
        /// </summary>
        public bool IsGuildFlagShip()
        {
            return this.ConfInfo.Type == ShipType.ShipType_Flagship;
        }

        public bool IsNpcPolice()
        {
            return this.m_lbSpaceTarget.IsNpcPolice();
        }

        public uint GetGuildId()
        {
            return this.m_lbSpaceTarget.GetGuildId();
        }

        public uint GetAllienceId()
        {
            return this.m_lbSpaceTarget.GetAllienceId();
        }

        public bool IsExistFightBuf(int bufId)
        {
            return this.m_lbSpaceTarget.IsExistFightBuf(bufId);
        }

        public object GetSpaceTargetOwner()
        {
            return this.m_lbSpaceTarget.GetSpaceTargetOwner();
        }

        /// <summary>
        /// Base ships return null; callers must handle a missing PvP block unless a subclass
        /// overrides this.
        /// </summary>
        public virtual LogicBlockShipCompPVPBase GetLBPVP()
        {
            return null;
        }

        public Vector3D GetLocation()
        {
            return this.m_lbSpaceTarget.GetLocation();
        }

        public Vector3D GetRotation()
        {
            return this.m_lbSpaceTarget.GetRotation();
        }

        public Quaternion GetRotationQuaternion()
        {
            return this.m_lbSpaceTarget.GetRotationQuaternion();
        }

        /// <summary>
        /// Reads velocity from the typed SimObject, so it needs an attached SimSpaceShip; with
        /// none, SimObject is null and this call throws.
        /// </summary>
        public Vector4D GetTargetVelocity()
        {
            return this.SimObject.GetVelocity();
        }

        public float GetTargetArmor()
        {
            return this.m_lbSpaceTarget.GetTargetArmor();
        }

        public float GetTargetShield()
        {
            return this.m_lbSpaceTarget.GetTargetShield();
        }

        public float GetTargetEnergy()
        {
            return this.m_lbSpaceTarget.GetTargetEnergy();
        }

        public bool IsDead()
        {
            return this.m_lbSpaceTarget.IsDead();
        }

        public bool IsStateFreeze()
        {
            return this.m_lbSpaceTarget.IsStateFreeze();
        }

        public bool IsInJumping()
        {
            return this.m_lbSpaceTarget.IsInJumping();
        }

        /// <summary>
        /// The jump-prepare, star-gate, station and hold-move checks come from the space-object
        /// block, while IsInJumping above asks the space-target block.
        /// </summary>
        public bool IsInJumpPrepare()
        {
            return this.m_lbSpaceObject.IsInJumpPrepare();
        }

        public bool IsPreparingForUsingStarGate()
        {
            return this.m_lbSpaceObject.IsPreparingForUsingStarGate();
        }

        public bool IsPreparingForEnterStation()
        {
            return this.m_lbSpaceObject.IsPreparingForEnterStation();
        }

        public bool IsHoldMoveState()
        {
            return this.m_lbSpaceObject.IsHoldMoveState();
        }

        public bool IsWithNotAttackableFlag()
        {
            return this.m_lbSpaceTarget.IsWithNotAttackableFlag();
        }

        public bool IsWithShieldRepairerDisableFlag()
        {
            return this.m_lbSpaceTarget.IsWithShieldRepairerDisableFlag();
        }

        public float CalcPropertiesById(PropertiesId propertiesId)
        {
            return this.m_lbSpaceTarget.CalcPropertiesById(propertiesId);
        }

        public LBSpaceProcess GetProcessByInstanceId(uint instanceId)
        {
            return this.m_lbSpaceTarget.GetProcessByInstanceId(instanceId);
        }

        /// <summary>
        /// The four hit callbacks (bullet, laser, drone, equip) pass all their arguments unchanged
        /// to the space-target block; the laser variant has no isHit flag but adds a damage
        /// multiplier.
        /// </summary>
        public void OnHitByBullet(
            ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit,
            bool isCritical, LBBulletDamageInfo damageInfo, LBSpaceProcess bulletFlyProcess)
        {
            this.m_lbSpaceTarget.OnHitByBullet(
                srcTarget, slotType, slotIndex, isHit, isCritical, damageInfo, bulletFlyProcess);
        }

        public void OnHitByLaser(
            ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isCritical,
            float damageMulti, LBBulletDamageInfo damageInfo, LBSpaceProcess singleLaserFireProcess)
        {
            this.m_lbSpaceTarget.OnHitByLaser(
                srcTarget, slotType, slotIndex, isCritical, damageMulti, damageInfo,
                singleLaserFireProcess);
        }

        public void OnHitByDrone(
            ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit,
            bool isCritical, LBBulletDamageInfo damageInfo, LBSpaceProcess launchProcess,
            int droneIndex)
        {
            this.m_lbSpaceTarget.OnHitByDrone(
                srcTarget, slotType, slotIndex, isHit, isCritical, damageInfo, launchProcess,
                droneIndex);
        }

        public void OnHitByEquip(
            ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit,
            LBBulletDamageInfo damageInfo, LBSpaceProcess launchProcess)
        {
            this.m_lbSpaceTarget.OnHitByEquip(srcTarget, slotType, slotIndex, isHit, damageInfo,
                launchProcess);
        }

        public void OnMissileInComming(LBSpaceProcessMissileLaunch process)
        {
            this.m_lbSpaceTarget.OnMissileInComming(process);
        }

        public void OnEnemyDroneFighterAttach(LBSpaceProcessDroneFighterLaunch process)
        {
            this.m_lbSpaceTarget.OnEnemyDroneFighterAttach(process);
        }

        /// <summary>
        /// The ulong result from the space-target block is returned unchanged.
        /// </summary>
        public ulong OnAttachBufByEquip(
            int bufId, uint bufLifeTime, float bufInstanceParam1, ILBSpaceTarget srcTarget,
            EquipType equipType)
        {
            return this.m_lbSpaceTarget.OnAttachBufByEquip(
                bufId, bufLifeTime, bufInstanceParam1, srcTarget, equipType);
        }

        public void OnOtherTargetBlink(ILBSpaceTarget target)
        {
            this.m_lbSpaceTarget.OnOtherTargetBlink(target);
        }

        /// <summary>
        /// Invisibility state is read from the space-object block.
        /// </summary>
        public bool IsInvisible()
        {
            return this.m_lbSpaceObject.IsInvisible();
        }

        public bool IsAvailable4WeaponEquipTarget(bool isHostile)
        {
            return this.m_lbSpaceTarget.IsAvailable4WeaponEquipTarget(isHostile);
        }

        public void OnOtherTargetInvisibleStart(ILBSpaceTarget target)
        {
            this.m_lbSpaceTarget.OnOtherTargetInvisibleStart(target);
        }

        public void OnOtherTargetInvisibleEnd(ILBSpaceTarget target)
        {
            this.m_lbSpaceTarget.OnOtherTargetInvisibleEnd(target);
        }

        public void OnOtherTargetJump(ILBSpaceTarget target)
        {
            this.m_lbSpaceTarget.OnOtherTargetJump(target);
        }

        /// <summary>
        /// Unlike the other OnOther… callbacks, which go to the space-target block, clearing
        /// invisibility goes to the space-object block.
        /// </summary>
        public void OnClearInvisibleByTarget(ILBSpaceTarget target)
        {
            this.m_lbSpaceObject.OnClearInvisibleByTarget(target);
        }

        public void OnKillOtherTarget(ILBSpaceTarget target)
        {
            this.m_lbSpaceTarget.OnKillOtherTarget(target);
        }

        public void OnLockedByOtherTarget(ILBSpaceTarget srcTarget)
        {
            this.m_lbSpaceTarget.OnLockedByOtherTarget(srcTarget);
        }

        public void OnClearLockedByOtherTarget(ILBSpaceTarget srcTarget)
        {
            this.m_lbSpaceTarget.OnClearLockedByOtherTarget(srcTarget);
        }

        public int GetTargetPriority()
        {
            return this.m_lbSpaceTarget.GetTargetPriority();
        }

        /// <summary>
        /// True whenever the buff container has no buff with this instance id, so an id that was
        /// never attached also reports true.
        /// </summary>
        public bool IsBufLifeEnd(ulong instanceid)
        {
            return this.m_lbBufContainer.GetBufByInstanceId(instanceid) == null;
        }

        public override float GetSpaceObjectRadiusMax()
        {
            return this.m_lbSpaceTarget.GetSpaceObjectRadiusMax();
        }

        /// <summary>
        /// The first overload can include the collider when asked; the position overload takes no
        /// collider flag. All three distance helpers use the space-target block.
        /// </summary>
        public double CalcDistanceToTarget(ILBSpaceTarget target, bool considerSpaceObjectCollider = false)
        {
            return this.m_lbSpaceTarget.CalcDistanceToTarget(target, considerSpaceObjectCollider);
        }

        public double CalcDistanceToTarget(Vector3D position)
        {
            return this.m_lbSpaceTarget.CalcDistanceToTarget(position);
        }

        public double CalcDistanceToLocation(Vector3D location, bool considerSpaceObjectCollider = false)
        {
            return this.m_lbSpaceTarget.CalcDistanceToLocation(location, considerSpaceObjectCollider);
        }

        public int GetNpcTargetCountInHateList()
        {
            return this.m_lbSpaceTarget.GetNpcTargetCountInHateList();
        }

        /// <summary>
        /// Always 0 in this class; virtual so subclasses can supply a real count.
        /// </summary>
        public virtual int GetLockedMeNpcTargetCount()
        {
            return 0;
        }

        /// <summary>
        /// Returns the same context object passed to the base constructor.
        /// </summary>
        public ILBSpaceContext GetSpaceCtx()
        {
            return this.m_spaceContext;
        }

        /// <summary>
        /// The accessors below return the stored blocks, typed as their base types or interfaces;
        /// they are null until InitializeAllComp has assigned them.
        /// </summary>
        public LogicBlockShipCompInSpaceBasicCtxBase GetLBBasicCtx()
        {
            return this.m_lbInSpaceBasicCtx;
        }

        public LogicBlockShipCompInSpaceCaptain GetLBCaptain()
        {
            return this.m_lbInSpaceCaptain;
        }

        public LogicBlockShipCompSpaceResource GetLBResource()
        {
            return this.m_lbInSpaceResource;
        }

        public LogicBlockShipCompSpaceTargetBase GetLBSpaceTarget()
        {
            return this.m_lbSpaceTarget;
        }

        public LogicBlockShipCompInSpaceWeaponEquipBase GetLBInSpaceWeaponEquip()
        {
            return this.m_lbWeaponEquip;
        }

        public LogicBlockCompPropertiesCalc GetLBPropertiesCalc()
        {
            return this.m_lbPropertiesCalc;
        }

        public LogicBlockShipCompFireControllBase GetLBFireControll()
        {
            return this.m_lbFireControll;
        }

        public LogicBlockShipCompDroneFireControllBase GetLBDroneFireControll()
        {
            return this.m_lbDroneFireControll;
        }

        public LogicBlockShipCompIFFBase GetLBIFF()
        {
            return this.m_lbIFF;
        }

        public LogicBlockShipCompTargetSelectBase GetLBTargetSelect()
        {
            return this.m_lbTargetSelect;
        }

        public LogicBlockShipCompProcessContainer GetLBProcessContainer()
        {
            return this.m_lbProcessContainer;
        }

        public LogicBlockShipCompSyncEventBase GetLBSyncEvent()
        {
            return this.m_lbSyncEvent;
        }

        public LogicBlockShipCompBufContainerBase GetLBBufContainer()
        {
            return this.m_lbBufContainer;
        }

        public ILogicBlockShipCompAOI GetLBAOI()
        {
            return this.m_lbAOI;
        }

        public ILogicBlockShipCompSpaceObject GetLBSpaceObject()
        {
            return this.m_lbSpaceObject;
        }

        public LogicBlockShipCompSceneBase GetLBScene()
        {
            return this.m_lbScene;
        }

        public LogicBlockShipCompDelayExec GetLBDelayExec()
        {
            return this.m_lbDelayExec;
        }
        
        /// <summary>
        /// Always null here, so callers must handle ships without a kill-record block.
        /// </summary>
        public LogicBlockShipCompKillRecordBase GetLBKillRecord()
        {
            return null;
        }

        public LogicBlockShipCompGuildInfo GetLBGuildInfo()
        {
            return this.m_lbGuildInfo;
        }

        public LogicBlockShipCompInteractionBase GetLBInteraction()
        {
            return this.m_lbInteraction;
        }

        /// <summary>
        /// Returns m_dataContainer, so IInSpaceShipDataContainer must convert to
        /// IShipDataContainer.
        /// </summary>
        public IShipDataContainer GetShipDataContainer()
        {
            return this.m_dataContainer;
        }

        public ConfigDataSpaceShipInfo GetShipConfInfo()
        {
            return this.m_confInfo;
        }

        /// <summary>
        /// Returns the constant 1.0 for any target; the target argument is ignored.
        /// </summary>
        public float GetDefaultAroundRadius(ILBSpaceTarget target)
        {
            return 1.0f;
        }

        /// <summary>
        /// Every ship shares the one client buff factory instance.
        /// </summary>
        public ILBBuffFactory GetBufFactory()
        {
            return LBBuffFactoryClient.Instance;
        }

        /// <summary>
        /// Returns the same container as GetShipDataContainer, viewed through its item-store
        /// interface.
        /// </summary>
        public IShipItemStoreDataContainer GetShipItemStoreDataContainer()
        {
            return this.m_dataContainer;
        }

        /// <summary>
        /// Can be null when the subclass factory supplied no item store.
        /// </summary>
        public LogicBlockShipCompItemStoreBase GetLBShipItemStore()
        {
            return this.m_lbItemStore;
        }

        /// <summary>
        /// Set only in the constructor; feeds the buff lists during initialization and backs both
        /// data-container accessors.
        /// </summary>
        protected IInSpaceShipDataContainer m_dataContainer;
        /// <summary>
        /// Loaded by confId in the constructor; IsGuildFlagShip reads its Type.
        /// </summary>
        protected ConfigDataSpaceShipInfo m_confInfo;
        protected ConfigDataSpaceShip3DInfo m_conf3DInfo;

        /// <summary>
        /// Kept only so that InitializeAllComp can pass it to the captain block.
        /// </summary>
        protected ILBInSpaceShipCaptain m_captain;

        /// <summary>
        /// May be null; passed as-is to the guild-info block during initialization.
        /// </summary>
        protected ShipGuildInfo m_guildInfo;

        // logic blocks
        protected LogicBlockShipCompInteractionClient m_lbInteraction;

        protected LogicBlockShipCompDelayExec m_lbDelayExec;
        protected LogicBlockShipCompInSpaceBasicCtxClient m_lbInSpaceBasicCtx;
        protected LogicBlockShipCompInSpaceCaptain m_lbInSpaceCaptain;
        protected LogicBlockShipCompSpaceResource m_lbInSpaceResource;
        protected LogicBlockShipCompSpaceTargetClient m_lbSpaceTarget;
        protected LogicBlockShipCompInSpaceWeaponEquipClient m_lbWeaponEquip;
        protected LogicBlockShipCompInSpaceEquipEffectVirtualBufContainerClient m_lbEquipVirtualBufContainer;
        /// <summary>
        /// Not created in InitializeAllComp, but post-initialized and exposed through
        /// GetLBPropertiesCalc, so it must be set before PostInitializeAllComp.
        /// </summary>
        protected LogicBlockShipCompInSpacePropertiesCalc m_lbPropertiesCalc;
        protected LogicBlockShipCompFireControllClient m_lbFireControll;
        protected LogicBlockShipCompDroneFireControllClient m_lbDroneFireControll;
        /// <summary>
        /// Declared as the base type because the concrete class comes from CreateShipCompIFF.
        /// </summary>
        protected LogicBlockShipCompIFFBase m_lbIFF;
        protected LogicBlockShipCompTargetSelectBase m_lbTargetSelect;
        protected LogicBlockShipCompProcessContainerClient m_lbProcessContainer;
        protected LogicBlockShipCompSyncEventClient m_lbSyncEvent;
        /// <summary>
        /// Not created in InitializeAllComp; GetName, AttachSimObject, the sync handlers and
        /// several state checks use it, so it must be assigned before any of them run.
        /// </summary>
        protected LogicBlockShipCompSpaceObjectClient m_lbSpaceObject;
        protected LogicBlockShipCompAOIClient m_lbAOI;
        protected LogicBlockShipCompSceneBase m_lbScene;
        /// <summary>
        /// Optional; both initialization passes skip it when null.
        /// </summary>
        protected LogicBlockShipCompItemStoreClient m_lbItemStore;
        /// <summary>
        /// Declared as the base type, although InitializeAllComp assigns the client implementation.
        /// </summary>
        protected LogicBlockShipCompBufContainerBase m_lbBufContainer;
        protected LogicBlockShipCompEventDispatcher m_lbEventDispatcher;
        protected LogicBlockShipCompGuildInfo m_lbGuildInfo;

    }

    // ClientSpaceShip
}

// namespace EllaLio.ProjectX.ClientSolarSystemNs
