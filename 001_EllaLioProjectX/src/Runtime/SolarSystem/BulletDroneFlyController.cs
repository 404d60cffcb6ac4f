/*
 * Moves one drone bullet in two phases on top of the trace-move base class. StartLaunch turns the
 * drone by a random offset and starts a countdown that Tick runs down to raise EventOnLaunchEnd.
 * StartTraceTarget starts a two-second speed ramp toward the base velocity. UpdateVelocity
 * combines that ramp with an optional distance curve to produce m_currVelocity, and SetActive
 * shows or hides the trail renderer found in Start.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class BulletDroneFlyController : SpaceObjectTraceMoveController
    {
        public event System.Action EventOnLaunchEnd;

        /// <summary>
        /// Unity Start
        /// </summary>
        private void Start()
        {
            // Passing true also finds a trail on an inactive child. If SetActive runs before
            // Start, m_trailRender is still null and only the flag changes.
            this.m_trailRender = base.GetComponentInChildren<TrailRenderer>(true);
        }

        #region public interface

        public bool IsActive
        {
            get
            {
                return this.m_isAcitve;
            }
        }

        public override void Tick()
        {
            base.Tick();

            // The launch countdown runs only while launching, so EventOnLaunchEnd fires once per
            // StartLaunch and never again until the countdown is set again.
            if (this.m_isLaunching)
            {
                this.m_launchLeftTime -= Time.deltaTime;
                if (this.m_launchLeftTime <= 0f)
                {
                    this.m_launchLeftTime = 0f;
                    this.m_isLaunching = false;
                    if (this.EventOnLaunchEnd != null)
                        this.EventOnLaunchEnd();
                }
            }
        }

        protected override void UpdateVelocity(float distance)
        {
            // The ramp runs only while time is left. The clamps below end it early once the
            // predicted speed passes m_baseVelocity in the ramp's direction, so it does not
            // overshoot. Example: predicted 20, base 50 and a rate of 15 per second reach 50 after
            // two seconds.
            if (this.m_velocityChangeLeftTime > 0f)
            {
                this.m_velocityChangeLeftTime -= Time.deltaTime;
                if (this.m_velocityChangeLeftTime < 0f)
                    this.m_velocityChangeLeftTime = 0f;

                this.m_predictVelocity += this.m_velocityChangeRate * Time.deltaTime;
                if (this.m_velocityChangeRate > 0f && this.m_predictVelocity > this.m_baseVelocity)
                {
                    this.m_predictVelocity = this.m_baseVelocity;
                    this.m_velocityChangeLeftTime = 0f;
                }
                else if (this.m_velocityChangeRate < 0f && this.m_predictVelocity < this.m_baseVelocity)
                {
                    this.m_predictVelocity = this.m_baseVelocity;
                    this.m_velocityChangeLeftTime = 0f;
                }
            }

            // With a curve and a nonzero radius, the curve input is 1 - 0.5 * distance / radius.
            // With radius 5, distance 2 gives 0.8 and distance 10 gives 0. StartTraceTarget sets
            // the radius to 0, which skips the curve and keeps the coefficient at 1.
            float coefficient = 1f;
            if (this.m_velocityMulitClip != null && this.m_reduceSpeedRadius != 0f)
            {
                float angle = 1f - 0.5f * distance / this.m_reduceSpeedRadius;
                coefficient = this.m_velocityMulitClip.Evaluate(angle);
            }

            this.m_currVelocity = this.m_predictVelocity * coefficient;
        }

        public void SetActive(bool isActive)
        {
            this.m_isAcitve = isActive;
            if (this.m_trailRender != null)
            {
                if (isActive)
                    this.m_trailRender.gameObject.SetActive(true);
                else
                    this.m_trailRender.gameObject.SetActive(false);
            }

        }

        public void StartLaunch(float launchTime, float velocity, AnimationCurve curve, Transform target)
        {
            // Each launch turns the drone up to 70 degrees on X and Y relative to its current
            // local rotation, so drones launched together spread apart.
            float randomAngleX = Random.Range(-70f, 70f);
            float randomAngleY = Random.Range(-70f, 70f);
            base.transform.localRotation = base.transform.localRotation * Quaternion.Euler(randomAngleX, randomAngleY, 0f);

            this.m_currVelocity = velocity;
            this.m_predictVelocity = this.m_currVelocity;
            this.SetVeloctiy(velocity, curve);
            this.SetAlignSpeed(0f, 30f, 2.0f);
            this.SetReduceSpeedRadius(5f);
            this.SetTarget(target);
            this.Init(false);
            this.m_launchLeftTime = launchTime;
            this.m_isLaunching = true;
        }

        public void StartTraceTarget(Transform target, float velocity, float maxAlignSpeed)
        {
            this.SetVeloctiy(velocity, null);
            // The ramp starts from the speed the drone already has, not from the new velocity. The
            // rate closes the gap to m_baseVelocity in two seconds and is negative when the drone
            // must slow down.
            this.m_predictVelocity = this.m_currVelocity;
            this.m_velocityChangeLeftTime = 2f;
            this.m_velocityChangeRate = (this.m_baseVelocity - this.m_predictVelocity) / this.m_velocityChangeLeftTime;
            this.SetAlignSpeed(0, maxAlignSpeed, 2.0f);
            this.SetReduceSpeedRadius(0f);
            this.SetTarget(target);
            this.Init(false);
        }

        public int DroneIndex { get; set; }

        #endregion
        protected bool m_isAcitve = false;
        protected TrailRenderer m_trailRender = null;

        protected float m_launchLeftTime = 0;
        private bool m_isLaunching = false;
        protected float m_velocityChangeRate = 0;
        protected float m_predictVelocity = 0;
        protected float m_velocityChangeLeftTime = 0;
    }
}
