/*
 * Keeps a ship's animator invisible state in step with its invisibility effects. An interrupted
 * charge or the start of invisibility stops the charging effect, but only the start turns the
 * invisible state on. The end effect stops the start effect, and stopping the start effect is the
 * one place that turns the state off.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A ship going invisible: charging (interrupted or not), going invisible (start) and
    /// showing again (end). From start to end the model is in its invisible state.
    /// </summary>
    public class SpaceShipNamedEffect_Invisible : SpaceShipNamedEffect
    {
        public SpaceShipNamedEffect_Invisible(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        protected override void OnEffectStart(ShipNamedEffectType effectType, NamedEffectInstance instance)
        {
            switch (effectType)
            {
                // An interrupt only cancels the charge; the invisible state is never set on this
                // path.
                case ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleCharingInterrupt:
                    StopEffect(ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleCharing);
                    break;
                case ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleStart:
                    StopEffect(ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleCharing);
                    SetInvisibleState(true);
                    break;
                case ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleEnd:
                    // The state is cleared through OnEffectStop of the start effect, not here.
                    StopEffect(ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleStart);
                    break;
            }
        }

        protected override void OnEffectStop(ShipNamedEffectType effectType)
        {
            if (effectType == ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleStart)
            {
                SetInvisibleState(false);
            }
        }

        /// <summary>
        /// Does nothing when there is no owner ship.
        /// </summary>
        protected void SetInvisibleState(bool isInvisible)
        {
            if (m_ownerShip != null)
            {
                m_ownerShip.StartPlayShipAnimation(SpaceShipController.ShipAnimatorParam_InvisibleState, isInvisible);
            }
        }
    }
}
