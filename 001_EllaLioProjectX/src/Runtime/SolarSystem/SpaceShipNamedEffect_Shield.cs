/*
 * Hands shield effects to the shield controller of the ship's current LOD model instead of loading
 * art. Starting recover, resist up or resist down calls the matching start on that controller. Of
 * the three, only recover gets a matching stop call. Each call looks the controller up again, so
 * it follows whichever LOD model is current. With no LOD controller or no shield, the call does
 * nothing.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Shield recover, resist up and resist down: played by the shield of the ship's current
    /// model, so the keys need no art of their own.
    /// </summary>
    public class SpaceShipNamedEffect_Shield : SpaceShipNamedEffect
    {
        public SpaceShipNamedEffect_Shield(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        public override bool IsNeedEffectAsset(ShipNamedEffectType effectType)
        {
            return false;
        }

        protected override void OnEffectStart(ShipNamedEffectType effectType, NamedEffectInstance instance)
        {
            ShipShieldController shieldCtrl = CurrShipLODCtrl != null ? CurrShipLODCtrl.GetShipShieldController() : null;
            if (shieldCtrl == null)
            {
                return;
            }
            // Any other effect type falls through with no call.
            switch (effectType)
            {
                case ShipNamedEffectType.ShipNamedEffectType_ShieldRecover:
                    shieldCtrl.StartShieldRecoverEffect();
                    break;
                case ShipNamedEffectType.ShipNamedEffectType_ShieldResistUp:
                    shieldCtrl.StartShieldResistUpEffect();
                    break;
                case ShipNamedEffectType.ShipNamedEffectType_ShieldResistDown:
                    shieldCtrl.StartShieldResistDownEffect();
                    break;
            }
        }

        protected override void OnEffectStop(ShipNamedEffectType effectType)
        {
            // Resist up and resist down get no stop call from this class.
            if (effectType != ShipNamedEffectType.ShipNamedEffectType_ShieldRecover)
            {
                return;
            }
            // The lookup is repeated rather than cached, because the LOD model may have changed
            // since the start.
            ShipShieldController shieldCtrl = CurrShipLODCtrl != null ? CurrShipLODCtrl.GetShipShieldController() : null;
            if (shieldCtrl != null)
            {
                shieldCtrl.StopShieldRecoverEffect();
            }
        }
    }
}
