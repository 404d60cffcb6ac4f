/*
 * Keeps a flagship's animator blink state in step with its blink effects. Starting the blink stops
 * the charge and turns the state on. Starting the end stops the start effect. Stopping the start
 * effect, by whatever path, turns the state off again.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A flagship's blink: charging, jump out (start) and arrival (end). From start to end the
    /// ship's model is in its blink state; the camera is not held.
    /// </summary>
    public class SpaceShipNamedEffect_FlagShipBlink : SpaceShipNamedEffect
    {
        public SpaceShipNamedEffect_FlagShipBlink(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        protected override void OnEffectStart(ShipNamedEffectType effectType, NamedEffectInstance instance)
        {
            switch (effectType)
            {
                case ShipNamedEffectType.ShipNamedEffectType_FlagShipBlinkStart:
                    StopEffect(ShipNamedEffectType.ShipNamedEffectType_FlagShipBlinkCharge);
                    SetBlinkState(true);
                    break;
                case ShipNamedEffectType.ShipNamedEffectType_FlagShipBlinkEnd:
                    // Ending works by stopping the start effect, so OnEffectStop is the one place
                    // that clears the blink state.
                    StopEffect(ShipNamedEffectType.ShipNamedEffectType_FlagShipBlinkStart);
                    break;
            }
        }

        /// <summary>
        /// Other effect types stop with no change to the animator.
        /// </summary>
        protected override void OnEffectStop(ShipNamedEffectType effectType)
        {
            if (effectType == ShipNamedEffectType.ShipNamedEffectType_FlagShipBlinkStart)
            {
                SetBlinkState(false);
            }
        }

        /// <summary>
        /// Does nothing when there is no owner ship.
        /// </summary>
        protected void SetBlinkState(bool isBlinking)
        {
            if (m_ownerShip != null)
            {
                m_ownerShip.StartPlayShipAnimation(SpaceShipController.ShipAnimatorParam_BlinkState, isBlinking);
            }
        }
    }
}
