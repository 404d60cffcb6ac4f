using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that throws the damage it took back at the targets around
    /// the ship: applies the synced rebound launch and tells listeners which targets the rebound
    /// hit.
    /// </summary>
    public class LBSuperEquipGroupDamageReboundClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, StructProcessSuperEquipAoeLaunch> EventOnProcessFireForAoe;

        public LBSuperEquipGroupDamageReboundClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, true)
        {
        }

        /// <summary>
        /// Applies the rebound strike the server decided; a dead owner ignores it and returns false.
        /// </summary>
        public bool OnSyncEventLaunch4ReboundDamage(LBSpaceProcessSuperEquipAoeLaunch process)
        {
            return ApplySyncLaunch(process);
        }

        public override void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            // The rebound strikes at once; listeners are not told about a charge.
        }

        public override void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            LBSpaceProcessSuperEquipAoeLaunch aoeProcess = process as LBSpaceProcessSuperEquipAoeLaunch;
            if (aoeProcess != null && EventOnProcessFireForAoe != null)
            {
                EventOnProcessFireForAoe(this, new StructProcessSuperEquipAoeLaunch(aoeProcess.m_targetList));
            }
        }
    }
}
