using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A ship's blink (short teleport): charging, the jump out (start) and the arrival (end), for
    /// the blink equipment and the super equipment. While charging the camera is held still and
    /// zoomed; from start to end the ship's model is in its blink state.
    /// </summary>
    public class SpaceShipNamedEffect_Blink : SpaceShipNamedEffect
    {
        public SpaceShipNamedEffect_Blink(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        /// <summary>
        /// True while the blink is charging.
        /// </summary>
        public bool IsNeedFrozenCamera()
        {
            return IsEffectTypeActive(ShipNamedEffectType.ShipNamedEffectType_BlinkCharge)
                || IsEffectTypeActive(ShipNamedEffectType.ShipNamedEffectType_BlinkCharge_SuperEquip);
        }

        protected override void OnEffectStart(ShipNamedEffectType effectType, NamedEffectInstance instance)
        {
            switch (effectType)
            {
                case ShipNamedEffectType.ShipNamedEffectType_BlinkStart:
                case ShipNamedEffectType.ShipNamedEffectType_BlinkStart_SuperEquip:
                    // The charge ends when the ship jumps out.
                    StopEffect(ShipNamedEffectType.ShipNamedEffectType_BlinkCharge);
                    StopEffect(ShipNamedEffectType.ShipNamedEffectType_BlinkCharge_SuperEquip);
                    SetBlinkState(true);
                    break;
                case ShipNamedEffectType.ShipNamedEffectType_BlinkEnd:
                case ShipNamedEffectType.ShipNamedEffectType_BlinkEnd_SuperEquip:
                    StopEffect(ShipNamedEffectType.ShipNamedEffectType_BlinkStart);
                    StopEffect(ShipNamedEffectType.ShipNamedEffectType_BlinkStart_SuperEquip);
                    SetBlinkState(false);
                    break;
            }
        }

        protected override void OnEffectStop(ShipNamedEffectType effectType)
        {
            if ((effectType == ShipNamedEffectType.ShipNamedEffectType_BlinkStart
                    || effectType == ShipNamedEffectType.ShipNamedEffectType_BlinkStart_SuperEquip)
                && !IsEffectTypeActive(ShipNamedEffectType.ShipNamedEffectType_BlinkStart)
                && !IsEffectTypeActive(ShipNamedEffectType.ShipNamedEffectType_BlinkStart_SuperEquip))
            {
                SetBlinkState(false);
            }
        }

        protected void SetBlinkState(bool isBlinking)
        {
            if (m_ownerShip == null)
            {
                return;
            }
            m_ownerShip.StartPlayShipAnimation(SpaceShipController.ShipAnimatorParam_BlinkState, isBlinking);
            if (CurrShipLODCtrl != null)
            {
                CurrShipLODCtrl.SetShipBlinkEffectStrength(isBlinking ? 1f : 0f);
            }
        }
    }
}
