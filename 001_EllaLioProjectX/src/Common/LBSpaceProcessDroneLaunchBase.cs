/*
 * Tracks one timed launch of a group of drones from a source target toward a destination target.
 * Derived classes drive the flight phases from a drone state. Callers first queue per-unit charge
 * offsets and launch offsets, then sort the launch list. Tick walks both lists with persistent
 * cursors, reporting each due entry to the process source, and ends the process when no drones
 * remain or the source has died. All timing is in offsets added to the process start time, and
 * per-phase durations are stored here for derived classes to read. State changes are reported to
 * the process source as they happen.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public abstract class LBSpaceProcessDroneLaunchBase : LBSpaceProcessWeaponLaunchBase
    {
        protected ushort m_formupTime;
        protected ushort m_waitForLaunchTime;
        /// <summary>
        /// Offset from the state start after which every unit has fired; derived classes use it to
        /// keep formup from ending before the last unit has launched.
        /// </summary>
        protected uint m_allUnitFireTime;
        protected ushort m_flyTime;
        protected ushort m_fightTime;
        protected ushort m_cd4DroneNextAttack;
        protected ushort m_cd4NextDroneAttack;
        protected float m_hitRateFinal;
        protected float m_criticalRateFinal;
        /// <summary>
        /// Pairs of unit index (Key) and launch offset from the process start (Value); Tick needs
        /// them in ascending offset order, which SortUnitLaunchTime provides.
        /// </summary>
        protected List<KeyValuePair<ushort, uint>> m_unitLaunchList;
        /// <summary>
        /// Charge offsets from the process start, read in insertion order; the position of each
        /// entry is the unit index reported when it comes due.
        /// </summary>
        protected List<uint> m_unitChargeTimeList;
        protected ConfigDataDroneInfo m_confInfo;
        protected DroneFighterState m_state;
        protected uint m_stateStartTime;
        /// <summary>
        /// Incremented once per queued launch and lowered by DecDroneCount; Tick ends the process
        /// when it reaches zero.
        /// </summary>
        protected int m_droneCount;
        protected int m_beenAttackedDroneArmorLeft;
        /// <summary>
        /// Cursors into the launch and charge lists that persist across ticks, so each entry is
        /// reported once and a later tick resumes where the last one stopped.
        /// </summary>
        protected int m_unitLaunchListLoopIndex;
        protected int m_unitChargeListLoopIndex;

        public LBSpaceProcessDroneLaunchBase(uint startTime, uint instanceId, LBSpaceProcessType processType, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ILBSpaceProcessDroneLaunchSource processSource) : base(startTime, instanceId, processType, srcTarget, destTarget, groupIndex, processSource)
        {
            this.m_hitRateFinal = 1f;
            this.m_criticalRateFinal = 1f;
            this.m_unitLaunchList = new List<KeyValuePair<ushort, uint>>();
            this.m_unitChargeTimeList = new List<uint>();
            this.m_state = DroneFighterState.Formuping;
            // Phase timing starts from the process start, so formup is measured from launch.
            this.m_stateStartTime = base.m_startTime;
        }

        public void AddUnitChargeInfo(uint chargeTime)
        {
            this.m_unitChargeTimeList.Add(chargeTime);
        }

        public void AddUnitLaunch(ushort index, uint processTime)
        {
            this.m_unitLaunchList.Add(new KeyValuePair<ushort, uint>(index, processTime));
            this.m_droneCount++;
        }

        /// <summary>
        /// Orders launch entries by ascending offset only; for (3,200) and (1,50) the result is
        /// (1,50),(3,200). Ties return 0, and List.Sort does not keep the relative order of equal
        /// entries.
        /// </summary>
        private int ComparationForUnitLaunchInfo(KeyValuePair<ushort, uint> info1, KeyValuePair<ushort, uint> info2)
        {
            int num;
            if (info1.Value == info2.Value)
            {
                num = 0;
            }
            else
            {
                num = (info1.Value >= info2.Value) ? 1 : -1;
            }
            return num;
        }

        /// <summary>
        /// Floors the count at zero so extra calls cannot make it negative, which would stop the
        /// zero check in Tick from ever matching.
        /// </summary>
        public void DecDroneCount()
        {
            if (this.m_droneCount > 0)
            {
                this.m_droneCount--;
            }
        }

        /// <summary>
        /// Restores the constructor defaults so the instance can be reused; the state start time
        /// becomes 0 here and is set again by Initilize.
        /// </summary>
        public override void ClearProcess()
        {
            base.ClearProcess();
            this.m_formupTime = 0;
            this.m_waitForLaunchTime = 0;
            this.m_allUnitFireTime = 0;
            this.m_flyTime = 0;
            this.m_fightTime = 0;
            this.m_cd4DroneNextAttack = 0;
            this.m_cd4NextDroneAttack = 0;
            this.m_hitRateFinal = 1f;
            this.m_criticalRateFinal = 1f;
            this.m_unitLaunchList.Clear();
            this.m_unitChargeTimeList.Clear();
            this.m_confInfo = null;
            this.m_state = DroneFighterState.Formuping;
            this.m_stateStartTime = 0;
            this.m_droneCount = 0;
            this.m_beenAttackedDroneArmorLeft = 0;
            this.m_unitLaunchListLoopIndex = 0;
            this.m_unitChargeListLoopIndex = 0;
        }

        public uint GetAllUnitFireTime()
        {
            return this.m_allUnitFireTime;
        }

        public int GetBeenAttackedDroneArmorLeft()
        {
            return this.m_beenAttackedDroneArmorLeft;
        }

        public ushort GetCD4DroneNextAttack()
        {
            return this.m_cd4DroneNextAttack;
        }

        public ushort GetCD4NextDroneAttack()
        {
            return this.m_cd4NextDroneAttack;
        }

        public float GetCriticalRate()
        {
            return this.m_criticalRateFinal;
        }

        public ConfigDataDroneInfo GetDroneConfigInfo()
        {
            return this.m_confInfo;
        }

        public int GetDroneCount()
        {
            return this.m_droneCount;
        }

        public ushort GetFightTime()
        {
            return this.m_fightTime;
        }

        public ushort GetFlyTime()
        {
            return this.m_flyTime;
        }

        public ushort GetFormupTime()
        {
            return this.m_formupTime;
        }

        public float GetHitRate()
        {
            return this.m_hitRateFinal;
        }

        public override int GetLaunchCount()
        {
            return this.m_unitLaunchList.Count;
        }

        public DroneFighterState GetState()
        {
            return this.m_state;
        }

        public List<uint> GetUnitChargeList()
        {
            return this.m_unitChargeTimeList;
        }

        public List<KeyValuePair<ushort, uint>> GetUnitLaunchList()
        {
            return this.m_unitLaunchList;
        }

        /// <summary>
        /// Calls base.Initilize first so m_startTime holds the new start before it is copied into
        /// the state start time.
        /// </summary>
        public void Initilize(uint startTime, uint instanceId, LBSpaceProcessType processType, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ILBSpaceProcessDroneLaunchSource processSource)
        {
            base.Initilize(startTime, instanceId, processType, srcTarget, destTarget, groupIndex, processSource);
            this.m_state = DroneFighterState.Formuping;
            this.m_stateStartTime = base.m_startTime;
        }

        public abstract void ReturnDrones(uint currTime);
        public void SetAllUnitFireTime(uint fireTime)
        {
            this.m_allUnitFireTime = fireTime;
        }

        public void SetAttackCD(ushort cd4DroneNextWave, ushort cd4NextDroneAttack)
        {
            this.m_cd4DroneNextAttack = cd4DroneNextWave;
            this.m_cd4NextDroneAttack = cd4NextDroneAttack;
        }

        public void SetBeenAttackedDroneArmorLeft(int beenAttackedDroneArmorLeft)
        {
            this.m_beenAttackedDroneArmorLeft = beenAttackedDroneArmorLeft;
        }

        public void SetCriticalRate(float propertyCriticalRateFinal)
        {
            this.m_criticalRateFinal = propertyCriticalRateFinal;
        }

        /// <summary>
        /// Refills the attacked-drone armor from the config each time a config is set; the info
        /// must not be null because DroneArmor is read at once.
        /// </summary>
        public void SetDroneConfigInfo(ConfigDataDroneInfo info)
        {
            this.m_confInfo = info;
            this.m_beenAttackedDroneArmorLeft = this.m_confInfo.DroneArmor;
        }

        public void SetFightTime(ushort droneFightTime)
        {
            this.m_fightTime = droneFightTime;
        }

        public void SetFlyTime(ushort droneFlyTime)
        {
            this.m_flyTime = droneFlyTime;
        }

        public void SetFormupTime(ushort formupTime)
        {
            this.m_formupTime = formupTime;
        }

        public void SetHitRate(float propertyHitRateFinal)
        {
            this.m_hitRateFinal = propertyHitRateFinal;
        }

        /// <summary>
        /// Fields are updated before the source is notified, so the callback sees the new state and
        /// its start time.
        /// </summary>
        protected void SetState(DroneFighterState state, uint startTime)
        {
            this.m_state = state;
            this.m_stateStartTime = startTime;
            this.ProcessSource.OnProcessDroneStateChange(this);
        }

        public void SetWaitForLaunchTime(ushort waitForLaunchTime)
        {
            this.m_waitForLaunchTime = waitForLaunchTime;
        }

        /// <summary>
        /// Must run after every AddUnitLaunch and before the first Tick that can fire a unit.
        /// Otherwise an early entry queued behind a later one waits until the later one is due.
        /// </summary>
        public void SortUnitLaunchTime()
        {
            this.m_unitLaunchList.Sort(new Comparison<KeyValuePair<ushort, uint>>(this.ComparationForUnitLaunchInfo));
        }

        public override void Tick(uint currTime)
        {
            if (this.m_state != DroneFighterState.End)
            {
                // With no drones left the process is ended, but unlike the dead-source branch this
                // neither sets End nor returns, so the loops below still run this tick.
                if (this.m_droneCount == 0)
                {
                    base.OnProcessEnd();
                }
                else if (this.m_srcTarget.IsDead())
                {
                    this.m_state = DroneFighterState.End;
                    this.ProcessSource.OnProcessDroneSelfExplode(this);
                    base.OnProcessEnd();
                    return;
                }
                while (this.m_unitChargeListLoopIndex < this.m_unitChargeTimeList.Count)
                {
                    uint num = this.m_unitChargeTimeList[this.m_unitChargeListLoopIndex];
                    // Stops at the first entry not yet due. With start 1000, offsets 0, 40 and 90,
                    // and currTime 1050, units 0 and 1 start charging and the cursor waits at 2.
                    if ((this.m_startTime + num) > currTime)
                    {
                        break;
                    }
                    this.ProcessSource.OnProcessUnitStartCharge(this, (ushort) this.m_unitChargeListLoopIndex);
                    this.m_unitChargeListLoopIndex++;
                }
                while (this.m_unitLaunchListLoopIndex < this.m_unitLaunchList.Count)
                {
                    KeyValuePair<ushort, uint> pair = this.m_unitLaunchList[this.m_unitLaunchListLoopIndex];
                    if ((this.m_startTime + pair.Value) > currTime)
                    {
                        break;
                    }
                    this.ProcessSource.OnProcessUnitFire(this, pair.Key);
                    // The fire callback can cancel the process; the loop stops without moving the
                    // cursor past the entry just fired.
                    if (base.IsCancel())
                    {
                        break;
                    }
                    this.m_unitLaunchListLoopIndex++;
                }
            }
        }

        protected ILBSpaceProcessDroneLaunchSource ProcessSource
        {
            get
            {
                // The as cast gives null if the stored source does not implement the drone launch
                // interface.
                return (this.m_processSource as ILBSpaceProcessDroneLaunchSource);
            }
        }
    }
}
