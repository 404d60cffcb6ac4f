using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that stacks a buf each time a ship dies near the owner, then attaches its buf; the group reports the deaths and the levels.
    /// </summary>
    public class LBTacticalEquipGroupIncBufByNeadbyDeadClient : LBTacticalEquipGroupIncBuffClientBase
    {
        public LBTacticalEquipGroupIncBufByNeadbyDeadClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// A target the ship knew about died nearby; the server stacks the buf for it.
        /// </summary>
        public event Action<ILBSpaceTarget> EventOnIncByTargetDead;

        public override void PostInitialize()
        {
            base.PostInitialize();
            m_ownerShip.GetLBIFF().EventOnTargetDead += OnTargetDead;
        }

        public override void Prepare4Remove()
        {
            m_ownerShip.GetLBIFF().EventOnTargetDead -= OnTargetDead;
            base.Prepare4Remove();
        }

        private void OnTargetDead(ILBSpaceTarget target, IFFState state)
        {
            if (EventOnIncByTargetDead != null)
            {
                EventOnIncByTargetDead(target);
            }
        }
    }
}
