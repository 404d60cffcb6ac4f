using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that stacks a buf on weapon and equip launches and restores energy on the next damage the ship deals, using the stack up; the server adds and removes the levels, the group reports them.
    /// </summary>
    public class LBTacticalEquipGroupIncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunchClient : LBTacticalEquipGroupIncBuffClientBase
    {
        public LBTacticalEquipGroupIncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunchClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }
    }
}
