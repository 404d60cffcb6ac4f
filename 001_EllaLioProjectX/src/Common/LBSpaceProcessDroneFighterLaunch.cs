/*
 * Runs a wave of fighter drones sent from a source at a destination target. Tick moves it through
 * formup, flight out, fighting and return. During fighting, TickFighting fires each drone on its
 * own cooldown through the source's OnProcessDroneFighterFire callback, using a schedule that
 * OnEnterFight builds. Defender waves hit it through OnHitByDefender, which asks the source to
 * confirm each hit and then removes one drone. A dead target ends the wave at once before launch,
 * or turns it back afterwards.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessDroneFighterLaunch: LBSpaceProcessDroneLaunchBase
    {
        /// <summary>
        /// Absolute time after which no drone fires; set by OnEnterFight.
        /// </summary>
        protected uint m_fightingStateEndAbsTime;
        // 作战的时候拿来判断是否需要发射
        protected List<uint> m_droneNextAttackAbsTimeList;
        protected bool m_isSuperWeaponLaunchProcess;

        public LBSpaceProcessDroneFighterLaunch(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            int groupIndex,
            ILBSpaceProcessDroneLaunchSource processSource,
            bool isSuperWeaponLaunchProcess):
            base(
                startTime,
                instanceId,
                LBSpaceProcessType.DroneFighterLaunch,
                srcTarget,
                destTarget,
                groupIndex,
                processSource)
        {
            m_isSuperWeaponLaunchProcess = isSuperWeaponLaunchProcess;
        }

        public LBSpaceProcessDroneFighterLaunch():
            base(
                0,
                0,
                LBSpaceProcessType.DroneFighterLaunch,
                null,
                null,
                0, 
                null)
        {
        }

        public void Initilize(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            int groupIndex,
            ILBSpaceProcessDroneLaunchSource processSource,
            bool isSuperWeaponLaunchProcess)
        {
            Initilize(
                 startTime,
                    instanceId,
                    LBSpaceProcessType.DroneFighterLaunch,
                    srcTarget,
                    destTarget,
                    groupIndex,
                    processSource);
            m_isSuperWeaponLaunchProcess = isSuperWeaponLaunchProcess;
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_fightingStateEndAbsTime = 0;
            m_droneNextAttackAbsTimeList = null;
            m_isSuperWeaponLaunchProcess = false;
        }

        public override void ReturnDrones(uint currTime)
        {
            if(m_state != DroneFighterState.FlyReturn)
            {
                this.SetState(DroneFighterState.FlyReturn, currTime);
            }
        }

        /// <summary>
        /// True only while fighting with at least one drone left, which is when a defender can
        /// shoot at this wave right now.
        /// </summary>
        public bool IsAvaliable4Defender()
        {
            if(m_state != DroneFighterState.Fighting)
            {
                return false;
            }

            if(m_droneCount == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Relies on the enum order: any state valued at most Fighting counts as not yet past the
        /// fight, so waves still forming or flying in also qualify.
        /// </summary>
        public bool IsAvaliable4DefenderInFruture()
        {
            if (m_state > DroneFighterState.Fighting)
            {
                return false;
            }

            if (m_droneCount == 0)
            {
                return false;
            }
            return true;
        }


        public bool IsSuperWeaponLaunchProcess()
        {
            return m_isSuperWeaponLaunchProcess;
        }

        /// <summary>
        /// The source decides whether the hit lands. On success one drone is removed, never going
        /// below zero, and the armor tracked for the drone under attack resets to the configured
        /// drone armor, or to 0 once none remain. Since TickFighting loops over indexes below
        /// m_droneCount, the highest-indexed drone is the one that stops firing.
        /// </summary>
        public bool OnHitByDefender(
            LBSpaceProcessDroneDefenderLaunch defenderProcess,
            LBSpaceProcessDroneDefenderLaunch.AttackChance chance)
        {
            bool ret = false;

            ret = this.ProcessSource.OnProcessDroneHitByDefender(this,  defenderProcess ,chance);
            if (ret)
            {
                m_droneCount = m_droneCount > 0 ? m_droneCount - 1 : 0;
                m_beenAttackedDroneArmorLeft = m_droneCount != 0 ? m_confInfo.DroneArmor : 0;
            }

            return ret;
        }

        public override void Tick(uint currTime)
        {
            base.Tick(currTime);
            if(this.m_state == DroneFighterState.End)
            {
                return;
            }

            // A target that dies before the launch wait ends stops the wave straight away, without
            // the return callback.
            if(currTime < this.m_startTime + this.m_waitForLaunchTime && m_destTarget.IsDead())
            {
                this.SetState(DroneFighterState.End, currTime);
                this.OnProcessEnd();
                return;
            }

            // This runs only while the wave has not ended, moving the process into FlyReturn.
            if(m_destTarget.IsDead())
            {
                // Checked so a return already under way keeps its original start time.
                if (m_state != DroneFighterState.FlyReturn)
                {
                    this.SetState(DroneFighterState.FlyReturn, currTime);
                }
            }

            bool stateChanged = true;
            while (stateChanged)
            {
                stateChanged = false;
                switch (this.m_state)
                {
                    case DroneFighterState.Formuping:
                        if (currTime >= Math.Max(
                            this.m_stateStartTime + this.m_allUnitFireTime,
                            this.m_stateStartTime + this.m_formupTime))
                        {
                            // Unlike the defender wave, FlyTo begins at the later of the fire and
                            // formup deadlines, not at formup end.
                            this.SetState(
                                DroneFighterState.FlyTo,
                                Math.Max(
                                    this.m_stateStartTime + this.m_allUnitFireTime,
                                    this.m_stateStartTime + this.m_formupTime));
                            stateChanged = true;
                        }
                        break;
                    case DroneFighterState.FlyTo:
                        if (currTime >= (this.m_stateStartTime + m_flyTime))
                        {
                            this.SetState(
                                DroneFighterState.Fighting,
                                this.m_stateStartTime + m_flyTime);
                            // Builds the per-drone fire schedule from the Fighting start that was
                            // just set, so it must follow SetState.
                            this.OnEnterFight();
                            stateChanged = true;
                        }
                        break;
                    case DroneFighterState.Fighting:
                        // Fires every due attack before the end check, so attacks up to the fight
                        // end are not lost when one call jumps past it.
                        this.TickFighting(currTime);
                        if (currTime >= this.m_stateStartTime + m_fightTime)
                        {
                            this.SetState(
                                DroneFighterState.FlyReturn,
                                this.m_stateStartTime + m_fightTime);
                            stateChanged = true;
                        }
                        break;
                    case DroneFighterState.FlyReturn:
                        // The return takes as long as the flight out.
                        if (currTime >= (this.m_stateStartTime + this.m_flyTime))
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
        /// Drone i first fires at the fight start plus i times the drone stagger; with start 500,
        /// stagger 100 and three drones, that gives 500, 600 and 700. Drones lost before this point
        /// get no entry.
        /// </summary>
        protected void OnEnterFight()
        {
            uint currAttackNextAttackAbsTime = this.m_stateStartTime;
            m_droneNextAttackAbsTimeList = new List<uint>();
            for (int i = 0; i < this.m_droneCount; i++)
            {
                m_droneNextAttackAbsTimeList.Add(currAttackNextAttackAbsTime);
                currAttackNextAttackAbsTime += this.m_cd4NextDroneAttack;
            }

            m_fightingStateEndAbsTime = this.m_stateStartTime + this.m_fightTime;
        }


        /// <summary>
        /// Catches each drone up on every attack that fell due since the last call, stopping at the
        /// fight end and storing the next time. Example: cooldown 300, next 500, end 1500, now
        /// 1150: fires at 500, 800 and 1100 and stores 1400. The state check stops firing if a fire
        /// callback moves the wave out of Fighting.
        /// </summary>
        protected void TickFighting(uint currTime)
        {
            for (int i = 0; i < this.m_droneCount; i++)
            {
                uint nextAttackTime = this.m_droneNextAttackAbsTimeList[i];
                while (currTime >= nextAttackTime &&
                    nextAttackTime < this.m_fightingStateEndAbsTime)
                {
                    if(this.m_state != DroneFighterState.Fighting)
                    {
                        break;
                    }
                    this.ProcessSource.OnProcessDroneFighterFire(this, i);
                    nextAttackTime += this.m_cd4DroneNextAttack;
                }
                this.m_droneNextAttackAbsTimeList[i] = nextAttackTime;
            }
        }
    }
}
