/*
 * Handles an equip launch that deals damage in periods after it fires. OnEquipFire notifies the
 * source, sets the next trigger time and an absolute end time from the current time, and triggers
 * the first period at once. While m_endTime is non-zero, Tick calls OnProcessPeriodicTrigger each
 * time the next trigger time is reached and ends the process once the end time passes.
 * SetPeriodicCD and SetTotalTime must be called before the fire, because both values are read
 * there. The source is cast to ILBSpaceProcessEquipPeriodicDamageSource, so it must implement that
 * interface.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LBSpaceProcessEquipPeriodicDamageLaunch
        : LBSpaceProcessEquipLaunchWithDamageBase
    {
        protected uint m_periodicCD;
        protected uint m_totalTime;
        protected uint m_nextPeriodicTimeAbs;
        protected uint m_endTime;

        public LBSpaceProcessEquipPeriodicDamageLaunch(uint startTime, uint instanceId, LBSpaceProcessType processType,
            ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null,
            ShipEquipSlotType slotType = ShipEquipSlotType.None, int groupIndex = 0,
            EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
            : base(startTime, instanceId, processType, srcTarget, destTarget, slotType, groupIndex, equipType, processSource)
        {
        }

        public LBSpaceProcessEquipPeriodicDamageLaunch()
            : base(0, 0, LBSpaceProcessType.EquipPeriodicDamage, null, null, ShipEquipSlotType.None, 0, EquipType.EquipType_Max, null)
        {
        }

        public void Initilize(uint startTime, uint instanceId, LBSpaceProcessType processType,
            ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null,
            ShipEquipSlotType slotType = ShipEquipSlotType.None, int groupIndex = 0,
            EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
        {
            base.Initilize(startTime, instanceId, processType, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_periodicCD = 0;
            m_totalTime = 0;
            m_nextPeriodicTimeAbs = 0;
            m_endTime = 0;
        }

        public override void Tick(uint currTime)
        {
            // During the periodic phase base.Tick is not called, so the base force-remove check
            // does not run then.
            if (IsInPeriodicing())
            {
                if (currTime < m_endTime)
                {
                    // Runs at most one trigger per tick. With a cd of 200, a fire at 1000 and a
                    // tick at 1500, one trigger runs and the next time moves to 1400, so later
                    // ticks catch up one step each.
                    if (currTime >= m_nextPeriodicTimeAbs)
                    {
                        ((ILBSpaceProcessEquipPeriodicDamageSource)m_processSource).OnProcessPeriodicTrigger(this);
                        m_nextPeriodicTimeAbs += m_periodicCD;
                    }
                }
                else
                {
                    EndPeriodicDamageProcess();
                }
            }
            else
            {
                base.Tick(currTime);
            }
        }

        public void EndPeriodicDamageProcess()
        {
            // Clearing m_endTime leaves the periodic phase before the process ends.
            m_endTime = 0;
            OnProcessEnd();
        }

        public void SetPeriodicCD(uint cd)
        {
            m_periodicCD = cd;
        }

        public uint GetTotalTime()
        {
            return m_totalTime;
        }

        public uint GetPeriodicCD()
        {
            return m_periodicCD;
        }

        public void SetTotalTime(uint totalTime)
        {
            m_totalTime = totalTime;
        }

        protected override void OnEquipFire(uint currTime)
        {
            // A second fire during the periodic phase is ignored, so the schedule is not
            // restarted.
            if (IsInPeriodicing())
                return;

            ((ILBSpaceProcessEquipPeriodicDamageSource)m_processSource).OnProcessFire(this);

            m_nextPeriodicTimeAbs = currTime + m_periodicCD;
            // An end time that works out to 0 (a fire at time 0 with a total time of 0) counts as
            // not periodic, because 0 marks the idle state.
            m_endTime = currTime + m_totalTime;
            ((ILBSpaceProcessEquipPeriodicDamageSource)m_processSource).OnProcessPeriodicTrigger(this);
        }

        protected bool IsInPeriodicing()
        {
            return m_endTime != 0;
        }
    }
}
