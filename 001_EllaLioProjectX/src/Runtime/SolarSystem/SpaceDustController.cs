/*
 * Drives a particle effect that shows ship speed as streaks. Awake takes the
 * ParticleSystemRenderer and ParticleSystem from the same GameObject and puts the object at a
 * fixed local z offset. Each call to UpdateSpaceDust turns the speeds into an intensity value. It
 * then maps that value linearly onto the renderer's velocityScale and onto the particles' z
 * velocity over lifetime.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceDustController : MonoBehaviour
    {
        public ParticleSystemRenderer m_particleRender;
        public ParticleSystem m_particleSystem;

        /// <summary>
        /// Each Min/Max pair is the output range: intensity 0 gives Min and intensity 1 gives Max,
        /// and a booster can push the result past Max.
        /// </summary>
        public double m_dustSpeedScaleMin;
        public double m_dustSpeedScaleMax = 0.1;
        public double m_dustVelocityMin;
        public double m_dustVelocityMax = 200;

        /// <summary>
        /// While jumping, full jump intensity is reached when currSpeed equals currMaxSpeed times
        /// this factor.
        /// </summary>
        [Header("速度线达到最大强度的速度百分比")]
        [Range(0, 100)]
        public double SpeedRatioForJumpingMaxDustIntensity = 2;

        [Header("跃迁最大速度线强度")]
        [Range(0, 100)]
        public double MaxDustIntensityOnJumping = 100;

        [Range(0, 100)]
        [Header("巡航最大速度线强度")]
        public double MaxDustIntensityOnNormalCruise = 50;

        [Range(0, 100)]
        [Header("推进器额外增加的速度线强度")]
        public double MaxDustIntensityForEquipExtra = 50;

        /// <summary>
        /// Local z position that Awake sets, so the effect sits ahead of the parent.
        /// </summary>
        float INIT_OFFSET_Z = 15f;

        public void Awake()
        {
            // Replaces any references assigned in the inspector with the components found on this
            // GameObject.
            m_particleRender = this.gameObject.GetComponent<ParticleSystemRenderer>();
            m_particleSystem = this.gameObject.GetComponent<ParticleSystem>();
            this.gameObject.transform.localPosition = new UnityEngine.Vector3(0, 0, INIT_OFFSET_Z);
        }

        //currMaxSpeed//当前最大速度
        //currSpeed//当前速度
        //defaultMaxSpeed//初始速度
        public void UpdateSpaceDust(double currSpeed, double currMaxSpeed, double defaultMaxSpeed, double jumpMaxSpeed, bool isJumping, bool isBooster)
        {
            double speedScale = 0, velocity = 0,value=0;
            if (isJumping)
            {
                value = CalcDustEffectParamsOnJumping(currSpeed, currMaxSpeed);

                speedScale = m_dustSpeedScaleMin + (m_dustSpeedScaleMax - m_dustSpeedScaleMin) * value;
                velocity = m_dustVelocityMin + (m_dustVelocityMax - m_dustVelocityMin) * value;
            }
            else
            {
                value = CalcDustEffectParamsOnNormalCruise(currSpeed, currMaxSpeed);

                speedScale = m_dustSpeedScaleMin + (m_dustSpeedScaleMax - m_dustSpeedScaleMin) * value;
                velocity = m_dustVelocityMin + (m_dustVelocityMax - m_dustVelocityMin) * value;
                if (isBooster)
                {
                    // r grows from 0 at defaultMaxSpeed to a cap of 1 at currMaxSpeed; it has no
                    // lower bound, so below defaultMaxSpeed it is negative and lowers both values.
                    double r = Math.Min(1, (currSpeed - defaultMaxSpeed) / (currMaxSpeed - defaultMaxSpeed));
                    speedScale += (m_dustSpeedScaleMax - m_dustSpeedScaleMin) * (MaxDustIntensityForEquipExtra / 100) * r;
                    velocity += (m_dustVelocityMax - m_dustVelocityMin) * (MaxDustIntensityForEquipExtra / 100) * r;
                }
            }

            UpdateParticle((float)speedScale);
            UpdateVelocity((float)velocity);
        }

        private void UpdateParticle(float speedScale)
        {
            if (m_particleRender != null)
            {
                m_particleRender.velocityScale = speedScale;
            }
        }

        private void UpdateVelocity(float value)
        {
            if (m_particleSystem != null)
            {
                // Assigning through the module handle writes the z value straight into the
                // particle system.
                ParticleSystem.VelocityOverLifetimeModule velocityModule = m_particleSystem.velocityOverLifetime;
                velocityModule.z = value;
            }
        }

        protected double CalcDustEffectParamsOnNormalCruise(double currSpeed, double defaultMaxSpeed)
        {
            // Example with the defaults: speed 50 of max 100 gives 0.5 × 0.5 = 0.25, so
            // velocityScale is 0.025 and z velocity is 50.
            return Math.Min(1, currSpeed / defaultMaxSpeed) * (MaxDustIntensityOnNormalCruise/100);
        }

        protected double CalcDustEffectParamsOnJumping(double currSpeed, double defaultMaxSpeed)
        {
            // Example: speed 100, max 100 and ratio 2 give 100 / 200 × 1.0 = 0.5.
            return Math.Min(1, currSpeed / (defaultMaxSpeed * SpeedRatioForJumpingMaxDustIntensity)) * (MaxDustIntensityOnJumping/100);
        }

    }
}
