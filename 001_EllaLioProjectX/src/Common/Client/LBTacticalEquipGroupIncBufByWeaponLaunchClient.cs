using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that stacks a buf each time a weapon of the ship launches; the server adds the levels, the group reports them.
    /// </summary>
    public class LBTacticalEquipGroupIncBufByWeaponLaunchClient : LBTacticalEquipGroupIncBuffClientBase
    {
        public LBTacticalEquipGroupIncBufByWeaponLaunchClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }
    }
}
