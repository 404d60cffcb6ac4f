/*
 * Runs a non-cancelable invisibility launch that repeats on a fixed 1000-unit period after firing.
 * The inherited Tick handles charging until OnEquipFire notifies the source and schedules the
 * first loop one period later. After that, this class's Tick skips the inherited Tick and calls
 * the source's OnProcessLoop once per elapsed period. ProcessFireImmediate lets a caller fire
 * without waiting for the charge, and OnInvisibleEnd ends the process. Each constructor and method
 * first checks its own static DelegateBridge field, whose call replaces a method's body when set.
 */
using EllaLio.ConfigData;
using IL;

namespace EllaLio.ProjectX.Common
{
    public class LBSpaceProcessEquipInvisibleLaunch : LBSpaceProcessEquipLaunchBase
    {
        /// <summary>
        /// Absolute time of the next loop. A non-null value means looping and switches Tick away
        /// from the charge path.
        /// </summary>
        protected uint? m_nextLoopTimeAbs;
        public uint m_loopEnergyCost;
        /// <summary>
        /// Public buff IDs for the charging and looping phases. SetChargeBuf and SetLoopBuf set
        /// them, and ClearProcess zeroes them.
        /// </summary>
        public int m_chargingBufId;
        public int m_loopingBufId;
        /// <summary>
        /// Fixed loop period; unlike the channel launch, there is no setter for it.
        /// </summary>
        protected const uint ProcessEquipInvisibleLoopCD = 1000;
        private static DelegateBridge _c__Hotfix_ctor_1;
        private static DelegateBridge _c__Hotfix_ctor_0;
        private static DelegateBridge __Hotfix_Initilize;
        private static DelegateBridge __Hotfix_ClearProcess;
        private static DelegateBridge __Hotfix_SetLoopCostEnergy;
        private static DelegateBridge __Hotfix_SetChargeBuf;
        private static DelegateBridge __Hotfix_SetLoopBuf;
        private static DelegateBridge __Hotfix_IsLooping;
        private static DelegateBridge __Hotfix_OnInvisibleEnd;
        private static DelegateBridge __Hotfix_ProcessFireImmediate;
        private static DelegateBridge __Hotfix_Tick;
        private static DelegateBridge __Hotfix_OnEquipFire;
        private static DelegateBridge __Hotfix_get_ProcessSource;
        /// <summary>
        /// Fixes a null destination and EquipType_Invisibility, and marks the launch non-cancelable
        /// before the bridge call.
        /// </summary>
        public LBSpaceProcessEquipInvisibleLaunch(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int groupIndex, ILBSpaceProcessEquipLaunchSource processSource = null)
            : base(startTime, instanceId, LBSpaceProcessType.EquipInvisibleLaunch, srcTarget, null, slotType, groupIndex, EquipType.EquipType_Invisibility, processSource)
        {
            this.SetCancelable(false);
            DelegateBridge _c__Hotfix_ctor_s = _c__Hotfix_ctor_1;
            if (_c__Hotfix_ctor_s != null)
            {
                _c__Hotfix_ctor_s.__Gen_Delegate_Imp2666(this, startTime, instanceId, srcTarget, slotType, groupIndex, processSource);
            }
        }

        /// <summary>
        /// Does not call SetCancelable; Initilize does so, along with setting the real equip type.
        /// </summary>
        public LBSpaceProcessEquipInvisibleLaunch()
            : base(0, 0, LBSpaceProcessType.EquipInvisibleLaunch, null, null, ShipEquipSlotType.Weapon0, 0, EquipType.EquipType_Max, null)
        {
            DelegateBridge _c__Hotfix_ctor_s = _c__Hotfix_ctor_0;
            if (_c__Hotfix_ctor_s != null)
            {
                _c__Hotfix_ctor_s.__Gen_Delegate_Imp1(this);
            }
        }

        public void Initilize(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int groupIndex, ILBSpaceProcessEquipLaunchSource processSource = null)
        {
            DelegateBridge _c__Hotfix_Initilize = __Hotfix_Initilize;
            if (_c__Hotfix_Initilize != null)
            {
                _c__Hotfix_Initilize.__Gen_Delegate_Imp2666(this, startTime, instanceId, srcTarget, slotType, groupIndex, processSource);
            }
            else
            {
                // The base initializer runs first, so SetCancelable(false) comes after whatever it
                // sets and the result is non-cancelable.
                base.Initilize(startTime, instanceId, LBSpaceProcessType.EquipInvisibleLaunch, srcTarget, null, slotType, groupIndex, EquipType.EquipType_Invisibility, processSource);
                this.SetCancelable(false);
            }
        }

        public override void ClearProcess()
        {
            DelegateBridge _c__Hotfix_ClearProcess = __Hotfix_ClearProcess;
            if (_c__Hotfix_ClearProcess != null)
            {
                _c__Hotfix_ClearProcess.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.ClearProcess();
                // Nulling the loop time sends Tick back into the charging path.
                this.m_nextLoopTimeAbs = null;
                this.m_loopEnergyCost = 0;
                this.m_chargingBufId = 0;
                this.m_loopingBufId = 0;
            }
        }

        public void SetLoopCostEnergy(ushort loopCostEnergy)
        {
            DelegateBridge _c__Hotfix_SetLoopCostEnergy = __Hotfix_SetLoopCostEnergy;
            if (_c__Hotfix_SetLoopCostEnergy != null)
            {
                _c__Hotfix_SetLoopCostEnergy.__Gen_Delegate_Imp102(this, loopCostEnergy);
            }
            else
            {
                this.m_loopEnergyCost = loopCostEnergy;
            }
        }

        public void SetChargeBuf(int bufId)
        {
            DelegateBridge _c__Hotfix_SetChargeBuf = __Hotfix_SetChargeBuf;
            if (_c__Hotfix_SetChargeBuf != null)
            {
                _c__Hotfix_SetChargeBuf.__Gen_Delegate_Imp31(this, bufId);
            }
            else
            {
                this.m_chargingBufId = bufId;
            }
        }

        public void SetLoopBuf(int bufId)
        {
            DelegateBridge _c__Hotfix_SetLoopBuf = __Hotfix_SetLoopBuf;
            if (_c__Hotfix_SetLoopBuf != null)
            {
                _c__Hotfix_SetLoopBuf.__Gen_Delegate_Imp31(this, bufId);
            }
            else
            {
                this.m_loopingBufId = bufId;
            }
        }

        /// <summary>
        /// Private here, unlike the channel launch; it is the null check on m_nextLoopTimeAbs.
        /// </summary>
        private bool IsLooping()
        {
            DelegateBridge _c__Hotfix_IsLooping = __Hotfix_IsLooping;
            return _c__Hotfix_IsLooping != null ? _c__Hotfix_IsLooping.__Gen_Delegate_Imp9(this) : this.m_nextLoopTimeAbs != null;
        }

        /// <summary>
        /// Nothing here calls this, so looping goes on until a caller does.
        /// </summary>
        public void OnInvisibleEnd()
        {
            DelegateBridge _c__Hotfix_OnInvisibleEnd = __Hotfix_OnInvisibleEnd;
            if (_c__Hotfix_OnInvisibleEnd != null)
            {
                _c__Hotfix_OnInvisibleEnd.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.OnProcessEnd();
            }
        }

        /// <summary>
        /// Fires now, whatever the charge state, by calling OnEquipFire directly, and does nothing
        /// if already looping. Once looping, Tick no longer runs the inherited charge logic, so a
        /// pending charge end does not fire again.
        /// </summary>
        public void ProcessFireImmediate(uint currTime)
        {
            DelegateBridge _c__Hotfix_ProcessFireImmediate = __Hotfix_ProcessFireImmediate;
            if (_c__Hotfix_ProcessFireImmediate != null)
            {
                _c__Hotfix_ProcessFireImmediate.__Gen_Delegate_Imp186(this, currTime);
            }
            else
            {
                this.OnEquipFire(currTime);
            }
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
                if (this.IsLooping())
                {
                    // Catches up on missed loops. Firing at 1000 sets the first loop to 2000, and
                    // a tick at 3500 runs loops for 2000 and 3000 and leaves the next at 4000.
                    while ((this.m_nextLoopTimeAbs != null) && (currTime >= this.m_nextLoopTimeAbs))
                    {
                        this.ProcessSource.OnProcessLoop(this);
                        // Guards .Value in case a callback led to ClearProcess nulling the time;
                        // the while test then ends the loop.
                        this.m_nextLoopTimeAbs = (this.m_nextLoopTimeAbs != null) ? this.m_nextLoopTimeAbs.Value + ProcessEquipInvisibleLoopCD : null;
                    }
                }
                else
                {
                    base.Tick(currTime);
                }
            }
        }

        protected override void OnEquipFire(uint currTime)
        {
            DelegateBridge _c__Hotfix_OnEquipFire = __Hotfix_OnEquipFire;
            if (_c__Hotfix_OnEquipFire != null)
            {
                _c__Hotfix_OnEquipFire.__Gen_Delegate_Imp186(this, currTime);
            }
            else
            {
                // A second fire while looping is ignored, so the source gets OnProcessFire once
                // per invisibility.
                if (this.IsLooping())
                {
                    return;
                }

                ((ILBSpaceProcessEquipLaunchSource)this.m_processSource).OnProcessFire(this);
                // There is no immediate loop call here, so the first OnProcessLoop comes one
                // period after firing.
                this.m_nextLoopTimeAbs = currTime + ProcessEquipInvisibleLoopCD;
            }
        }

        /// <summary>
        /// Uses as, so a source of another type gives null and Tick's loop calls would then throw
        /// NullReferenceException.
        /// </summary>
        protected ILBSpaceProcessEquipInvisibleLaunchSource ProcessSource
        {
            get
            {
                DelegateBridge _c__Hotfix_get_ProcessSource = __Hotfix_get_ProcessSource;
                return _c__Hotfix_get_ProcessSource != null ? _c__Hotfix_get_ProcessSource.__Gen_Delegate_Imp2669(this) : this.m_processSource as ILBSpaceProcessEquipInvisibleLaunchSource;
            }
        }
    }
}
