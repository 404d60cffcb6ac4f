using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A looping ship effect that follows a value of the ship: each frame the value is mapped
    /// onto 0..1 between the given minimum and maximum (reversed on request) and written to the
    /// float parameter "LerpParam01" of the effect's animators.
    /// </summary>
    public abstract class SpaceShipCommonLoopEffect_ChangingByLerp01 : SpaceShipCommonLoopEffect
    {
        public const string LerpParamName = "LerpParam01";

        protected float m_minValue;
        protected float m_maxValue = 1f;
        protected bool m_isReverse;
        protected float m_currLerp01 = -1f;

        protected SpaceShipCommonLoopEffect_ChangingByLerp01(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        public void InitEffectChangingData(float minValue, float maxValue, bool isReverse)
        {
            m_minValue = minValue;
            m_maxValue = maxValue;
            m_isReverse = isReverse;
        }

        /// <summary>
        /// The ship value the effect follows.
        /// </summary>
        protected abstract float GetCurrValue();

        protected override void UpdateEffect(float deltaTime)
        {
            float lerp01 = m_maxValue != m_minValue ? Mathf.Clamp01((GetCurrValue() - m_minValue) / (m_maxValue - m_minValue)) : 0f;
            if (m_isReverse)
            {
                lerp01 = 1f - lerp01;
            }
            if (Mathf.Approximately(lerp01, m_currLerp01))
            {
                return;
            }
            m_currLerp01 = lerp01;
            foreach (GameObject effectObject in m_effectObjects)
            {
                if (effectObject == null)
                {
                    continue;
                }
                foreach (Animator animator in effectObject.GetComponentsInChildren<Animator>(true))
                {
                    animator.SetFloat(LerpParamName, lerp01);
                }
            }
        }

        protected ClientSolarSystemNs.ClientSpaceShip OwnerClientShip
        {
            get { return m_ownerShip != null ? m_ownerShip.ClientSpaceObject : null; }
        }

        /// <summary>
        /// The ship's current speed in the simulation; 0 without one.
        /// </summary>
        protected float GetOwnerSpeed()
        {
            var clientShip = OwnerClientShip;
            if (clientShip == null || clientShip.SimObject == null)
            {
                return 0f;
            }
            return (float)clientShip.SimObject.GetVelocity().w;
        }

        protected float GetOwnerMaxCruiseSpeed()
        {
            var clientShip = OwnerClientShip;
            if (clientShip == null || clientShip.SimObject == null)
            {
                return 0f;
            }
            return (float)clientShip.SimObject.GetCurrMaxCruiseSpeed();
        }
    }
}
