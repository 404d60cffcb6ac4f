using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that shortens the weapon cooldowns when the ship lands a killing hit: each kill the fire control reports is passed on so listeners refresh the cooldowns the server sends.
    /// </summary>
    public class LBTacticalEquipGroupReduceCDByKillingHitClient : LBTacticalEquipGroupBase
    {
        public event Action<LBTacticalEquipGroupBase> EventOnReduceCD;

        public LBTacticalEquipGroupReduceCDByKillingHitClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            m_ownerShip.GetLBFireControll().EventOnKillOtherTarget += OnKillOtherTarget;
        }

        public override void Prepare4Remove()
        {
            m_ownerShip.GetLBFireControll().EventOnKillOtherTarget -= OnKillOtherTarget;
            base.Prepare4Remove();
        }

        private void OnKillOtherTarget(ILBSpaceTarget target)
        {
            if (EventOnReduceCD != null)
            {
                EventOnReduceCD(this);
            }
        }
    }
}
