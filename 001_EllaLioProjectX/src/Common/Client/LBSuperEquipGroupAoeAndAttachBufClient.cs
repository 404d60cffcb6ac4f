using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that strikes every target around the ship and attaches bufs
    /// to them: applies the synced launch and tells listeners about the charge and about the fire
    /// with the list of targets hit.
    /// </summary>
    public class LBSuperEquipGroupAoeAndAttachBufClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnSuperEquipStartCharge;

        public event Action<LBSuperEquipGroupBase, StructProcessSuperEquipAoeLaunch> EventOnSuperEquipFire;

        public LBSuperEquipGroupAoeAndAttachBufClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, true)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessSuperEquipAoeLaunch process)
        {
            return ApplySyncLaunch(process);
        }

        public override void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnSuperEquipStartCharge != null)
            {
                EventOnSuperEquipStartCharge(this, process);
            }
        }

        /// <summary>
        /// The strike lands on the targets the server chose for the launch.
        /// </summary>
        public override void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            LBSpaceProcessSuperEquipAoeLaunch aoeProcess = process as LBSpaceProcessSuperEquipAoeLaunch;
            if (aoeProcess != null && EventOnSuperEquipFire != null)
            {
                EventOnSuperEquipFire(this, new StructProcessSuperEquipAoeLaunch(aoeProcess.m_targetList));
            }
        }
    }
}
