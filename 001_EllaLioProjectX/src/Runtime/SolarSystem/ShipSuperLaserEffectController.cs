/*
 * Owns a ship's active super laser effects. CreateShipSuperLaserEffect builds, initialises and
 * registers each one. Tick advances every effect and removes any that are no longer alive.
 */
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipSuperLaserEffectController : PrefabControllerBase
    {
        protected List<ShipSuperLaserEffect> m_activeEffectList = new List<ShipSuperLaserEffect>();
        protected List<ShipSuperLaserEffect> m_removeEffectList = new List<ShipSuperLaserEffect>();
        protected SpaceShipController m_ownerShip = null;

        public void Init(SpaceShipController ownerShip)
        {
            this.m_ownerShip = ownerShip;
        }

        /// <summary>
        /// Dead effects are collected first and removed in a second pass, because removing items
        /// from a List during foreach throws. The effect stops its own beams in its Tick before it
        /// reports not alive.
        /// </summary>
        public void Tick()
        {
            foreach (ShipSuperLaserEffect superLaserEffect in this.m_activeEffectList)
            {
                superLaserEffect.Tick();
                if (!superLaserEffect.IsLife())
                {
                    this.m_removeEffectList.Add(superLaserEffect);
                }
            }

            foreach (ShipSuperLaserEffect superLaserEffect in this.m_removeEffectList)
            {
                this.m_activeEffectList.Remove(superLaserEffect);
            }

            this.m_removeEffectList.Clear();
        }

        /// <summary>
        /// Returns the effect already registered. It must be fired before this controller's next
        /// Tick, or IsLife is false and the effect is removed at once.
        /// </summary>
        public ShipSuperLaserEffect CreateShipSuperLaserEffect(ShipSuperLaserEffect.BulletCreator bulletCreator)
        {
            ShipSuperLaserEffect superLaserEft = new ShipSuperLaserEffect();
            superLaserEft.Init(m_ownerShip);
            superLaserEft.BulletCreatorFunc = bulletCreator;
            m_activeEffectList.Add(superLaserEft);
            return superLaserEft;
        }
    }
}
