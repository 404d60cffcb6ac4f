/*
 * Holds the slot, equip type and charge state shared by equipment launches, and drives the
 * charge-then-fire step for all of them. The first Tick with a nonzero charge time sets the
 * absolute charge end, marks the charge as started and notifies the launch source. A later Tick at
 * or past that end clears it and calls the subclass's OnEquipFire, while with no charge end
 * pending Tick fires whenever m_isFired is false. SetChargeTime must come before the first Tick,
 * or that Tick fires at once. Each constructor and method first checks its own static
 * DelegateBridge field, whose call replaces a method's body when set.
 */
using EllaLio.ConfigData;
using IL;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public abstract class LBSpaceProcessEquipLaunchBase : LBSpaceProcessWeaponEquipLaunchBase
    {
        protected ShipEquipSlotType m_slotType;
        protected EquipType m_equipType;
        /// <summary>
        /// Charge duration added to the start time; 0 means there is no charge phase.
        /// </summary>
        protected ushort m_chargeTime;
        protected bool m_chargeStarted;
        /// <summary>
        /// Absolute charge end. It is null before a charge is scheduled and after the charge ends
        /// in a fire.
        /// </summary>
        protected uint? m_chargeEndTimeAbs;
        /// <summary>
        /// While this is false, Tick fires on every pass that has no pending charge end.
        /// </summary>
        protected bool m_isFired;
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_Initilize;
        private static DelegateBridge __Hotfix_ClearProcess;
        private static DelegateBridge __Hotfix_GetEquipSlotType;
        private static DelegateBridge __Hotfix_GetEquipType;
        private static DelegateBridge __Hotfix_SetChargeTime;
        private static DelegateBridge __Hotfix_GetChargeTime;
        private static DelegateBridge __Hotfix_IsCharging;
        private static DelegateBridge __Hotfix_Tick;
        public LBSpaceProcessEquipLaunchBase(uint startTime, uint instanceId, LBSpaceProcessType processType, ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null, ShipEquipSlotType slotType = ShipEquipSlotType.Weapon0, int groupIndex = 0, EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
            : base(startTime, instanceId, processType, srcTarget, destTarget, groupIndex, processSource)
        {
            this.m_slotType = slotType;
            this.m_equipType = equipType;
            DelegateBridge _c__Hotfix_ctor_s = _c__Hotfix_ctor;
            if (_c__Hotfix_ctor_s != null)
            {
                _c__Hotfix_ctor_s.__Gen_Delegate_Imp2670(this, startTime, instanceId, processType, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
            }
        }

        /// <summary>
        /// Calls the inherited seven-argument Initilize, which has no slot or equip type, then
        /// stores those two.
        /// </summary>
        public void Initilize(uint startTime, uint instanceId, LBSpaceProcessType processType, ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null, ShipEquipSlotType slotType = ShipEquipSlotType.Weapon0, int groupIndex = 0, EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
        {
            DelegateBridge _c__Hotfix_Initilize = __Hotfix_Initilize;
            if (_c__Hotfix_Initilize != null)
            {
                _c__Hotfix_Initilize.__Gen_Delegate_Imp2670(this, startTime, instanceId, processType, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
                return;
            }

            this.Initilize(startTime, instanceId, processType, srcTarget, destTarget, groupIndex, processSource);
            this.m_slotType = slotType;
            this.m_equipType = equipType;
        }

        public override void ClearProcess()
        {
            DelegateBridge _c__Hotfix_ClearProcess = __Hotfix_ClearProcess;
            if (_c__Hotfix_ClearProcess != null)
            {
                _c__Hotfix_ClearProcess.__Gen_Delegate_Imp1(this);
                return;
            }

            base.ClearProcess();
            this.m_slotType = ShipEquipSlotType.Weapon0;
            this.m_equipType = EquipType.EquipType_Invalid;
            this.m_chargeTime = 0;
            this.m_chargeStarted = false;
            this.m_chargeEndTimeAbs = new uint?(0);
        }

        public ShipEquipSlotType GetEquipSlotType()
        {
            DelegateBridge _c__Hotfix_GetEquipSlotType = __Hotfix_GetEquipSlotType;
            return (_c__Hotfix_GetEquipSlotType == null) ? this.m_slotType : _c__Hotfix_GetEquipSlotType.__Gen_Delegate_Imp1050(this);
        }

        public EquipType GetEquipType()
        {
            DelegateBridge _c__Hotfix_GetEquipType = __Hotfix_GetEquipType;
            return (_c__Hotfix_GetEquipType == null) ? this.m_equipType : _c__Hotfix_GetEquipType.__Gen_Delegate_Imp1187(this);
        }

        public virtual void SetChargeTime(ushort chargeTime)
        {
            DelegateBridge _c__Hotfix_SetChargeTime = __Hotfix_SetChargeTime;
            if (_c__Hotfix_SetChargeTime != null)
            {
                _c__Hotfix_SetChargeTime.__Gen_Delegate_Imp102(this, chargeTime);
                return;
            }

            this.m_chargeTime = chargeTime;
        }

        public ushort GetChargeTime()
        {
            DelegateBridge _c__Hotfix_GetChargeTime = __Hotfix_GetChargeTime;
            return (_c__Hotfix_GetChargeTime == null) ? this.m_chargeTime : _c__Hotfix_GetChargeTime.__Gen_Delegate_Imp103(this);
        }

        public bool IsCharging()
        {
            DelegateBridge _c__Hotfix_IsCharging = __Hotfix_IsCharging;
            // True only between the Tick that starts the charge and the Tick that fires.
            return (_c__Hotfix_IsCharging != null) ? _c__Hotfix_IsCharging.__Gen_Delegate_Imp9(this) : (this.m_chargeStarted && (this.m_chargeEndTimeAbs != null));
        }

        public override void Tick(uint currTime)
        {
            DelegateBridge _c__Hotfix_Tick = __Hotfix_Tick;
            if (_c__Hotfix_Tick != null)
            {
                _c__Hotfix_Tick.__Gen_Delegate_Imp186(this, currTime);
            }
            else
            {
                // Runs once per charge, because m_chargeStarted stops later ticks from
                // rescheduling the end. Example: a start of 2000 and a charge of 1500 give an end
                // of 3500.
                if ((this.m_chargeTime != 0) && !this.m_chargeStarted)
                {
                    this.m_chargeEndTimeAbs = this.m_chargeTime + this.m_startTime;
                    this.m_chargeStarted = true;
                    ((ILBSpaceProcessEquipLaunchSource)this.m_processSource).OnProcessStartCharge(this);
                }

                if (this.m_chargeEndTimeAbs != null)
                {
                    // With an end of 3500, a tick at 3400 waits and a tick at 3600 fires. A late
                    // tick fires once at its own currTime, not at 3500.
                    if (this.m_chargeEndTimeAbs.Value <= currTime)
                    {
                        // Cleared before the fire, so IsCharging turns false and the end is not
                        // seen again.
                        this.m_chargeEndTimeAbs = null;
                        this.OnEquipFire(currTime);
                    }
                }
                else
                {
                    // With no charge time, the first Tick fires right away.
                    if (!this.m_isFired)
                    {
                        this.OnEquipFire(currTime);
                    }
                }

                // Runs after the charge and fire step, so the fire lands in the same tick that
                // reached the end.
                base.Tick(currTime);
            }
        }

        /// <summary>
        /// Called by Tick when the charge ends, or at once when there is no charge. Subclasses
        /// decide whether firing ends the process.
        /// </summary>
        protected abstract void OnEquipFire(uint currTime);
    }
}
