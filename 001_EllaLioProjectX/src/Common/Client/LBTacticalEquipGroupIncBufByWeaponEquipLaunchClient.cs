using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that stacks a buf each time a weapon or equip of the ship launches; the server adds the levels, the group reports them.
    /// </summary>
    public class LBTacticalEquipGroupIncBufByWeaponEquipLaunchClient : LBTacticalEquipGroupIncBuffClientBase
    {
        public LBTacticalEquipGroupIncBufByWeaponEquipLaunchClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }
    }
}
