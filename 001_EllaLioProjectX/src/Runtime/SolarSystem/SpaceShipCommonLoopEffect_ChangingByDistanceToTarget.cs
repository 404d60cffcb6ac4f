using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A loop effect following the distance from the ship to another ship, which the given
    /// function picks for the ship (e.g. its locked target).
    /// </summary>
    public class SpaceShipCommonLoopEffect_ChangingByDistanceToTarget : SpaceShipCommonLoopEffect_ChangingByLerp01
    {
        protected Func<SpaceShipController, SpaceShipController> m_getTargetShip;

        public SpaceShipCommonLoopEffect_ChangingByDistanceToTarget(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        public void InitEffectChaningData(float minValue, float maxValue, bool isReverse, Func<SpaceShipController, SpaceShipController> getTargetShip)
        {
            InitEffectChangingData(minValue, maxValue, isReverse);
            m_getTargetShip = getTargetShip;
        }

        /// <summary>
        /// The largest distance counts while there is no target.
        /// </summary>
        protected override float GetCurrValue()
        {
            SpaceShipController targetShip = m_getTargetShip != null ? m_getTargetShip(m_ownerShip) : null;
            if (targetShip == null || m_ownerShip == null)
            {
                return m_maxValue;
            }
            return Vector3.Distance(m_ownerShip.transform.position, targetShip.transform.position);
        }
    }
}
