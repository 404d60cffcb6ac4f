/*
 * Moves a Unity object each frame in one of three modes: straight along its forward axis, steering
 * toward a target until it reaches it, or sitting on a target's pose. A caller picks the mode with
 * SetMoveForward, SetTraceTarget or SetFollowTarget. Each one stores the target and speeds and
 * then calls SetState to reset that mode's timer. Update then hands every frame to the matching
 * step method. Speed and turn rate ramp from their current values toward set values at per-second
 * rates worked out by SetVeloctiy and SetAlign, and events are raised when a timed mode runs out
 * or the traced target is reached.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace EllaLio.ProjectX.Runtime.SolarSystem       //行星
{
    public class SpaceObjectMoveController : PrefabControllerBase
    {
        public enum MoveState
        {
            Foward, //直行
            TraceTarget,//追踪目标
            FollowTarget,//跟随目标
        }
        protected Transform m_target;
        protected MoveState m_moveState;
        protected float m_velocity;//最大速度
        public float m_realVelocity; //实际速度
        protected float m_velocityChangeRate;
        protected float m_alignSpeed;
        public float m_realAlignSpeed;
        protected float m_alignChangeRate;
        protected float m_moveForwardTime;
        protected float m_moveForwardLeftTime;
        protected float m_followTargetTime;
        protected float m_followTargetLeftTime;
        protected Vector3 m_lastPosition;

        /// <summary>
        /// Beyond this distance, tracing turns at a rate scaled by frame time. Closer in, it uses
        /// the fixed blend factors computed from distance.
        /// </summary>
        protected const float m_longDistanceToTarget = 10;
        protected const float m_nearDistanceToTarget = 1f;

        /// <summary>
        /// Foward restarts its countdown. FollowTarget restarts its countdown and records the
        /// current position, so the first speed sample measures motion from here. TraceTarget keeps
        /// no timer.
        /// </summary>
        protected void SetState(MoveState moveState)
        {
            m_moveState = moveState;
            switch (m_moveState)
            {
                case MoveState.Foward:
                    m_moveForwardLeftTime = m_moveForwardTime;
                    break;
                case MoveState.TraceTarget:
                    break;
                case MoveState.FollowTarget:
                    m_followTargetLeftTime = m_followTargetTime;
                    m_lastPosition = transform.position;
                    break;
            }
        }

        /// <summary>
        /// Only the mode set last is stepped, and the frame's delta time is passed on as the step
        /// length.
        /// </summary>
        void Update()
        {
            switch (m_moveState)
            {
                case MoveState.Foward:
                    UpdateMoveFoward(Time.deltaTime);
                    break;
                case MoveState.TraceTarget:
                    UpdateTarceTarget(Time.deltaTime);
                    break;
                case MoveState.FollowTarget:
                    UpdateFollowTarget(Time.deltaTime);
                    break;
            }
        }

        public event Action<SpaceObjectMoveController> EventOnEndMoveFoward;
        protected void UpdateMoveFoward(float delayTime)
        {
            UpdateVolecity(delayTime);
            MoveForward();
            // A forward time of zero means moving with no end. Once the countdown reaches zero it
            // stays clamped at zero, so the end event is raised again on every later frame until
            // the state changes.
            if (m_moveForwardTime != 0)
            {
                m_moveForwardLeftTime -= delayTime;
                if (m_moveForwardLeftTime <= 0)
                {
                    m_moveForwardLeftTime = 0f;
                    if (EventOnEndMoveFoward != null)
                    {
                        EventOnEndMoveFoward(this);
                    }
                }
            }
        }

        public event Action<SpaceObjectMoveController> EventOnEndTraceTarget;
        protected void UpdateTarceTarget(float delayTime)
        {
            if (m_target == null)
            {
                return;
            }
            UpdateVolecity(delayTime);
            UpdateAlignSpeed(delayTime);


            //如果自身速度低于目标了，将自身速度直接设置为高于目标的速度
            SpaceObjectVelocityController velocityController = m_target.GetComponent<SpaceObjectVelocityController>();
            if (velocityController != null)
            {
                // The tracer needs 1.2 times the target's speed. For example, a target at 5 gives
                // 6. UpdateVolecity has just reset the speed to m_velocity, so this lift is
                // applied again each frame while no ramp is running.
                float targetVelocity = velocityController.GetVeloctiy() * 1.2f;
                if (m_velocityChangeRate == 0 && m_realVelocity < targetVelocity)
                {
                    m_realVelocity = targetVelocity;
                }
            }

            //往目标移动

            float distance = Vector3.Distance(transform.position, m_target.transform.position);
            // While no speed ramp is running, how hard the object turns depends on its distance to
            // the target.
            if (m_velocityChangeRate == 0)
            {
                if (distance > m_longDistanceToTarget)
                {
                    this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(m_target.position - this.transform.position), Time.deltaTime * m_realAlignSpeed);
                }
                else if (distance > m_nearDistanceToTarget && distance < m_longDistanceToTarget)
                {
                    //当distance=1时的比值是0.6，这样可以让物体逐渐贴合目标的最后位置
                    float t = -0.055f * distance + 0.655f;
                    // The blend grows as the target gets closer. It is about 0.11 at distance 9.9,
                    // 0.38 at 5 and 0.6 at 1. The turn is a fixed fraction per frame, not scaled
                    // by time.
                    this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(m_target.position - this.transform.position), t);
                }
                else
                {
                    //第一次当distance=1时的比值是0.63，可以使得偏移角度很小
                    //当distance=0.3时的比值是1，这样可以让物体逐渐贴合目标的最后位置
                    float t = -0.57f * distance + 1.2f;
                    // For example, distance 0.5 gives 0.915. Near zero the factor passes 1, and
                    // Quaternion.Lerp clamps it, so the object faces the target fully.
                    this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(m_target.position - this.transform.position), t);
                }
            }
            else
            {
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(m_target.position - this.transform.position), Time.deltaTime * m_realAlignSpeed);
            }


            // If this frame's step is longer than the remaining distance, the object lands exactly
            // on the target's pose. The state is not changed here, so the end event is raised on
            // each frame that still finds the object within one step.
            var targetMoveVector = transform.forward * Time.deltaTime * m_realVelocity;
            if (targetMoveVector.magnitude > distance)
            {
                transform.position = m_target.position;
                transform.rotation = m_target.rotation;
                //到达终点的回调
                if (EventOnEndTraceTarget != null)
                {
                    EventOnEndTraceTarget(this);
                }
            }
            else
            {
                transform.position = transform.position + targetMoveVector;
            }
        }

        public event Action<SpaceObjectMoveController> EventOnEndFollowTarget;
        protected void UpdateFollowTarget(float delayTime)
        {
            if (m_target == null)
            {
                return;
            }
            // The pose is copied from the target each frame, so this mode never lags behind it.
            transform.position = m_target.transform.position;
            transform.rotation = m_target.transform.rotation;
            // The reported speed is the average of the previous value and the distance covered
            // this frame divided by the frame time. A frame with no time, as when paused, keeps it.
            if (delayTime > 0f)
            {
                m_realVelocity = ((m_realVelocity + Vector3.Distance(transform.position, m_lastPosition) / delayTime) * 0.5f);
            }
            // The position is kept for the next frame's speed sample.
            m_lastPosition = transform.position;

            // A follow time of zero means following with no end. A positive time counts down, and
            // the end event is raised on every frame after it expires.
            if (m_followTargetTime != 0f)
            {
                m_followTargetLeftTime -= delayTime;
                if (m_followTargetLeftTime <= 0)
                {
                    m_followTargetLeftTime = 0f;
                    if (EventOnEndFollowTarget != null)
                    {
                        EventOnEndFollowTarget(this);
                    }
                }
            }
        }


        #region move方法
        protected void MoveForward()
        {
            transform.position = transform.position + transform.forward * Time.deltaTime * m_realVelocity;
        }

        /// <summary>
        /// Turns part of the way toward the target, scaled by frame time and turn rate, then steps
        /// along the new forward axis. It needs m_target to be set.
        /// </summary>
        protected void RotateToFaceTarget()
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(m_target.position - transform.position), Time.deltaTime * m_realAlignSpeed);
            var targetMoveVector = transform.forward * Time.deltaTime * m_realVelocity;
            transform.position = transform.position + targetMoveVector;

        }

        /// <summary>
        /// Adds the rate times the frame time until m_velocity is crossed, then clamps to it and
        /// clears the rate. For example, going from 0 to 10 at rate 5 takes 2 s. With no rate, the
        /// speed jumps straight to m_velocity.
        /// </summary>
        protected void UpdateVolecity(float delayTime)
        {
            if (m_velocityChangeRate > 0)
            {
                m_realVelocity = m_realVelocity + m_velocityChangeRate * delayTime;
                if (m_realVelocity >= m_velocity)
                {
                    m_velocityChangeRate = 0f;
                    m_realVelocity = m_velocity;
                }
            }
            else if (m_velocityChangeRate < 0)
            {
                m_realVelocity = m_realVelocity + m_velocityChangeRate * delayTime;
                if (m_realVelocity <= m_velocity)
                {
                    m_velocityChangeRate = 0f;
                    m_realVelocity = m_velocity;
                }
            }
            else
            {
                m_realVelocity = m_velocity;
            }
        }
        /// <summary>
        /// Works like UpdateVolecity, but the rate is kept. Each later frame adds to the value and
        /// clamps it back, so it holds at m_alignSpeed.
        /// </summary>
        protected void UpdateAlignSpeed(float delayTime)
        {
            if (m_alignChangeRate > 0)
            {
                m_realAlignSpeed = m_realAlignSpeed + m_alignChangeRate * delayTime;
                if (m_realAlignSpeed >= m_alignSpeed)
                {
                    m_realAlignSpeed = m_alignSpeed;
                }
            }
            else if (m_alignChangeRate < 0)
            {
                m_realAlignSpeed = m_realAlignSpeed + m_alignChangeRate * delayTime;
                if (m_realAlignSpeed <= m_alignSpeed)
                {
                    m_realAlignSpeed = m_alignSpeed;
                }
            }
            else
            {
                m_realAlignSpeed = m_alignSpeed;
            }
        }

        /// <summary>
        /// The rate is the gap divided by the time. For example, going from 4 to 10 over 3 s gives
        /// 2 per second. A time of zero sets the speed at once.
        /// </summary>
        protected void SetVeloctiy(float velocity, float time = 0f)
        {
            m_velocity = velocity;
            if (time != 0f)
            {
                m_velocityChangeRate = (m_velocity - m_realVelocity) / time;
            }
            else
            {
                m_realVelocity = m_velocity;
            }
        }

        /// <summary>
        /// SetTraceTarget passes the same time here as for speed, so both ramps end together.
        /// </summary>
        protected void SetAlign(float align, float time = 0f)
        {
            m_alignSpeed = align;
            if (time != 0f)
            {
                m_alignChangeRate = (m_alignSpeed - m_realAlignSpeed) / time;
            }
            else
            {
                m_realAlignSpeed = m_alignSpeed;
            }
        }

        #endregion

        public void SetMoveForward(Vector3 dir, float velocity, float time, float velocityChangeTime = 0f)
        {
            // The facing is set before the speed, because MoveForward steps along
            // transform.forward.
            this.transform.forward = dir;
            m_moveForwardTime = time;
            SetVeloctiy(velocity, velocityChangeTime);
            SetState(MoveState.Foward);
        }

        public void SetTraceTarget(Transform target, float velocity, float alignSpeed, float velocityChangeTime = 0f)
        {
            m_target = target;
            SetVeloctiy(velocity, velocityChangeTime);
            SetAlign(alignSpeed, velocityChangeTime);
            SetState(MoveState.TraceTarget);
        }

        /// <summary>
        /// The speed is left as it is. UpdateFollowTarget estimates it again from the distance
        /// moved each frame.
        /// </summary>
        public void SetFollowTarget(Transform target, float time = 0f)
        {
            m_target = target;
            m_followTargetTime = time;
            SetState(MoveState.FollowTarget);
        }
    }
}
