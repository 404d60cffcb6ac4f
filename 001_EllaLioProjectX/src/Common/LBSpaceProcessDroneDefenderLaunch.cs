/*
 * Schedules and runs a defender drone wave, launched with no destination target, whose drones
 * spend timed attack chances on missiles or fighter drones. InitAttackChanceList lays out one
 * array of chances per drone and queues every chance in an idle list sorted so the earliest sits
 * last. Callers take due chances through GetTimeOutIdleChance or GetIdleAttackChanceList and drop
 * spent ones with RemoveIdleAttackChance. Tick moves the wave from formup to fighting to return
 * and End. ClearProcess empties both lists and resets the range so the instance can be initialized
 * again.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessDroneDefenderLaunch : LBSpaceProcessDroneLaunchBase
    {
        [Serializable]
        public class AttackChance
        {
            public LBSpaceProcessDroneDefenderLaunch SrcProcess;
            public byte DroneIndex;
            public byte ChanceIndex;
            public uint AbsTime;
            public ILBSpaceTarget SrcTarget;
            public LBSpaceProcessMissileLaunch AttackedMissileProcess;
            public uint ProcessMissileLaunchId;
            public LBSpaceProcessDroneFighterLaunch AttackedDroneFighterProcess;
            public byte TargetIndex;
            public bool IsDestroyTarget;
        }

        protected float m_attackRange;
        /// <summary>
        /// Indexed by drone, then by chance; drones cut off by the fight end have no array, and the
        /// array of the drone where the cut happens ends in null slots.
        /// </summary>
        protected List<AttackChance[]> m_attackChanceList;
        /// <summary>
        /// Unspent chances, the same objects as in m_attackChanceList, kept in descending AbsTime
        /// so the earliest is at the end.
        /// </summary>
        protected List<AttackChance> m_idleAttackChanceList;

        public LBSpaceProcessDroneDefenderLaunch(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            int groupIndex,
            ILBSpaceProcessDroneLaunchSource processSource):
            base(
                startTime,
                instanceId,
                LBSpaceProcessType.DroneDefenderLaunch,
                srcTarget,
                null,
                groupIndex,
                processSource)
        {
            m_attackChanceList = new List<AttackChance[]>();
            m_idleAttackChanceList = new List<AttackChance>();
        }

        public LBSpaceProcessDroneDefenderLaunch() :
            base(
                0, 
                0,
                LBSpaceProcessType.DroneDefenderLaunch,
                null,
                null,
                0, 
                null)
        {
            m_attackChanceList = new List<AttackChance[]>();
            m_idleAttackChanceList = new List<AttackChance>();
        }

        public void Initilize(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            int groupIndex,
            ILBSpaceProcessDroneLaunchSource processSource)
        {
            Initilize(
                 startTime,
                     instanceId,
                     LBSpaceProcessType.DroneDefenderLaunch,
                     srcTarget,
                     null,
                     groupIndex,
                     processSource);
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_attackRange = 0; 
            m_attackChanceList.Clear();
            m_idleAttackChanceList.Clear();
        }

        /// <summary>
        /// Needs the unit launch list, the fight time and both cooldowns set first, and appends
        /// without clearing, so both lists must start empty. Chances per drone come from integer
        /// division, e.g. fight 1000 over cooldown 300 gives 3.
        /// </summary>
        public void InitAttackChanceList()
        {
            int unitCount = m_unitLaunchList.Count;
            int chanceCount = m_fightTime / m_cd4DroneNextAttack;
            uint fightEndTime = this.m_startTime + this.m_formupTime + this.m_fightTime;
            uint startAttackTime = this.m_startTime + this.m_formupTime;
            for (int i = 0; i < unitCount; ++i)
            {
                AttackChance[] unitChanceAry = new AttackChance[chanceCount];
                m_attackChanceList.Add(unitChanceAry);

                bool timeOut = false;
                for(int j = 0; j < chanceCount; j++)
                {
                    // Example: start 0, formup 100, fight 1000, chance cooldown 300, drone stagger
                    // 150: drone 0 gets 100, 400, 700; drone 3 starts at 550 and gets 550 and 850,
                    // then 1150 is past the end 1100, so its third slot stays null and drones 4
                    // onward get no array.
                    uint chanceTime = startAttackTime + (uint)(j * m_cd4DroneNextAttack);
                    if(chanceTime > fightEndTime)
                    {
                        timeOut = true;
                        break;
                    }

                    AttackChance attackChance = new AttackChance();
                    attackChance.SrcProcess = this;
                    attackChance.DroneIndex = (byte)i;
                    attackChance.ChanceIndex = (byte)j;
                    attackChance.AbsTime = startAttackTime + (uint)(j * m_cd4DroneNextAttack);
                    unitChanceAry[j] = attackChance;
                    m_idleAttackChanceList.Add(attackChance);
                }
                if (timeOut)
                {
                    break;
                }

                startAttackTime += m_cd4NextDroneAttack;
            }
            // Sorted once here so GetTimeOutIdleChance can read the earliest chance from the end.
            m_idleAttackChanceList.Sort(ComparationForIdleAttackChanceListSort);
        }

        /// <summary>
        /// Sends the defenders home from now on, unless they are already flying back.
        /// </summary>
        public override void ReturnDrones(uint currTime)
        {
            if (m_state != DroneFighterState.FlyReturn)
            {
                SetState(DroneFighterState.FlyReturn, currTime);
            }
        }

        public void SetAttackRange(float range)
        {
            m_attackRange = range;
        }

        public float GetAttackRange()
        {
            return m_attackRange;
        }

        public bool HasIdleAttackChance()
        {
            return m_idleAttackChanceList.Count > 0;
        }

        /// <summary>
        /// Null when the drone never got an array, when chanceIndex is past its array, or when the
        /// slot was left empty by the fight end.
        /// </summary>
        public AttackChance GetAttackChance(byte droneIndex, byte chanceIndex)
        {
            if(m_attackChanceList.Count <= droneIndex)
            {
                return null;
            }
            var ary = m_attackChanceList[droneIndex];
            if (ary.Length <= chanceIndex)
            {
                return null;
            }
            return ary[chanceIndex];
        }

        /// <summary>
        /// Sums normal and real bullet damage for electric, heat and kinetic, and casts the total
        /// to uint.
        /// </summary>
        public uint GetDefenderDamage()
        {
            return (uint)(m_damageInfo.BulletDamageElectricFinal +
                m_damageInfo.BulletDamageHeatFinal +
                m_damageInfo.BulletDamageKineticFinal +
                m_damageInfo.BulletRealDamageElectricFinal +
                m_damageInfo.BulletRealDamageHeatFinal +
                m_damageInfo.BulletRealDamageKineticFinal);
        }

        /// <summary>
        /// Returns the live list, so changes made by the caller alter the idle set and its order.
        /// </summary>
        public List<AttackChance> GetIdleAttackChanceList()
        {
            return m_idleAttackChanceList;
        }

        /// <summary>
        /// Matches by reference, scanning from the end where the earliest chances sit; removes at
        /// most one entry and does nothing for a chance that is not idle.
        /// </summary>
        public void RemoveIdleAttackChance(AttackChance chance)
        {
            for(int i = m_idleAttackChanceList.Count -1; i >= 0; --i)
            {
                if(m_idleAttackChanceList[i] == chance)
                {
                    m_idleAttackChanceList.RemoveAt(i);
                    return;
                }
            }
        }

        public bool IsAvaliable4AgainstFighter()
        {
            return HasIdleAttackChance(); 
        }

        /// <summary>
        /// Returns the earliest idle chance once its AbsTime has arrived, else null, but leaves it
        /// in the list; the caller removes it with RemoveIdleAttackChance after use.
        /// </summary>
        public AttackChance GetTimeOutIdleChance(uint currTime)
        {
            if(m_idleAttackChanceList.Count == 0)
            {
                return null;
            }
            int lastIndex = m_idleAttackChanceList.Count - 1;
            var minTimeIdleChance = m_idleAttackChanceList[lastIndex];
            if (minTimeIdleChance.AbsTime <= currTime)
            {
                return minTimeIdleChance;
            }
            return null;
        }

        /// <summary>
        /// Loops so one call can cross several states after a time jump. Formuping waits for both
        /// the all-unit fire time and the formup time but starts Fighting at formup end; Fighting
        /// lasts m_fightTime and FlyReturn m_formupTime. Example: state start 0, fire 200, formup
        /// 100, fight 1000: at 200 fighting starts at 100, and a call at 1200 reaches FlyReturn at
        /// 1100 and End in the same pass.
        /// </summary>
        public override void Tick(uint currTime)
        {
            base.Tick(currTime);
            if (this.m_state == DroneFighterState.End)
            {
                return;
            }

            bool stateChanged = true;
            while (stateChanged)
            {
                stateChanged = false;
                switch (this.m_state)
                {
                    case DroneFighterState.Formuping:
                        if(currTime >= Math.Max(
                            this.m_stateStartTime + this.m_allUnitFireTime,
                            this.m_stateStartTime + this.m_formupTime))
                        {
                            this.SetState(
                                DroneFighterState.Fighting,
                                this.m_stateStartTime + this.m_formupTime);
                            stateChanged = true;
                        }
                        break;
                    case DroneFighterState.Fighting:
                        if (currTime >= this.m_stateStartTime + m_fightTime)
                        {
                            this.SetState(
                                DroneFighterState.FlyReturn,
                                this.m_stateStartTime + m_fightTime);
                            stateChanged = true;
                        }
                        break;
                    case DroneFighterState.FlyReturn:
                        if (currTime >= (this.m_stateStartTime + this.m_formupTime))
                        {
                            this.ProcessSource.OnProcessDroneReturn(this);
                            this.SetState(DroneFighterState.End, currTime);
                            this.OnProcessEnd();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Descending AbsTime, then descending DroneIndex, then descending ChanceIndex, so the
        /// earliest chance ends up last, with the lowest drone placed last among chances that share
        /// a time.
        /// </summary>
        protected int ComparationForIdleAttackChanceListSort(AttackChance elem1, AttackChance elem2)
        {
            if (elem1.AbsTime < elem2.AbsTime)
            {
                return 1;
            }
            else if (elem1.AbsTime > elem2.AbsTime)
            {
                return -1;
            }
            else
            {
                if (elem2.DroneIndex == elem1.DroneIndex)
                {
                    return (elem2.ChanceIndex - elem1.ChanceIndex);
                }
                else
                {
                    return (elem2.DroneIndex - elem1.DroneIndex);
                }
            }
        }
    }
}
