/*
 * Runs a sniper drone launch as a state machine: formup, then fighting, then return flight, then
 * end. Each tick first lets the base class report charges and launches, then forces a return if
 * the destination has died. It then advances states in a loop, so one late tick can pass through
 * several phases. Entering the fight gives each drone its own attack schedule, staggered between
 * drones, and each drone fires on a fixed interval until the fight window closes.
 */
namespace EllaLio.ProjectX.Common
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class LBSpaceProcessDroneSniperLaunch : LBSpaceProcessDroneLaunchBase
    {
        protected uint m_fightingStateEndAbsTime;
        protected List<uint> m_droneNextAttackAbsTimeList;

        public LBSpaceProcessDroneSniperLaunch(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ILBSpaceProcessDroneLaunchSource processSource) : base(startTime, instanceId, LBSpaceProcessType.DroneSniperLaunch, srcTarget, destTarget, groupIndex, processSource)
        {
        }

        /// <summary>
        /// Builds an empty instance with zero times and null targets; Tick dereferences the
        /// destination target, so Initilize must supply the targets first.
        /// </summary>
        public LBSpaceProcessDroneSniperLaunch() : base(0, 0, LBSpaceProcessType.DroneSniperLaunch, null, null, 0, null)
        {
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            this.m_fightingStateEndAbsTime = 0;
            // The per-drone schedule is dropped here and rebuilt by OnEnterFight.
            this.m_droneNextAttackAbsTimeList = null;
        }

        public void Initilize(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ILBSpaceProcessDroneLaunchSource processSource)
        {
            base.Initilize(startTime, instanceId, LBSpaceProcessType.DroneSniperLaunch, srcTarget, destTarget, groupIndex, processSource);
        }

        /// <summary>
        /// Called after SetState, so m_stateStartTime is already the fight start. With start 1000,
        /// stagger 50 and three drones, first attacks fall at 1000, 1050 and 1100.
        /// </summary>
        protected void OnEnterFight()
        {
            uint stateStartTime = this.m_stateStartTime;
            this.m_droneNextAttackAbsTimeList = new List<uint>();
            for (int i = 0; i < this.m_droneCount; i++)
            {
                this.m_droneNextAttackAbsTimeList.Add(stateStartTime);
                stateStartTime += this.m_cd4NextDroneAttack;
            }
            this.m_fightingStateEndAbsTime = this.m_stateStartTime + this.m_fightTime;
        }

        /// <summary>
        /// Does nothing if the drones are already returning, so the return start time is not pushed
        /// later.
        /// </summary>
        public override void ReturnDrones(uint currTime)
        {
            if (this.m_state != DroneFighterState.FlyReturn)
            {
                base.SetState(DroneFighterState.FlyReturn, currTime);
            }
        }

        public override void Tick(uint currTime)
        {
            // The base tick may set End when the source dies, so the state is checked again
            // afterwards.
            base.Tick(currTime);
            if (this.m_state != DroneFighterState.End)
            {
                if (this.m_destTarget.IsDead() && (this.m_state != DroneFighterState.FlyReturn))
                {
                    base.SetState(DroneFighterState.FlyReturn, currTime);
                }
                bool stateChanged;
                do
                {
                    stateChanged = false;
                    switch (this.m_state)
                    {
                        case DroneFighterState.Formuping:
                            // Formup waits for the longer of the formup time and the
                            // all-units-fired time. The fight start is still backdated to the
                            // formup end, so with formup 200, all-fired 300 and state start 0, the
                            // fight starts at 200 and the state changes at 300 or later.
                            if (currTime >= Math.Max(this.m_stateStartTime + this.m_allUnitFireTime, this.m_stateStartTime + this.m_formupTime))
                            {
                                base.SetState(DroneFighterState.Fighting, this.m_stateStartTime + this.m_formupTime);
                                this.OnEnterFight();
                                stateChanged = true;
                            }
                            break;

                        case DroneFighterState.Fighting:
                            this.TickFighting(currTime);
                            if (currTime >= (this.m_stateStartTime + this.m_fightTime))
                            {
                                // The return start is backdated to the fight end rather than
                                // currTime, so the return phase keeps its full length even on a
                                // late tick.
                                base.SetState(DroneFighterState.FlyReturn, this.m_stateStartTime + this.m_fightTime);
                                stateChanged = true;
                            }
                            break;

                        case DroneFighterState.FlyReturn:
                            // The return flight lasts the formup time.
                            if (currTime >= (this.m_stateStartTime + this.m_formupTime))
                            {
                                base.ProcessSource.OnProcessDroneReturn(this);
                                base.SetState(DroneFighterState.End, currTime);
                                base.OnProcessEnd();
                            }
                            break;
                    }
                }
                while (stateChanged);
            }
        }

        /// <summary>
        /// Catches each drone up on every attack it missed. With next attack 1000, interval 300,
        /// fight end 1800 and currTime 1650, it fires at 1000, 1300 and 1600 and stores 1900.
        /// </summary>
        protected void TickFighting(uint currTime)
        {
            for (int i = 0; i < this.m_droneCount; i++)
            {
                uint nextAttackTime = this.m_droneNextAttackAbsTimeList[i];
                while (currTime >= nextAttackTime)
                {
                    // The state check stops firing if a fire callback has started the return.
                    // Attacks at or after the fight end are not fired, even when currTime is past
                    // them.
                    if ((nextAttackTime >= this.m_fightingStateEndAbsTime) || (base.m_state != DroneFighterState.Fighting))
                    {
                        break;
                    }
                    base.ProcessSource.OnProcessDroneFighterFire(this, i);
                    nextAttackTime += this.m_cd4DroneNextAttack;
                }
                this.m_droneNextAttackAbsTimeList[i] = nextAttackTime;
            }
        }
    }
}
