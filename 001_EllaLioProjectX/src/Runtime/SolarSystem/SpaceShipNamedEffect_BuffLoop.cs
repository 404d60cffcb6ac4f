using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The looping art of one kind of buff (attack up, speed down, jump disturber ...) on a ship,
    /// shown while the buff lasts.
    /// </summary>
    public class SpaceShipNamedEffect_BuffLoop : SpaceShipNamedEffect
    {
        protected ShipNamedEffectType m_buffEffectType;

        public SpaceShipNamedEffect_BuffLoop(SpaceShipController ownerShip, ShipNamedEffectType buffEffectType) : base(ownerShip)
        {
            m_buffEffectType = buffEffectType;
        }

        public override bool IsNeedEffectAsset(ShipNamedEffectType effectType)
        {
            return effectType == m_buffEffectType;
        }
    }
}
