using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A looping effect on a ship that plays until it is stopped.
    /// </summary>
    public class SpaceShipCommonLoopEffect : SpaceShipEffectBase
    {
        public SpaceShipCommonLoopEffect(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        public void StartEffect(Dictionary<string, GameObject> effectAssets, ISpaceTargetProvider target)
        {
            if (m_isPlaying)
            {
                StopEffect();
            }
            m_target = target;
            m_playTime = 0;
            CreateEffectObjects(effectAssets);
            m_isPlaying = true;
            OnEffectStarted();
        }

        /// <summary>
        /// Runs once the effect's objects are on the ship.
        /// </summary>
        protected virtual void OnEffectStarted()
        {
            UpdateEffect(0);
        }
    }
}
