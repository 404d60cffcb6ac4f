using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A weapon or equip group on a ship in space: everything that is launched from one slot
    /// group (or, for the tactical equip, super weapon and super equip, from the ship itself). It
    /// keeps the group's cooldown end, the launch processes still running, and tells listeners
    /// when a launch cycle starts, reaches a target and ends.
    /// </summary>
    [Serializable]
    public abstract class LBInSpaceWeaponEquipGroupBase : LBWeaponEquipGroupBase
    {
        protected ILBInSpaceShip m_ownerShip;
        /// <summary>
        /// The slot group this group launches from; null for groups that belong to the ship
        /// rather than to a slot.
        /// </summary>
        protected LBStaticWeaponEquipSlotGroup m_staticGroup;
        /// <summary>
        /// Space time (ms) before which the group is on cooldown.
        /// </summary>
        protected uint m_readyForLaunchTime;
        /// <summary>
        /// Launch processes started by this group and not yet ended or cancelled.
        /// </summary>
        protected List<LBSpaceProcess> m_processingList = new List<LBSpaceProcess>();
        protected int m_equipedWeaponTurretCount;

        public event Action<LBInSpaceWeaponEquipGroupBase, ILBSpaceTarget> EventOnLaunch2Target;
        public event Action<LBInSpaceWeaponEquipGroupBase> EventOnLaunchCycleStart;
        public event Action<LBInSpaceWeaponEquipGroupBase, bool> EventOnLaunchCycleEnd;
        /// <summary>
        /// Raised with the ammo left and the count just used.
        /// </summary>
        public event Action<AmmoInfo, int> EventOnAmmoReduce;

        protected LBInSpaceWeaponEquipGroupBase(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
        {
            m_ownerShip = ownerShip;
            m_staticGroup = staticSlotGroup;
            m_equipedWeaponTurretCount = staticSlotGroup != null ? staticSlotGroup.GetEquipedWeaponTurrentOrEquipCount() : 0;
        }

        protected LBInSpaceWeaponEquipGroupBase(ILBInSpaceShip ownerShip)
            : this(ownerShip, null)
        {
        }

        public abstract bool IsOrdinaryWeapon();
        public abstract bool IsSuperWeapon();
        public abstract bool IsOrdinaryEquip();
        public abstract bool IsSuperEquip();
        public abstract bool IsNeedTargetOnLaunch();
        public abstract bool CanMakeDamage();

        /// <summary>
        /// Whether the group is launched at enemies (true) or at friends and self (false).
        /// </summary>
        public virtual bool IsHostile()
        {
            return CanMakeDamage();
        }

        public virtual int GetAmmoConfId()
        {
            return m_staticGroup != null ? m_staticGroup.GetAmmoConfId() : 0;
        }

        public virtual StoreItemType GetAmmoType()
        {
            return m_staticGroup != null ? m_staticGroup.GetAmmoType() : default(StoreItemType);
        }

        public virtual int GetAmmoCount()
        {
            return m_staticGroup != null ? m_staticGroup.GetAmmoCount() : 0;
        }

        public virtual int GetAmmoClipSize()
        {
            return m_staticGroup != null ? m_staticGroup.GetAmmoClipSize() : 0;
        }

        public LBStaticWeaponEquipSlotGroup GetStaticWeaponEquipGroup()
        {
            return m_staticGroup;
        }

        public int GetGroupIndex()
        {
            return m_staticGroup != null ? m_staticGroup.GetGroupIndex() : -1;
        }

        public bool IsWeaponGroup()
        {
            return IsOrdinaryWeapon() || IsSuperWeapon();
        }

        public bool IsEquipGroup()
        {
            return IsOrdinaryEquip() || IsSuperEquip();
        }

        /// <summary>
        /// Sets the cooldown end, as the server reports it.
        /// </summary>
        public void SetReadyForLaunchTime(uint readyForLaunchTime)
        {
            m_readyForLaunchTime = readyForLaunchTime;
        }

        /// <summary>
        /// Space time (ms) at which the cooldown ends.
        /// </summary>
        public uint GetReadyForLaunchTime()
        {
            return m_readyForLaunchTime;
        }

        /// <summary>
        /// Same as GetReadyForLaunchTime, under the name the in-space weapon equip client uses.
        /// </summary>
        public uint GetReadyForLauchTime()
        {
            return GetReadyForLaunchTime();
        }

        /// <summary>
        /// A player flagship's groups pay fuel rather than energy.
        /// </summary>
        protected bool IsPlayerFlagShipWeaponEquipGroup()
        {
            return m_ownerShip is ILBInSpaceFlagShip;
        }

        /// <summary>
        /// Pays a synced launch: fuel on a player flagship, energy on every other ship.
        /// </summary>
        protected void PayLaunchCost(LBSpaceProcessWeaponEquipLaunchBase process)
        {
            if (IsPlayerFlagShipWeaponEquipGroup())
            {
                (m_ownerShip as ILBInSpaceFlagShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
            }
            else
            {
                m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            m_processingList.Clear();
        }

        public virtual void PostInitialize()
        {
        }

        public override void Prepare4Remove()
        {
            CancelCurrLaunchProcess();
            base.Prepare4Remove();
        }

        /// <summary>
        /// Drops processes that have ended or were cancelled outside this group.
        /// </summary>
        public virtual void Tick(uint currTime)
        {
            m_processingList.RemoveAll(p => p == null || p.IsEnd() || p.IsCancel());
        }

        public virtual void TickOnFrameEnd()
        {
        }

        /// <summary>
        /// Checks the owner can launch now: it is alive, not jumping, and the group is off
        /// cooldown. Subclasses add their costs and ammo.
        /// </summary>
        public virtual bool IsReadyForLaunch(out int errCode)
        {
            errCode = 0;
            if (m_ownerShip.IsDead())
            {
                errCode = ErrorCode.ErrCodeTargetIsDead;
                return false;
            }
            if (m_ownerShip.IsInJumping())
            {
                errCode = ErrorCode.ErrCodeWeaponEquipLaunchSelfShipIsInJumping;
                return false;
            }
            if (m_ownerShip.GetSpaceCtx().GetCurrTime() < m_readyForLaunchTime)
            {
                errCode = ErrorCode.ErrCodeWeaponEquipLaunchOnGroupCD;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks a target in the order: present, still in the scene, alive, not frozen, not
        /// jumping, visible, attackable (or friendly, for groups that are not hostile), then in
        /// fire range. A group that needs no target accepts any.
        /// </summary>
        public virtual bool IsTargetValid(ILBSpaceTarget target, out int errCode)
        {
            errCode = 0;
            if (!IsNeedTargetOnLaunch())
            {
                return true;
            }
            if (target == null)
            {
                errCode = ErrorCode.ErrCodeTargetNotFound;
                return false;
            }
            if (target.IsWaitForRemove())
            {
                errCode = ErrorCode.ErrCodeTargetIsWaitingForRemove;
                return false;
            }
            if (target.IsDead())
            {
                errCode = ErrorCode.ErrCodeTargetIsDead;
                return false;
            }
            if (target.IsStateFreeze())
            {
                errCode = ErrorCode.ErrCodeTargetStateFreeze;
                return false;
            }
            if (target.IsInJumping())
            {
                errCode = ErrorCode.ErrCodeTargetInJumping;
                return false;
            }
            bool isHostile = IsHostile();
            if (isHostile && target.IsInvisible())
            {
                errCode = ErrorCode.ErrCodeTargetStateInvisible;
                return false;
            }
            if (isHostile && target.IsWithNotAttackableFlag())
            {
                errCode = ErrorCode.ErrCodeTargetIsNotAttackable;
                return false;
            }
            if (!target.IsAvailable4WeaponEquipTarget(isHostile))
            {
                errCode = isHostile ? ErrorCode.ErrCodeTargetIsNotEnemy : ErrorCode.ErrCodeTargetIsNotFriend;
                return false;
            }
            if (!IsTargetOnFireRange(target))
            {
                errCode = ErrorCode.ErrCodeWeaponEquipLaunchTargetIsOutOfFireRange;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether a wave already launched may still hit its target: the target is still there,
        /// alive and not jumping away. Range is not checked again once a launch has begun.
        /// </summary>
        protected bool IsTargetValidInWave(ILBSpaceTarget target)
        {
            return target != null && !target.IsWaitForRemove() && !target.IsDead() && !target.IsInJumping();
        }

        public bool IsTargetOnFireRange(ILBSpaceTarget target)
        {
            return m_ownerShip.GetLBSpaceObject().GetDistanceToTarget(target) <= CalcFireRangeMax();
        }

        /// <summary>
        /// Cancels one process through the owner's container, which calls back OnProcessCancel so
        /// the group drops it from its list.
        /// </summary>
        protected void CancelProcess(LBSpaceProcess process)
        {
            m_ownerShip.GetLBProcessContainer().CancelProcess(process);
        }

        public void CancelCurrLaunchProcess()
        {
            foreach (LBSpaceProcess process in m_processingList.ToArray())
            {
                CancelProcess(process);
            }
        }

        /// <summary>
        /// The server reports how a blink ended: a successful blink ends the space object's blink
        /// over the process's distance and ends the blink process; a failed one cancels both.
        /// </summary>
        protected void CompleteBlinkProcesses(bool isSuccessful)
        {
            foreach (LBSpaceProcess process in m_processingList.ToArray())
            {
                LBSpaceProcessEquipBlinkLaunch blinkProcess = process as LBSpaceProcessEquipBlinkLaunch;
                if (blinkProcess == null)
                {
                    continue;
                }
                if (isSuccessful)
                {
                    m_ownerShip.GetLBSpaceObject().OnBlinkEnd(blinkProcess.GetBlinkDistance());
                    blinkProcess.OnBlinkEnd();
                }
                else
                {
                    m_ownerShip.GetLBSpaceObject().OnBlinkCancel();
                    CancelProcess(blinkProcess);
                }
            }
        }

        /// <summary>
        /// A blink launch stopped before its end: a ship still blinking stops blinking.
        /// </summary>
        protected void CancelBlinkInProgress()
        {
            if (m_ownerShip.GetLBSpaceObject().IsInBlinking())
            {
                m_ownerShip.GetLBSpaceObject().OnBlinkCancel();
            }
        }

        /// <summary>
        /// The server ended an invisibility: the running invisibility processes end, which shows
        /// the ship again.
        /// </summary>
        protected void EndInvisibleProcesses()
        {
            foreach (LBSpaceProcess process in m_processingList.ToArray())
            {
                LBSpaceProcessEquipInvisibleLaunch invisibleProcess = process as LBSpaceProcessEquipInvisibleLaunch;
                if (invisibleProcess != null)
                {
                    invisibleProcess.OnInvisibleEnd();
                }
            }
        }

        /// <summary>
        /// An invisibility process ended or was cancelled: it leaves the processing list, and a
        /// ship that had turned invisible is shown again (true).
        /// </summary>
        protected bool StopInvisibleProcess(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (!m_ownerShip.GetLBSpaceObject().IsInvisible())
            {
                return false;
            }
            m_ownerShip.GetLBSpaceObject().OnInvisibleEnd();
            return true;
        }

        /// <summary>
        /// Follows a launch the server decided, once the group has paid for it: the process is
        /// registered with the ship's container and kept in the processing list until it ends,
        /// listeners hear of the launch at its target (onLaunch raises the group's own launch
        /// event) and the launch cycle starts.
        /// </summary>
        protected void StartSyncLaunch(LBSpaceProcess process, ILBSpaceTarget launchTarget, Action onLaunch)
        {
            m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            m_processingList.Add(process);
            FireEventOnLaunch2Target(this, launchTarget);
            onLaunch();
            FireEventOnLaynchCycleStart(this);
        }

        public void CancelLaunchProcessByDestTarget(ILBSpaceTarget target)
        {
            if (target == null)
            {
                return;
            }
            foreach (LBSpaceProcess process in m_processingList.ToArray())
            {
                ILBSpaceTarget destTarget = process.GetDestTarget();
                if (destTarget != null && destTarget.GetObjectId() == target.GetObjectId())
                {
                    CancelProcess(process);
                }
            }
        }

        protected override LogicBlockCompPropertiesCalc GetGlobalLogicBlockCompPropertiesCalc()
        {
            return m_ownerShip.GetLBPropertiesCalc();
        }

        protected void FireEventOnLaunch2Target(LBInSpaceWeaponEquipGroupBase group, ILBSpaceTarget target)
        {
            if (EventOnLaunch2Target != null)
            {
                EventOnLaunch2Target(group, target);
            }
        }

        protected void FireEventOnLaynchCycleStart(LBInSpaceWeaponEquipGroupBase group)
        {
            if (EventOnLaunchCycleStart != null)
            {
                EventOnLaunchCycleStart(group);
            }
        }

        protected void FireEventOnLaunchCycleEnd(LBInSpaceWeaponEquipGroupBase group, bool isCancel)
        {
            if (EventOnLaunchCycleEnd != null)
            {
                EventOnLaunchCycleEnd(group, isCancel);
            }
        }
    }
}
