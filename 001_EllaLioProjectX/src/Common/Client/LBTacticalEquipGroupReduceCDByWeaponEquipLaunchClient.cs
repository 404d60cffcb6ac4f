using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that shortens cooldowns when weapons or equips launch: the server sends the new group cooldown, and listeners hear that cooldowns were cut.
    /// </summary>
    public class LBTacticalEquipGroupReduceCDByWeaponEquipLaunchClient : LBTacticalEquipGroupBase
    {
        public event Action<LBTacticalEquipGroupBase> EventOnReduceCD;

        public LBTacticalEquipGroupReduceCDByWeaponEquipLaunchClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public void OnSyncEventGroupCD(uint groupCDEndTime)
        {
            SetReadyForLaunchTime(groupCDEndTime);
            if (EventOnReduceCD != null)
            {
                EventOnReduceCD(this);
            }
        }
    }
}
