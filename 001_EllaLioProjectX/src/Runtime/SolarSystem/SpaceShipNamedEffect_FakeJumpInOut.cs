using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A ship seeming to jump in or out (in cutscenes and arrivals): the model plays its fake
    /// jump animation; the keys need no art of their own.
    /// </summary>
    public class SpaceShipNamedEffect_FakeJumpInOut : SpaceShipNamedEffect
    {
        public SpaceShipNamedEffect_FakeJumpInOut(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        public override bool IsNeedEffectAsset(ShipNamedEffectType effectType)
        {
            return false;
        }

        protected override void OnEffectStart(ShipNamedEffectType effectType, NamedEffectInstance instance)
        {
            if (m_ownerShip == null)
            {
                return;
            }
            if (effectType == ShipNamedEffectType.ShipNamedEffectType_ShipFakeJumpIn)
            {
                StopEffect(ShipNamedEffectType.ShipNamedEffectType_ShipFakeJumpOut);
                m_ownerShip.StartPlayShipAnimation(SpaceShipController.ShipAnimatorParam_FakeJumpIn, true, true);
            }
            else if (effectType == ShipNamedEffectType.ShipNamedEffectType_ShipFakeJumpOut)
            {
                StopEffect(ShipNamedEffectType.ShipNamedEffectType_ShipFakeJumpIn);
                m_ownerShip.StartPlayShipAnimation(SpaceShipController.ShipAnimatorParam_FakeJumpOut, true, true);
            }
        }
    }
}
