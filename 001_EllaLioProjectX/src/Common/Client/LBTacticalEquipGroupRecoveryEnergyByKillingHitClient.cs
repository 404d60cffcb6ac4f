using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that restores energy on a killing hit: the server starts the group cooldown when it restores the energy, and listeners hear of it with the cooldown end.
    /// </summary>
    public class LBTacticalEquipGroupRecoveryEnergyByKillingHitClient : LBTacticalEquipGroupRecoveryEnergyByKillingHitBase
    {
        public event Action<uint> EventOnEnergyRecovery;

        public LBTacticalEquipGroupRecoveryEnergyByKillingHitClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public void OnSyncEventGroupCD(uint groupCDEndTime)
        {
            SetReadyForLaunchTime(groupCDEndTime);
            if (EventOnEnergyRecovery != null)
            {
                EventOnEnergyRecovery(groupCDEndTime);
            }
        }
    }
}
