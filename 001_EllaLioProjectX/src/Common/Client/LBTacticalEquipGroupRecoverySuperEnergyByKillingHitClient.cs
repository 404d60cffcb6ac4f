using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that adds super weapon energy on a killing hit: the server sends the energy change, and listeners hear of it.
    /// </summary>
    public class LBTacticalEquipGroupRecoverySuperEnergyByKillingHitClient : LBTacticalEquipGroupBase
    {
        public event Action EventOnSuperEnergyModify;

        public LBTacticalEquipGroupRecoverySuperEnergyByKillingHitClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public void OnSyncEventSuperEnergyModify()
        {
            if (EventOnSuperEnergyModify != null)
            {
                EventOnSuperEnergyModify();
            }
        }
    }
}
