/*
 * Client-side ship logic: a resource component reads the owner ship's configuration and
 * weapon-equip slot groups so the shared base class can work, and builds UI icon paths from that
 * data. A client target component routes each hit notification to the ship's client basic context
 * first and then raises a matching event for listeners. It also raises events when the notice flag
 * or the target-list hide flag changes. Two process containers hand every removed process back to
 * ProcessFactory after the base removal runs. Initialize must be called on the resource component
 * before any override, since each override reads m_ownerShip.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using System;
    using System.Collections.Generic;
    using EllaLio.ConfigData;

    public class LogicBlockShipCompSpaceResource : LogicBlockShipCompResourceBase
    {
        /// <summary>
        /// Set only by Initialize; every override below dereferences it, so reading data before
        /// Initialize fails.
        /// </summary>
        protected ILBInSpaceShip m_ownerShip;

        // Methods
        public LogicBlockShipCompSpaceResource()
        {
        }
        /// <summary>
        /// Stores the ship reference and returns true unconditionally, so callers cannot detect a
        /// failure through the result.
        /// </summary>
        public bool Initialize(ILBInSpaceShip playerShip)
        {
            this.m_ownerShip = playerShip;
            return true;
        }
        /// <summary>
        /// Does no work and always reports success.
        /// </summary>
        public bool PostInitialize()
        {
            return true;
        }
        protected override ConfigDataSpaceShipInfo GetConfInfo()
        {
            return this.m_ownerShip.GetShipConfInfo();
        }
        /// <summary>
        /// The three group counts come from the same static lists that the matching
        /// GetXxxSlotGroupByIndex methods index, so valid indices run from 0 to the count minus
        /// one.
        /// </summary>
        protected override int GetHighSlotGroupCount()
        {
            return this.m_ownerShip.GetLBInSpaceWeaponEquip().GetStaticHighSlotGroupList().Count;
        }
        protected override int GetMiddleSlotGroupCount()
        {
            return this.m_ownerShip.GetLBInSpaceWeaponEquip().GetStaticMiddleSlotGroupList().Count;
        }
        protected override int GetLowSlotGroupCount()
        {
            return this.m_ownerShip.GetLBInSpaceWeaponEquip().GetStaticLowSlotGroupList().Count;
        }
        /// <summary>
        /// Returns null when the ship has no super weapon group; GetSuperWeaponIconResPath then
        /// yields an empty string.
        /// </summary>
        protected override ConfigDataSuperWeaponInfo GetSuperWeaponConfigInfo()
        {
            LBSuperWeaponGroupBase groupBase = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperWeaponGroup();
            if( groupBase == null )
            {
                return null;
            }
            return groupBase.GetConfInfo();
        }
        protected override ConfigDataShipSuperEquipInfo GetSuperEquipConfigInfo()
        {
            // Null when no super equip group is fitted, which GetSuperEquipIconResPath turns into
            // an empty string.
            LBSuperEquipGroupBase groupBase = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            if(groupBase == null)
            {
                return null;
            }
            return groupBase.GetConfInfo();
        }
        protected override ConfigDataShipTacticalEquipInfo GetTacticalEquipConfInfo()
        {
            // Null when no tactical equip group is fitted, which makes GetTacticalEquipIconResPath
            // return an empty list.
            LBTacticalEquipGroupBase groupBase = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if(groupBase == null)
            {
                return null;
            }
            return groupBase.GetConfInfo();
        }
        protected override LBStaticWeaponEquipSlotGroup GetHighSlotGroupByIndex(int index)
        {
            List<LBStaticWeaponEquipSlotGroup> list = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetStaticHighSlotGroupList();
            // List indexing throws ArgumentOutOfRangeException for an index below 0 or at or above
            // Count.
            return list[index];
        }
        protected override LBStaticWeaponEquipSlotGroup GetMiddleSlotGroupByIndex(int index)
        {
            List<LBStaticWeaponEquipSlotGroup> list = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetStaticMiddleSlotGroupList();
            return list[index];
        }
        protected override LBStaticWeaponEquipSlotGroup GetLowSlotGroupByIndex(int index)
        {
            List<LBStaticWeaponEquipSlotGroup> list = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetStaticLowSlotGroupList();
            return list[index];
        }
        /// <summary>
        /// The default booster and repairer groups come from the weapon equip as single groups, not
        /// through an index.
        /// </summary>
        protected override LBStaticWeaponEquipSlotGroup GetStaticDefaultBoosterGroup()
        {
            return this.m_ownerShip.GetLBInSpaceWeaponEquip().GetStaticDefaultBoosterGroup();
        }
        protected override LBStaticWeaponEquipSlotGroup GetStaticDefaultRepairerGroup()
        {
            return this.m_ownerShip.GetLBInSpaceWeaponEquip().GetStaticDefaultRepairerGroup();
        }
        protected override GrandFaction GetShipGrandFaction()
        {
            // Reads the faction from the same ship config that GetConfInfo returns.
            return this.m_ownerShip.GetShipConfInfo().GrandFaction;
        }
        /// <summary>
        /// Builds one full path for each entry of IconResPathListInSpace, in list order; for
        /// example, two entries give two paths. With no tactical equip the result is an empty list,
        /// not null.
        /// </summary>
        public override List<string> GetTacticalEquipIconResPath()
        {
            var list = new List<string>();
            ConfigDataShipTacticalEquipInfo tacticalEquipConfInfo = this.GetTacticalEquipConfInfo();
            if( tacticalEquipConfInfo != null )
            {
                foreach(var text in tacticalEquipConfInfo.IconResPathListInSpace)
                {
                    // In-space tactical icons resolve under a different folder from the super
                    // weapon and super equip icons below.
                    string iconSpriteResFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/", text);
                    list.Add(iconSpriteResFullPath);
                }
            }
            return list;
        }
        public override string GetSuperWeaponIconResPath()
        {
            ConfigDataSuperWeaponInfo superWeaponConfigInfo = this.GetSuperWeaponConfigInfo();
            if( superWeaponConfigInfo != null )
            {
                return CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/", superWeaponConfigInfo.IconResPath);
            }
            // Callers get an empty string rather than null when there is no super weapon.
            return string.Empty;
        }
        public override string GetSuperEquipIconResPath()
        {
            ConfigDataShipSuperEquipInfo superEquipConfigInfo = this.GetSuperEquipConfigInfo();
            if( superEquipConfigInfo != null )
            {
                return CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/", superEquipConfigInfo.IconResPath);
            }
            return string.Empty;
        }
    }

    public partial class LogicBlockShipCompSpaceTargetClient : LogicBlockShipCompSpaceTargetBase
    {
        // Methods
        public LogicBlockShipCompSpaceTargetClient()
        {
        }
        /// <summary>
        /// Passes the enemy fighter launch to the owner's drone fire control so that it is
        /// registered there.
        /// </summary>
        public override void OnEnemyDroneFighterAttach(LBSpaceProcessDroneFighterLaunch process)
        {
            this.m_ownerShip.GetLBDroneFireControll().RegisterEnemyFighter(process);
        }
        public override void OnHitByBullet(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit, bool isCritical, LBBulletDamageInfo damageInfo, LBSpaceProcess bulletFlyProcess)
        {
            // The `as` cast gives null when the context is not the client type. The context is
            // told about the hit before event subscribers, so handlers run after it.
            var backCtx = this.m_ownerShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient;
            backCtx.OnHitByBullet(srcTarget, slotType, slotIndex, isHit, isCritical, damageInfo, bulletFlyProcess);
            // Subscribers receive only the process; the other hit details go to the basic context
            // alone.
            if(this.EventOnHitByBullet != null)
            {
                this.EventOnHitByBullet(bulletFlyProcess);
            }
        }
        public override void OnHitByLaser(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isCritical, float damageMulti, LBBulletDamageInfo damageInfo, LBSpaceProcess singleLaserFireProcess)
        {
            var backCtx = this.m_ownerShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient;
            backCtx.OnHitByLaser(srcTarget, slotType, slotIndex, isCritical, damageMulti, damageInfo, singleLaserFireProcess);
            if(this.EventOnHitByLaser != null)
            {
                this.EventOnHitByLaser(singleLaserFireProcess);
            }
        }
        public override void OnHitByDrone(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit, bool isCritical, LBBulletDamageInfo damageInfo, LBSpaceProcess launchProcess, int droneIndex)
        {
            var backCtx = this.m_ownerShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient;
            // The drone index goes to the context and also to the event, so listeners can tell
            // which drone of the launch hit.
            backCtx.OnHitByDrone(srcTarget, slotType, slotIndex, isHit, isCritical, damageInfo, launchProcess, droneIndex);
            if(this.EventOnHitByDrone != null)
            {
                this.EventOnHitByDrone(launchProcess, droneIndex);
            }
        }
        public override void OnHitByEquip(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit, LBBulletDamageInfo damageInfo, LBSpaceProcess launchProcess)
        {
            // Unlike the other hit handlers, this one checks the cast result, so the event still
            // fires when the context is not the client type.
            LogicBlockShipCompInSpaceBasicCtxClient localBasicCtx = this.m_ownerShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient;
            if(localBasicCtx != null)
            {
                localBasicCtx.OnHitByEquip(srcTarget, slotType, slotIndex, isHit, damageInfo, launchProcess);
            }
            if(this.EventOnHitByEquip != null)
            {
                this.EventOnHitByEquip(launchProcess);
            }
        }
        /// <summary>
        /// An incoming missile causes no client-side reaction here.
        /// </summary>
        public override void OnMissileInComming(LBSpaceProcessMissileLaunch process)
        {
        }
        public override TargetNoticeType TargetNoticeFlag
        {
            get
            {
                // Reads through the base property, while the setter writes m_targetNoticeFlag
                // directly.
                return base.TargetNoticeFlag;
            }
            set
            {
                // The event fires on every assignment, even when the value does not change.
                this.m_targetNoticeFlag = value;
                if(this.EventOnTargetNoticeChanged != null)
                {
                    this.EventOnTargetNoticeChanged(this.m_targetNoticeFlag);
                }
            }
        }
        /// <summary>
        /// Rules apply in order: a player ship is always shown, then an explicit
        /// m_isHideInTargetList value decides, then an NPC's monster config decides, and otherwise
        /// the ship is shown. For example, an NPC with no explicit flag and HideOnTargetList true
        /// returns false.
        /// </summary>
        public bool IsVisableInTargetListByDefault()
        {
            if(this.m_ownerShip.IsPlayerShip())
            {
                return true;
            }
            bool? isHideInTargetList = this.m_isHideInTargetList;
            if(isHideInTargetList != null)
            {
                return !this.m_isHideInTargetList.Value;
            }
            if(this.m_ownerShip.IsNpcShip())
            {
                // IsNpcShip is taken to mean the owner implements ILBInSpaceNpcShip; otherwise the
                // cast gives null.
                ILBInSpaceNpcShip ownerShip = this.m_ownerShip as ILBInSpaceNpcShip;
                return !ownerShip.GetNpcMonsterConfInfo().HideOnTargetList;
            }
            return true;
        }
        public override bool? IsHideInTargetList
        {
            get
            {
                return this.m_isHideInTargetList;
            }
            set
            {
                // Nullable comparison, so assigning the current value, including null over null,
                // raises no event.
                if(this.m_isHideInTargetList != value)
                {
                    this.m_isHideInTargetList = value;
                    if(this.EventOnIsHideInTargetListChanged != null)
                    {
                        // When the flag is reset to null, listeners receive the hide state that
                        // the default rules give.
                        this.EventOnIsHideInTargetListChanged(this.m_isHideInTargetList ?? !this.IsVisableInTargetListByDefault());
                    }
                }
            }
        }
        /// <summary>
        /// Each hit event is raised after the client basic context has been told about the hit.
        /// </summary>
        public event Action<LBSpaceProcess> EventOnHitByEquip;
        public event Action<LBSpaceProcess> EventOnHitByBullet;
        public event Action<LBSpaceProcess> EventOnHitByLaser;
        public event Action<LBSpaceProcess, int> EventOnHitByDrone;
        public event Action<TargetNoticeType> EventOnTargetNoticeChanged;
        /// <summary>
        /// The argument is the resolved hide state, never null; see the setter above.
        /// </summary>
        public event Action<bool> EventOnIsHideInTargetListChanged;
    }

    /// <summary>
    /// Both containers below extend removal in the same way, for plain space processes and for the
    /// ship component.
    /// </summary>
    public class LBSpaceProcessContainerClient : LBSpaceProcessContainer
    {
        // Methods
        public LBSpaceProcessContainerClient()
        {
        }
        protected override void ReomveProcess(LBSpaceProcess process)
        {
            // The base removal runs first, and only then does the process go back to
            // ProcessFactory. After that, the process no longer belongs to this container.
            base.ReomveProcess(process);
            ProcessFactory.Instance.FreeProcess(process);
        }
    }

    /// <summary>
    /// Marked Serializable, unlike the space container; removal still releases processes to the
    /// same factory.
    /// </summary>
    [Serializable]
    public class LogicBlockShipCompProcessContainerClient : LogicBlockShipCompProcessContainer
    {
        // Methods
        public LogicBlockShipCompProcessContainerClient()
        {
        }
        protected override void ReomveProcess(LBSpaceProcess process)
        {
            // Same order as the space container: remove from the base container, then free through
            // the factory.
            base.ReomveProcess(process);
            ProcessFactory.Instance.FreeProcess(process);
        }
    }
}
