/*
 * Moves a ship in a straight line from a start point to a destination, computing each position
 * from closed-form formulas instead of stepping the motion forward. ResetWithMoveTarget sorts the
 * jump by its length into one of three speed profiles and works out each phase's duration and
 * distance and the peak speed. Tick turns the milliseconds since m_jumpStartTime into seconds and
 * asks CalcJumpingKinematicParams for the distance and speed at that time, then places the owner
 * on the segment. Reset must run before Tick, and both methods use the same three-way distance
 * test, so the two must stay in step. CollectArroundTargetSyncData and the sync-data path of
 * ResetWithMoveTarget let another instance pick up a jump at the same elapsed time.
 */
using Dest.Math;
using System;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public class SimMovementModuleJumping : SimMovementModule
    {
        /// <summary>
        /// Tick-clock time in milliseconds at which the jump began. When sync data is given it is
        /// moved back by the elapsed time, so the profile resumes partway through the jump.
        /// </summary>
        protected uint m_jumpStartTime;

        /// <summary>
        /// Origin of the straight path. Tick places the owner at this point plus the unit direction
        /// times the distance travelled.
        /// </summary>
        protected Vector3D m_jumpStartShipPos;

        /// <summary>
        /// End of the path, taken from vectorParam. Its distance from the start sets
        /// m_jumpDistance.
        /// </summary>
        protected Vector3D m_jumpDestationPos;

        /// <summary>
        /// Speed from the previous Tick, compared with m_notifySpeed to detect crossings in either
        /// direction.
        /// </summary>
        protected double m_lastTickSpeed;

        /// <summary>
        /// 飞船跳跃的参数
        /// </summary>
        private double m_jumpAccelerationParam;

        /// <summary>
        /// 飞船跳跃的最大速度
        /// </summary>
        private double m_jumpMaxSpeed;

        /// <summary>
        /// Peak speed this jump actually reaches: the configured maximum for long jumps, a lower
        /// computed value otherwise.
        /// </summary>
        private double m_maxSpeedForCurrJumping;

        /// <summary>
        /// 飞船跳跃计算状态改变时的速度
        /// </summary>
        private double m_jumpModeChangedSpeed;

        /// <summary>
        /// 跳跃的总路程
        /// </summary>
        private double m_jumpDistance;

        /// <summary>
        /// 速度从0变化到max阶段的跳跃路程
        /// </summary>
        private double m_jumpDistanceFromZeroIncreaseToMax;

        /// <summary>
        /// 保持max速度阶段的时长
        /// </summary>
        private double m_timespanForKeepingMaxSpeed;

        /// <summary>
        /// 保持max速度阶段的路程长度
        /// </summary>
        private double m_jumpDistanceForKeepingMaxSpeed;

        /// <summary>
        /// 速度从0变化到跳跃max阶段的飞行时间
        /// </summary>
        private double m_timespanFromSpeedIncreaseToMaxForCurrJumping;

        /// <summary>
        /// 速度从最大值降低到进入状态改变时的跳跃路程
        /// </summary>
        private double m_jumpDistanceFromMaxToModeChangedSpeed;

        /// <summary>
        /// 速度从最大值降低到进入状态改变时的跳跃路程
        /// </summary>
        private double m_jumpDistanceFromMaxToModeChangedSpeedCurrJumping;

        /// <summary>
        /// 速度从最大值降低到状态改变时的跳跃时长
        /// </summary>
        private double m_timespanFromSpeedMaxToModeChangedSpeed;

        /// <summary>
        /// 当前跳跃速度从0加速到最大值时的路程
        /// </summary>
        private double m_jumpDistanceFromZeroToMaxForCurrJumping;

        /// <summary>
        /// 速度从0加速到modeChangeSpeed时的路程
        /// </summary>
        private double m_jumpDistanceFromZeroToModeChangedSpeed;

        /// <summary>
        /// 开始状态计算改变后从最大值变化到0的SpeedDownStage阶段的跳跃路程
        /// </summary>
        private double m_jumpDistanceFromModeChangedSpeedToZero;

        /// <summary>
        /// 开始状态计算改变后的速度从最大值变化到0的SpeedDownStage阶段的跳跃时长
        /// </summary>
        private double m_timespanFromModeChangedSpeedToZero;

        /// <summary>
        /// 飞船当前跳跃已经经过的时间
        /// </summary>
        private uint m_timespanForCurrJumpActionMs;

        /// <summary>
        /// Used twice: Tick divides elapsed milliseconds by it to get seconds, and it is the
        /// coefficient A in the final-phase speed A·s³, where s is the time left.
        /// </summary>
        private const double m_jumpModeCalculateParam = 1000;

        /// <summary>
        /// 飞船总跳跃时间计算如下
        /// m_timespanFromSpeedIncreaseToMaxForCurrJumping +
        /// m_timespanForKeepingMaxSpeed +
        /// m_timespanFromSpeedMaxToModeChangedSpeed + 
        /// m_timespanFromModeChangedSpeedToZero
        /// </summary>
        private double m_totalTimespanForJump
        {
            get
            {
                // In the short-jump case the last two terms are zero and the mirrored deceleration
                // is not included, so only the long and middle cases read this sum.
                return m_timespanFromSpeedIncreaseToMaxForCurrJumping +
                    m_timespanForKeepingMaxSpeed +
                    m_timespanFromSpeedMaxToModeChangedSpeed +
                    m_timespanFromModeChangedSpeedToZero;
            }
        }

        public SimMovementModuleJumping(SimSpaceObject owner, 
            ISimMovemnetParamProvider paramProvider, 
            ISimMovementModuleEventListener eventListener = null) : 
            base(owner, paramProvider, eventListener)
        { }

        /// <summary>
        /// Captures what a peer needs to replay this jump: the start location and the milliseconds
        /// elapsed as of the last Tick.
        /// </summary>
        public SimMovementModuleJumpingSyncData CollectArroundTargetSyncData()
        {
            return new SimMovementModuleJumpingSyncData()
            {
                m_jumpStartLocation = m_jumpStartShipPos,
                m_jumpTimespan = m_timespanForCurrJumpActionMs,
            };
        }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.Jumping;
        }

        /// <summary>
        /// Accepts the command only when the owner is a SimSpaceShip that is not already jumping;
        /// any other type of owner is rejected.
        /// </summary>
        public override bool CheckMoveCmd(SimSpaceShip.MoveCmd cmd)
        {
            var shipObj = m_owner as SimSpaceShip;
            if (shipObj != null && !shipObj.IsJumping())
            {
                return true;
            }
            return false;
        }

        public override void ResetWithMoveTarget(SimMovementModule preCtxModule, 
            Vector3D vectorParam, 
            uint targetObjId, 
            uint radiusParam, 
            object extraData)
        {
            base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId, radiusParam, extraData);
            m_jumpDestationPos = vectorParam;

            // With sync data, the start point comes from the sender and the start time is moved
            // back by the elapsed milliseconds, so the next Tick computes the same progress the
            // sender has. Without sync data, the jump starts here and now.
            if (extraData != null)
            {
                var jumpSyncData = extraData as SimMovementModuleJumpingSyncData;
                m_jumpStartShipPos = jumpSyncData.m_jumpStartLocation;
                m_jumpStartTime = m_owner.SpaceHelper.GetCurrTickTime() - jumpSyncData.m_jumpTimespan;
            }
            else
            {
                m_jumpStartShipPos = m_owner.Location;
                m_jumpStartTime = m_owner.SpaceHelper.GetCurrTickTime();
            }

            m_jumpAccelerationParam = m_paramProvider.GetJumpAccelerationParam();
            m_jumpMaxSpeed = m_paramProvider.GetJumpMaxSpeed();
            // Speed at which the profile switches to the final cubic phase. With this value, that
            // phase lasts (800000/1000)^(1/3) ≈ 9.28 s and covers about 1.86 million units.
            m_jumpModeChangedSpeed = 800000;
            m_jumpDistance = Vector3D.DistanceEx(m_jumpStartShipPos, m_jumpDestationPos);
            // Acceleration follows v = e^(t/a), starting from speed 1. Its integral up to speed V
            // is a·(V − 1). The next two lines apply the same rule between other pairs of speeds.
            m_jumpDistanceFromZeroIncreaseToMax = m_jumpAccelerationParam * (m_jumpMaxSpeed - 1);
            m_jumpDistanceFromMaxToModeChangedSpeed = m_jumpAccelerationParam * (m_jumpMaxSpeed - m_jumpModeChangedSpeed);
            m_jumpDistanceFromZeroToModeChangedSpeed = m_jumpAccelerationParam * (m_jumpModeChangedSpeed - 1);
            // Distance of the final phase. Integrating 1000·s³ over its duration (c/1000)^(1/3)
            // gives c^(4/3) / (4·1000^(1/3)), where c is the switch speed.
            m_jumpDistanceFromModeChangedSpeedToZero = Math.Pow(m_jumpModeChangedSpeed, 4 / 3.0) / (4 * Math.Pow(m_jumpModeCalculateParam, 1 / 3.0));


            // Long jump: the distance is enough for full acceleration, deceleration to the switch
            // speed and the final phase, and the rest is flown at maximum speed. Example with a =
            // 10 and V = 2,000,000: the three distances add up to about 33.86 million, so a 100
            // million jump cruises about 66.14 million. That takes 33.07 s, after 10·ln V ≈ 145.1
            // s of acceleration.
            if (m_jumpDistance >= m_jumpDistanceFromZeroIncreaseToMax +
                m_jumpDistanceFromMaxToModeChangedSpeed +
                m_jumpDistanceFromModeChangedSpeedToZero)
            {
                // 可以达到最大速度
                m_timespanFromSpeedIncreaseToMaxForCurrJumping = m_jumpAccelerationParam * Math.Log(m_jumpMaxSpeed);
                m_jumpDistanceFromZeroToMaxForCurrJumping = m_jumpDistanceFromZeroIncreaseToMax;
                // Time for the speed to fall from V to the switch speed along e^(−t/a); in the
                // example above, 10·ln 2.5 ≈ 9.16 s.
                m_timespanFromSpeedMaxToModeChangedSpeed = m_jumpAccelerationParam * Math.Log(m_jumpMaxSpeed / m_jumpModeChangedSpeed);
                m_timespanFromModeChangedSpeedToZero = Math.Pow(m_jumpModeChangedSpeed / m_jumpModeCalculateParam, 1 / 3.0);

                m_maxSpeedForCurrJumping = m_jumpMaxSpeed;
                m_jumpDistanceFromMaxToModeChangedSpeedCurrJumping = m_jumpDistanceFromMaxToModeChangedSpeed;
                // The distance left over after the three variable-speed phases is the cruise
                // segment, flown at a constant V.
                m_jumpDistanceForKeepingMaxSpeed = m_jumpDistance -
                    (m_jumpDistanceFromZeroIncreaseToMax +
                    m_jumpDistanceFromMaxToModeChangedSpeed +
                    m_jumpDistanceFromModeChangedSpeedToZero);

                m_timespanForKeepingMaxSpeed = m_jumpDistanceForKeepingMaxSpeed / m_jumpMaxSpeed;
            }
            else if (m_jumpDistance < m_jumpDistanceFromZeroToModeChangedSpeed + m_jumpDistanceFromModeChangedSpeedToZero)
            {
                // Short jump: too short to reach the switch speed and still brake, so the ship
                // accelerates over half the distance and mirrors that back down. The peak speed
                // solves a·(v − 1) = D/2. With a = 10 and D = 1,000,000 the peak is 50,001,
                // reached after 10·ln 50001 ≈ 108.2 s, and the jump ends at twice that time.
                m_timespanFromSpeedIncreaseToMaxForCurrJumping = m_jumpAccelerationParam * Math.Log(m_jumpDistance / (2 * m_jumpAccelerationParam) + 1);
                m_jumpDistanceFromZeroToMaxForCurrJumping = m_jumpDistance / 2;
                m_timespanForKeepingMaxSpeed = 0;
                m_jumpDistanceForKeepingMaxSpeed = 0;
                m_timespanFromSpeedMaxToModeChangedSpeed = 0;
                m_timespanFromModeChangedSpeedToZero = 0;
                // With this field cleared, the long-jump test in CalcJumpingKinematicParams stays
                // false for this distance only while the maximum speed is above the switch speed.
                m_jumpDistanceFromMaxToModeChangedSpeed = 0;
                m_maxSpeedForCurrJumping = m_jumpDistance / (2 * m_jumpAccelerationParam) + 1;
            }
            else
            {
                //进入不了最大速度，但能达到m_jumpModeChangedSpeed
                m_maxSpeedForCurrJumping = (m_jumpDistance - m_jumpDistanceFromModeChangedSpeedToZero) /
                    (2 * m_jumpAccelerationParam) +
                    (m_jumpModeChangedSpeed + 1) / 2;
                // Middle case. The peak v solves a·(v − 1) + a·(v − c) + Dz = D, which gives the
                // expression above. There is no cruise segment, and the times and distances below
                // reuse the long-jump formulas with v in place of V.
                m_timespanFromSpeedIncreaseToMaxForCurrJumping = m_jumpAccelerationParam * Math.Log(m_maxSpeedForCurrJumping);
                m_jumpDistanceFromZeroToMaxForCurrJumping = m_jumpAccelerationParam * (m_maxSpeedForCurrJumping - 1);
                m_timespanFromSpeedMaxToModeChangedSpeed = m_jumpAccelerationParam * Math.Log(m_maxSpeedForCurrJumping / m_jumpModeChangedSpeed);
                m_timespanFromModeChangedSpeedToZero = Math.Pow(m_jumpModeChangedSpeed / m_jumpModeCalculateParam, 1 / 3.0);
                m_jumpDistanceFromMaxToModeChangedSpeedCurrJumping = m_jumpAccelerationParam * (m_maxSpeedForCurrJumping - m_jumpModeChangedSpeed);

                m_timespanForKeepingMaxSpeed = 0;
                m_jumpDistanceForKeepingMaxSpeed = 0;
            }

            // Sets the speed to zero while keeping the current direction; Tick then sets the real
            // velocity from the profile.
            SetVelocity(m_velocity, 0);
        }

        public override void Tick(uint deltaMillisecond)
        {
            // Progress is measured from absolute tick time minus the start, not from
            // deltaMillisecond, so each tick evaluates the closed-form profile directly. Dividing
            // by 1000 then gives seconds.
            m_timespanForCurrJumpActionMs = m_owner.SpaceHelper.GetCurrTickTime() - m_jumpStartTime;
            double currDistance, speed;
            bool jumpFinished;
            CalcJumpingKinematicParams(m_timespanForCurrJumpActionMs / m_jumpModeCalculateParam,
                out currDistance,
                out speed,
                out jumpFinished);

            // The direction is recomputed from the two fixed endpoints each tick, so the owner is
            // placed on the start-to-destination line wherever it was before.
            var dirVecNormalized = Vector3D.Normalize(m_jumpDestationPos - m_jumpStartShipPos);
            SetVelocity(dirVecNormalized, speed);
            m_owner.SetLocation(m_jumpStartShipPos + dirVecNormalized * currDistance);
            // Fires true when speed rises to or past m_notifySpeed from below, and false when it
            // falls to or below it from above. If a tick lands exactly on the threshold, the event
            // fires on arrival, and the next move away from the threshold fires nothing.
            if (m_lastTickSpeed < m_notifySpeed && speed >= m_notifySpeed)
            {
                FireMovementCrossNotifySpeedEvent(true);
            }
            else if (m_lastTickSpeed > m_notifySpeed && speed <= m_notifySpeed)
            {
                FireMovementCrossNotifySpeedEvent(false);
            }
            m_lastTickSpeed = speed;
            // On completion the owner has already been placed at the full jump distance, which is
            // the destination.
            if (jumpFinished)
            {
                FireMovementCompleteEvent();
            }
        }

        /// <summary>
        /// 根据跳跃已经经过的时间计算跳跃相关的物理参数
        /// </summary>
        protected void CalcJumpingKinematicParams(
            double jumpTimespan,
            out double currDistance,        // 当前跳跃走的总路程
            out double speed,               // 当前跳跃的瞬时速度
            out bool jumpFinished
            )
        {
            if (jumpTimespan <= 0)
            {
                currDistance = 0;
                speed = 0;
            }
            // Same three-way distance test as ResetWithMoveTarget; every phase time read below was
            // set there.
            if (m_jumpDistance >= m_jumpDistanceFromZeroIncreaseToMax +
                m_jumpDistanceFromMaxToModeChangedSpeed +
                m_jumpDistanceFromModeChangedSpeedToZero)
            {

                // Phase boundaries are cumulative times: acceleration, then cruise, then
                // deceleration to the switch speed, then the final cubic phase.
                if (jumpTimespan < m_timespanFromSpeedIncreaseToMaxForCurrJumping)
                {
                    //速度按照 v = e^t/t 变化的加速段
                    speed = Math.Pow(Math.E, jumpTimespan / m_jumpAccelerationParam);
                    currDistance = m_jumpAccelerationParam * (speed - 1);
                    jumpFinished = false;
                }
                else if (jumpTimespan <= m_timespanFromSpeedIncreaseToMaxForCurrJumping +
                    m_timespanForKeepingMaxSpeed)
                {
                    speed = m_jumpMaxSpeed;
                    // Cruise distance adds V times the time elapsed since acceleration ended.
                    currDistance = m_jumpDistanceFromZeroIncreaseToMax +
                        m_jumpMaxSpeed * (jumpTimespan - m_timespanFromSpeedIncreaseToMaxForCurrJumping);
                    jumpFinished = false;
                }
                else if (jumpTimespan <= m_timespanFromSpeedIncreaseToMaxForCurrJumping +
                    m_timespanForKeepingMaxSpeed +
                    m_timespanFromSpeedMaxToModeChangedSpeed)
                {
                    //速度按照 v = e^(-t)/t 变化的减速段
                    speed = Math.Pow(Math.E, (m_timespanFromSpeedIncreaseToMaxForCurrJumping -
                        (jumpTimespan - m_timespanForKeepingMaxSpeed - m_timespanFromSpeedIncreaseToMaxForCurrJumping)) / m_jumpAccelerationParam);
                    // Speed here mirrors the acceleration curve, so the distance covered since
                    // cruise ended is a·(peak − speed).
                    currDistance = m_jumpDistanceFromZeroToMaxForCurrJumping +
                        m_jumpDistanceForKeepingMaxSpeed + 
                        m_jumpAccelerationParam * (m_maxSpeedForCurrJumping - speed);
                    jumpFinished = false;
                }
                else if (jumpTimespan <= m_timespanFromSpeedIncreaseToMaxForCurrJumping +
                    m_timespanForKeepingMaxSpeed +
                    m_timespanFromSpeedMaxToModeChangedSpeed +
                    m_timespanFromModeChangedSpeedToZero)
                {
                    // s = total time − elapsed counts down to zero, so the speed falls from the
                    // switch speed to 0 as A·s³, with A = 1000.
                    speed = m_jumpModeCalculateParam * Math.Pow((m_totalTimespanForJump - jumpTimespan), 3);
                    // 250 is A/4, from integrating A·s³. The distance still to go is therefore
                    // 250·s⁴, and it reaches zero, putting the owner at m_jumpDistance, exactly at
                    // the total time.
                    currDistance = m_jumpDistance -
                        250 * Math.Pow(m_totalTimespanForJump - jumpTimespan, 4);
                    jumpFinished = false;
                }
                else
                {
                    // 跳跃结束, 正常结束跳跃
                    speed = 0;
                    // Any call after the total time lands here and reports the full distance, zero
                    // speed and completion.
                    currDistance = m_jumpDistance;
                    jumpFinished = true;
                }
            }
            else if (m_jumpDistance < m_jumpDistanceFromZeroToModeChangedSpeed +
                m_jumpDistanceFromModeChangedSpeedToZero)
            {

                // The short jump has two phases that meet at the peak, at time T1.
                if (jumpTimespan < m_timespanFromSpeedIncreaseToMaxForCurrJumping)
                {
                    //速度按照 v = e^t/t 变化的加速段
                    speed = Math.Pow(Math.E, jumpTimespan / m_jumpAccelerationParam);
                    currDistance = m_jumpAccelerationParam * (speed - 1);
                    jumpFinished = false;
                }
                else if (jumpTimespan < 2 * m_timespanFromSpeedIncreaseToMaxForCurrJumping)
                {
                    //速度按照 v = e^(2t0-t)/t 变化的减速段
                    speed = Math.Pow(Math.E, (2 * m_timespanFromSpeedIncreaseToMaxForCurrJumping - jumpTimespan) / m_jumpAccelerationParam);
                    // Mirror of the acceleration about T1: speed is e^((2T1 − t)/a) and the
                    // distance left is a·(speed − 1), so the owner reaches D at 2T1 with speed 1.
                    currDistance = m_jumpDistance - m_jumpAccelerationParam * (speed - 1);
                    jumpFinished = false;
                }
                else
                {
                    // 跳跃结束, 正常结束跳跃
                    speed = 0;
                    currDistance = m_jumpDistance;
                    jumpFinished = true;
                }
            }
            else        // 加速度特殊情况：加减速无匀速段, 且达不到设定最大速度
            {
                if (jumpTimespan < m_timespanFromSpeedIncreaseToMaxForCurrJumping)
                {
                    //速度按照 v = e^t/t 变化的加速段
                    speed = Math.Pow(Math.E, jumpTimespan / m_jumpAccelerationParam);
                    currDistance = m_jumpAccelerationParam * (speed - 1);
                    jumpFinished = false;
                }
                else if (jumpTimespan <= m_timespanFromSpeedIncreaseToMaxForCurrJumping + m_timespanFromSpeedMaxToModeChangedSpeed)
                {
                    //速度按照 v = e^(-t)/t 变化的减速段 前一段减速
                    speed = Math.Pow(Math.E, (m_timespanFromSpeedIncreaseToMaxForCurrJumping -
                        (jumpTimespan - m_timespanFromSpeedIncreaseToMaxForCurrJumping)) / m_jumpAccelerationParam);
                    // The cruise distance is zero in this case, so this is the distance to the
                    // peak plus a·(peak − speed).
                    currDistance = m_jumpDistanceFromZeroToMaxForCurrJumping +
                        m_jumpDistanceForKeepingMaxSpeed +
                        m_jumpAccelerationParam * (m_maxSpeedForCurrJumping - speed);
                    jumpFinished = false;
                }
                else if (jumpTimespan <= m_timespanFromSpeedIncreaseToMaxForCurrJumping +
                    m_timespanFromSpeedMaxToModeChangedSpeed +
                    m_timespanFromModeChangedSpeedToZero)
                {
                    // 后一段 速度按照 v= A(T-t)^3 变化的减速段
                    speed = m_jumpModeCalculateParam * Math.Pow((m_totalTimespanForJump - jumpTimespan), 3);
                    // By the peak-speed equation, the first two terms plus Dz equal D, so this
                    // matches the long-jump formula D − 250·s⁴.
                    currDistance = m_jumpDistanceFromZeroToMaxForCurrJumping +
                        m_jumpDistanceFromMaxToModeChangedSpeedCurrJumping +
                        (m_jumpDistanceFromModeChangedSpeedToZero - 250 * Math.Pow(m_totalTimespanForJump - jumpTimespan, 4));
                    jumpFinished = false;
                }
                else
                {
                    // 跳跃结束, 正常结束跳跃
                    speed = 0;
                    currDistance = m_jumpDistance;
                    jumpFinished = true;
                }
            }
        }
    }

    #region Jumping Data

    /// <summary>
    /// Passed as extraData to ResetWithMoveTarget. The start location and the milliseconds already
    /// flown let the receiver rebuild m_jumpStartTime.
    /// </summary>
    public class SimMovementModuleJumpingSyncData
    {
        public Vector3D m_jumpStartLocation;
        public uint m_jumpTimespan;
        public bool m_isEnterView;
    }
    #endregion
}
