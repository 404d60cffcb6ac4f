namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that stacks a buf each time a shield repairer launches and restores shield when the stack leaves the ship.
    /// On the client it works as the equip that stacks on weapon and equip launches: the server
    /// decides which launches stack.
    /// </summary>
    public class LBTacticalEquipGroupIncBufRecoveryShiledOnDetachByShiledRepairEquiplaunchClient : LBTacticalEquipGroupIncBufRecoveryShieldOnDetachByWeaponEquipLaunchClient
    {
        public LBTacticalEquipGroupIncBufRecoveryShiledOnDetachByShiledRepairEquiplaunchClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }
    }
}
