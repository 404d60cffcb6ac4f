using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// An effect played once on a ship. Nothing ticks or stops it: each object removes itself when
    /// its longest particle system has finished, and the assets are given back at once, since the
    /// instances no longer need them.
    /// </summary>
    public class SpaceShipCommonOnceEffect : SpaceShipEffectBase
    {
        /// <summary>
        /// Lifetime of an object without particle systems, in seconds.
        /// </summary>
        public const float DefaultOnceEffectLifeTime = 2f;

        public SpaceShipCommonOnceEffect(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        public void StartEffect(Dictionary<string, GameObject> effectAssets, ISpaceTargetProvider target)
        {
            m_target = target;
            CreateEffectObjects(effectAssets);
            foreach (GameObject effectObject in m_effectObjects)
            {
                Object.Destroy(effectObject, CalcEffectLifeTime(effectObject));
            }
            m_effectObjects.Clear();
            ReleaseEffectAssets();
        }

        /// <summary>
        /// Start delay plus duration of the longest particle system, 10% more; the default when
        /// there is none.
        /// </summary>
        protected static float CalcEffectLifeTime(GameObject effectObject)
        {
            float lifeTime = 0;
            foreach (ParticleSystem ps in effectObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                lifeTime = Mathf.Max(lifeTime, ps.main.startDelayMultiplier + ps.main.duration);
            }
            return lifeTime > 0 ? lifeTime * 1.1f : DefaultOnceEffectLifeTime;
        }
    }
}
