/*
 * Handles an equip launch that can stay alive for a set duration after it fires. OnEquipFire tells
 * the source it fired, then either ends at once when the duration is 0 or computes an absolute end
 * time from the start time, charge time and duration. Tick then ends the process once that time is
 * reached. The duration lives in m_processDuration and is zeroed when the process ends and by
 * ClearProcess.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessEquipLaunchWithDurationBase
        : LBSpaceProcessEquipLaunchBase
    {
        protected uint m_processDuration;
        protected uint m_processEndTime;

        public LBSpaceProcessEquipLaunchWithDurationBase(uint startTime, uint instanceId, uint duration, LBSpaceProcessType processType,
            ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, ShipEquipSlotType slotType, int groupIndex,
            EquipType equipType, ILBSpaceProcessEquipLaunchSource processSource)
            : base(startTime, instanceId, processType, srcTarget, destTarget, slotType, groupIndex, equipType, processSource)
        {
            // A zero duration leaves the field unchanged; after ClearProcess it stays 0, so the
            // process ends as soon as it fires.
            if (duration != 0)
            {
                m_processDuration = duration;
            }
        }

        public LBSpaceProcessEquipLaunchWithDurationBase()
            : base(0, 0, LBSpaceProcessType.EquipChannelLaunch, null, null, ShipEquipSlotType.None, 0, EquipType.EquipType_Max, null)
        {
            m_processDuration = 0;
        }

        public void Initilize(uint startTime, uint instanceId, uint duration, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, ShipEquipSlotType slotType, int groupIndex, EquipType equipType, ILBSpaceProcessEquipLaunchSource processSource)
        {
            if (duration != 0)
            {
                m_processDuration = duration;
            }
            // On this path the process type is always EquipChannelLaunch.
            base.Initilize(startTime, instanceId, LBSpaceProcessType.EquipChannelLaunch, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_processDuration = 0;
        }

        public uint GetDuration()
        {
            return this.m_processDuration;
        }

        public override void Tick(uint currTime)
        {
            base.Tick(currTime);
            // Ends only after a fire with a non-zero duration. Zeroing m_processDuration
            // afterwards keeps this check from matching again on later ticks.
            if (m_isFired && m_processDuration != 0 && m_processEndTime <= currTime)
            {
                OnProcessEnd();
                m_processDuration = 0;
            }
        }

        protected override void OnEquipFire(uint currTime)
        {
            ((ILBSpaceProcessEquipLaunchSource)m_processSource).OnProcessFire(this);
            if (m_processDuration == 0)
            {
                OnProcessEnd();
            }
            else
            {
                // Measured from the process start, not from the fire time: start 1000, charge 500
                // and duration 2000 give an end at 3500.
                m_processEndTime = m_startTime + m_chargeTime + m_processDuration;
            }
            m_isFired = true;
        }
    }
}
