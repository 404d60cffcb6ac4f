/*
 * Runs a blink equipment launch that raises a warning effect before it fires and stays alive after
 * firing. SetChargeTime schedules a "BlinkBegin" effect a fixed 1000 time units ahead of the
 * charge end. Tick raises that effect through the launch source once its time passes, then lets
 * the inherited Tick handle charging and call OnEquipFire. Firing only notifies the source, and
 * the process ends when OnBlinkEnd is called. Each constructor and method first checks its own
 * static DelegateBridge field, and a set bridge replaces a method's body.
 */
using EllaLio.ConfigData;
using IL;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class LBSpaceProcessEquipBlinkLaunch : LBSpaceProcessEquipLaunchBase
    {
        /// <summary>
        /// Only stored and returned here: SetBlinkDistance sets it, GetBlinkDistance reads it and
        /// ClearProcess zeroes it.
        /// </summary>
        protected float m_blinkDistance;
        /// <summary>
        /// Absolute time at which the BlinkBegin effect is raised. Tick sets it to 0 after raising
        /// the effect, so the same value cannot raise it again.
        /// </summary>
        protected uint m_blinkBeginEffectTime;
        protected const string BlinkBeginEffectName = "BlinkBegin";
        /// <summary>
        /// How far before the charge end the effect is raised, in the same units as the start and
        /// charge times.
        /// </summary>
        protected const uint BlinkBeginEffectLifeTime = 1000;
        private static DelegateBridge _c__Hotfix_ctor_1;
        private static DelegateBridge _c__Hotfix_ctor_0;
        private static DelegateBridge __Hotfix_Initilize;
        private static DelegateBridge __Hotfix_ClearProcess;
        private static DelegateBridge __Hotfix_SetBlinkDistance;
        private static DelegateBridge __Hotfix_GetBlinkDistance;
        private static DelegateBridge __Hotfix_OnEquipFire;
        private static DelegateBridge __Hotfix_SetChargeTime;
        private static DelegateBridge __Hotfix_OnBlinkEnd;
        private static DelegateBridge __Hotfix_Tick;
        private static DelegateBridge __Hotfix_GetProcessSource;
        /// <summary>
        /// The destination is always null and the equip type is fixed to EquipType_BlinkExecutor;
        /// only the source, slot and group come from the caller.
        /// </summary>
        public LBSpaceProcessEquipBlinkLaunch(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int groupIndex, ILBSpaceProcessEquipLaunchSource processSource = null)
            : base(startTime, instanceId, LBSpaceProcessType.EquipBlinkLaunch, srcTarget, null, slotType, groupIndex, EquipType.EquipType_BlinkExecutor, processSource)
        {
            DelegateBridge _c__Hotfix_ctor_s = _c__Hotfix_ctor_1;
            if (_c__Hotfix_ctor_s != null)
            {
                _c__Hotfix_ctor_s.__Gen_Delegate_Imp2666(this, startTime, instanceId, srcTarget, slotType, groupIndex, processSource);
            }
        }

        /// <summary>
        /// Empty instance with EquipType_Max; Initilize later sets the blink equip type.
        /// </summary>
        public LBSpaceProcessEquipBlinkLaunch()
            : base(0, 0, LBSpaceProcessType.EquipBlinkLaunch, null, null, ShipEquipSlotType.Weapon0, 0, EquipType.EquipType_Max, null)
        {
            DelegateBridge _c__Hotfix_ctor_s = _c__Hotfix_ctor_0;
            if (_c__Hotfix_ctor_s != null)
            {
                _c__Hotfix_ctor_s.__Gen_Delegate_Imp1(this);
            }
        }

        /// <summary>
        /// Reinitializes with the same fixed process type, null destination and
        /// EquipType_BlinkExecutor as the full constructor. Blink distance and effect time are left
        /// as they are.
        /// </summary>
        public void Initilize(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int groupIndex, ILBSpaceProcessEquipLaunchSource processSource = null)
        {
            DelegateBridge _c__Hotfix_Initilize = __Hotfix_Initilize;
            if (_c__Hotfix_Initilize != null)
            {
                _c__Hotfix_Initilize.__Gen_Delegate_Imp2666(this, startTime, instanceId, srcTarget, slotType, groupIndex, processSource);
            }
            else
            {
                base.Initilize(startTime, instanceId, LBSpaceProcessType.EquipBlinkLaunch, srcTarget, null, slotType, groupIndex, EquipType.EquipType_BlinkExecutor, processSource);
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
                this.m_blinkDistance = 0.0f;
                this.m_blinkBeginEffectTime = 9;
            }
        }

        public void SetBlinkDistance(float blinkDistance)
        {
            DelegateBridge _c__Hotfix_SetBlinkDistance = __Hotfix_SetBlinkDistance;
            if (_c__Hotfix_SetBlinkDistance != null)
            {
                _c__Hotfix_SetBlinkDistance.__Gen_Delegate_Imp29(this, blinkDistance);
            }
            else
            {
                this.m_blinkDistance = blinkDistance;
            }
        }

        public float GetBlinkDistance()
        {
            DelegateBridge _c__Hotfix_GetBlinkDistance = __Hotfix_GetBlinkDistance;
            return _c__Hotfix_GetBlinkDistance != null ? _c__Hotfix_GetBlinkDistance.__Gen_Delegate_Imp3(this) : this.m_blinkDistance;
        }

        /// <summary>
        /// Only tells the source that the blink fired. Unlike the buff launch, it does not end the
        /// process, which waits for OnBlinkEnd.
        /// </summary>
        protected override void OnEquipFire(uint currTime)
        {
            DelegateBridge _c__Hotfix_OnEquipFire = __Hotfix_OnEquipFire;
            if (_c__Hotfix_OnEquipFire != null)
            {
                _c__Hotfix_OnEquipFire.__Gen_Delegate_Imp186(this, currTime);
            }
            else
            {
                ((ILBSpaceProcessEquipLaunchSource)this.m_processSource).OnProcessFire(this);
            }
        }

        /// <summary>
        /// Call this after the start time is set, because the effect time is derived from
        /// m_startTime.
        /// </summary>
        public override void SetChargeTime(ushort chargeTime)
        {
            DelegateBridge _c__Hotfix_SetChargeTime = __Hotfix_SetChargeTime;
            if (_c__Hotfix_SetChargeTime != null)
            {
                _c__Hotfix_SetChargeTime.__Gen_Delegate_Imp102(this, chargeTime);
            }
            else
            {
                base.SetChargeTime(chargeTime);
                // Example: a start of 5000 and a charge of 3000 give an effect time of 7000, while
                // the charge ends and the equip fires at 8000.
                this.m_blinkBeginEffectTime = this.m_startTime + chargeTime - BlinkBeginEffectLifeTime;
            }
        }

        /// <summary>
        /// The only path in this class to OnProcessEnd. Nothing here calls it, so the blink process
        /// stays active until some caller invokes it.
        /// </summary>
        public void OnBlinkEnd()
        {
            DelegateBridge _c__Hotfix_OnBlinkEnd = __Hotfix_OnBlinkEnd;
            if (_c__Hotfix_OnBlinkEnd != null)
            {
                _c__Hotfix_OnBlinkEnd.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.OnProcessEnd();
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
                // Raises the effect when its time falls in (m_lastTickTime, currTime], so a tick
                // that jumps past it still raises it once. After the reset to 0, the first test
                // fails for any last tick time.
                if ((this.m_blinkBeginEffectTime > this.m_lastTickTime) && (this.m_blinkBeginEffectTime <= currTime))
                {
                    this.m_blinkBeginEffectTime = 0;
                    (this.m_processSource as ILBSpaceProcessEquipLaunchSource).OnProcessEffect(this, BlinkBeginEffectName);
                }

                // Runs after the effect check, so when one tick covers both times the effect is
                // reported before the fire.
                base.Tick(currTime);
            }
        }

        public ILBSpaceProcessEquipLaunchSource GetProcessSource()
        {
            DelegateBridge _c__Hotfix_GetProcessSource = __Hotfix_GetProcessSource;
            // Uses a direct cast, which throws InvalidCastException if the stored source has
            // another type and returns null when there is no source.
            return _c__Hotfix_GetProcessSource != null ? _c__Hotfix_GetProcessSource.__Gen_Delegate_Imp2667(this) : (ILBSpaceProcessEquipLaunchSource)this.m_processSource;
        }
    }
}
