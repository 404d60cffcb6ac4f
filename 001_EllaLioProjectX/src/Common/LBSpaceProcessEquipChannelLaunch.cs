/*
 * Runs a channelled equipment launch that keeps repeating after it fires. The inherited Tick
 * handles charging until OnEquipFire notifies the source, calls OnProcessLoop at once and
 * schedules the next loop one loop CD later. From then on, this class's Tick skips the inherited
 * Tick and calls OnProcessLoop once for every CD period that has passed. OnChannelEnd is the
 * method here that ends the process, and ClearProcess returns the loop settings to their defaults
 * for reuse. Each constructor and method first checks its own static DelegateBridge field, and a
 * set bridge replaces a method's body.
 */
using EllaLio.ConfigData;
using IL;

namespace EllaLio.ProjectX.Common
{
    public class LBSpaceProcessEquipChannelLaunch : LBSpaceProcessEquipLaunchWithDamageBase
    {
        /// <summary>
        /// Absolute time of the next loop. Null means not looping yet, and IsLooping is just this
        /// null check.
        /// </summary>
        protected uint? m_nextLoopTimeAbs;
        /// <summary>
        /// Time between loops: 1000 by default and after ClearProcess, and changed by SetLoopCD.
        /// </summary>
        public uint m_loopCD;
        /// <summary>
        /// Public so other code can read it. It defaults to uint.MaxValue and is set by
        /// SetLoopCount.
        /// </summary>
        public uint m_loopCountLimit;
        /// <summary>
        /// Energy per loop, widened from the ushort passed to SetLoopCostEnergy, and 0 after
        /// ClearProcess.
        /// </summary>
        public uint m_loopEnergyCost;
        private static DelegateBridge _c__Hotfix_ctor_1;
        private static DelegateBridge _c__Hotfix_ctor_0;
        private static DelegateBridge __Hotfix_Initilize;
        private static DelegateBridge __Hotfix_ClearProcess;
        private static DelegateBridge __Hotfix_SetLoopCostEnergy;
        private static DelegateBridge __Hotfix_SetLoopCD;
        private static DelegateBridge __Hotfix_SetLoopCount;
        private static DelegateBridge __Hotfix_IsLooping;
        private static DelegateBridge __Hotfix_Tick;
        private static DelegateBridge __Hotfix_OnChannelEnd;
        private static DelegateBridge __Hotfix_OnEquipFire;
        private static DelegateBridge __Hotfix_get_ProcessSource;
        /// <summary>
        /// The loop defaults are set before the bridge call and match what ClearProcess restores.
        /// </summary>
        public LBSpaceProcessEquipChannelLaunch(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, ShipEquipSlotType slotType, int groupIndex, EquipType equipType, ILBSpaceProcessEquipLaunchSource processSource)
            : base(startTime, instanceId, LBSpaceProcessType.EquipChannelLaunch, srcTarget, destTarget, slotType, groupIndex, equipType, processSource)
        {
            this.m_loopCD = 1000;
            this.m_loopCountLimit = uint.MaxValue;
            DelegateBridge _c__Hotfix_ctor_s = _c__Hotfix_ctor_1;
            if (_c__Hotfix_ctor_s != null)
            {
                _c__Hotfix_ctor_s.__Gen_Delegate_Imp2665(this, startTime, instanceId, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
            }
        }

        public LBSpaceProcessEquipChannelLaunch()
            : base(0, 0, LBSpaceProcessType.EquipChannelLaunch, null, null, ShipEquipSlotType.Weapon0, 0, EquipType.EquipType_Max, null)
        {
            this.m_loopCD = 1000;
            this.m_loopCountLimit = uint.MaxValue;
            DelegateBridge _c__Hotfix_ctor_s = _c__Hotfix_ctor_0;
            if (_c__Hotfix_ctor_s != null)
            {
                _c__Hotfix_ctor_s.__Gen_Delegate_Imp1(this);
            }
        }

        /// <summary>
        /// Re-runs the base initializer with EquipChannelLaunch and leaves loop state untouched, so
        /// call ClearProcess first when reusing an instance.
        /// </summary>
        public void Initilize(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, ShipEquipSlotType slotType, int groupIndex, EquipType equipType, ILBSpaceProcessEquipLaunchSource processSource)
        {
            DelegateBridge _c__Hotfix_Initilize = __Hotfix_Initilize;
            if (_c__Hotfix_Initilize != null)
            {
                _c__Hotfix_Initilize.__Gen_Delegate_Imp2665(this, startTime, instanceId, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
            }
            else
            {
                base.Initilize(startTime, instanceId, LBSpaceProcessType.EquipChannelLaunch, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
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
                // Nulling the loop time sends Tick back into the charging and firing path.
                this.m_nextLoopTimeAbs = null;
                this.m_loopCD = 1000;
                this.m_loopCountLimit = uint.MaxValue;
                this.m_loopEnergyCost = 0;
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

        public void SetLoopCD(uint cd)
        {
            DelegateBridge _c__Hotfix_SetLoopCD = __Hotfix_SetLoopCD;
            if (_c__Hotfix_SetLoopCD != null)
            {
                _c__Hotfix_SetLoopCD.__Gen_Delegate_Imp186(this, cd);
            }
            else
            {
                this.m_loopCD = cd;
            }
        }

        public void SetLoopCount(uint loopCount)
        {
            DelegateBridge _c__Hotfix_SetLoopCount = __Hotfix_SetLoopCount;
            if (_c__Hotfix_SetLoopCount != null)
            {
                _c__Hotfix_SetLoopCount.__Gen_Delegate_Imp186(this, loopCount);
            }
            else
            {
                this.m_loopCountLimit = loopCount;
            }
        }

        public bool IsLooping()
        {
            DelegateBridge _c__Hotfix_IsLooping = __Hotfix_IsLooping;
            return _c__Hotfix_IsLooping != null ? _c__Hotfix_IsLooping.__Gen_Delegate_Imp9(this) : this.m_nextLoopTimeAbs != null;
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
                    // Catches up on missed loops. With the next loop at 2000, a CD of 1000 and a
                    // tick at 4500, OnProcessLoop runs for 2000, 3000 and 4000 and leaves the next
                    // loop at 5000.
                    while ((this.m_nextLoopTimeAbs != null) && (currTime >= this.m_nextLoopTimeAbs))
                    {
                        this.ProcessSource.OnProcessLoop(this);
                        // Guards .Value in case OnProcessLoop led to ClearProcess nulling the
                        // time; the while test then stops the loop.
                        this.m_nextLoopTimeAbs = (this.m_nextLoopTimeAbs != null) ? this.m_nextLoopTimeAbs.Value + this.m_loopCD : null;
                    }
                }
                else
                {
                    // Until the first fire, the inherited Tick runs the charge countdown and calls
                    // OnEquipFire.
                    base.Tick(currTime);
                }
            }
        }

        /// <summary>
        /// Nothing in this class calls this, so the channel keeps looping until some caller does.
        /// </summary>
        public void OnChannelEnd()
        {
            DelegateBridge _c__Hotfix_OnChannelEnd = __Hotfix_OnChannelEnd;
            if (_c__Hotfix_OnChannelEnd != null)
            {
                _c__Hotfix_OnChannelEnd.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.OnProcessEnd();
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
                // A second fire while looping is ignored, so the fire notification and the first
                // loop happen once per channel.
                if (this.IsLooping())
                {
                    return;
                }

                ((ILBSpaceProcessEquipChannelLaunchSource)this.m_processSource).OnProcessFire(this);
                // Example: firing at 1000 with a CD of 1000 sets the next loop to 2000, and the
                // call below runs the loop for 1000 itself.
                this.m_nextLoopTimeAbs = currTime + this.m_loopCD;
                this.ProcessSource.OnProcessLoop(this);
            }
        }

        /// <summary>
        /// Uses as, so a source of another type gives null and the loop calls would throw
        /// NullReferenceException. OnEquipFire's direct cast would already have thrown
        /// InvalidCastException by then.
        /// </summary>
        protected ILBSpaceProcessEquipChannelLaunchSource ProcessSource
        {
            get
            {
                DelegateBridge _c__Hotfix_get_ProcessSource = __Hotfix_get_ProcessSource;
                return _c__Hotfix_get_ProcessSource != null ? _c__Hotfix_get_ProcessSource.__Gen_Delegate_Imp2668(this) : this.m_processSource as ILBSpaceProcessEquipChannelLaunchSource;
            }
        }
    }
}
