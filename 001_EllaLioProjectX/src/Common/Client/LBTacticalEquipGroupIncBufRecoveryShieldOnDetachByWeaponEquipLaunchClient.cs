using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that stacks a buf on weapon and equip launches and restores shield when the stack leaves the ship.
    /// </summary>
    public class LBTacticalEquipGroupIncBufRecoveryShieldOnDetachByWeaponEquipLaunchClient : LBTacticalEquipGroupIncBuffClientBase
    {
        public LBTacticalEquipGroupIncBufRecoveryShieldOnDetachByWeaponEquipLaunchClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// Raised when the whole stack leaves the ship: that is when its shield is restored.
        /// </summary>
        public event Action<LBTacticalEquipGroupBase> EventOnRecoveryShipShield;

        protected override void OnIncBufDetach(LBBufBase buf)
        {
            if (IsLastIncBuf(buf) && EventOnRecoveryShipShield != null)
            {
                EventOnRecoveryShipShield(this);
            }
            base.OnIncBufDetach(buf);
        }
    }
}
