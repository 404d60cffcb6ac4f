using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that strikes every target around the ship and attaches bufs
    /// to them: applies the synced launch and tells listeners about the charge and about the fire
    /// with the list of targets hit.
    /// </summary>
    public class LBSuperEquipGroupAoeAndAttachBufClient : LBSuperEquipGroupBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnSuperEquipStartCharge;

        public event Action<LBSuperEquipGroupBase, StructProcessSuperEquipAoeLaunch> EventOnSuperEquipFire;

        public LBSuperEquipGroupAoeAndAttachBufClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return false;
        }

        public override bool IsHostile()
        {
            return true;
        }

        /// <summary>
        /// Applies a launch the server decided; a dead owner ignores it and returns false.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessSuperEquipAoeLaunch process)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            ClearEnergy();
            m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            m_processingList.Add(process);
            FireEventOnLaunch2Target(this, m_ownerShip);
            FireEventOnLaynchCycleStart(this);
            return true;
        }

        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnSuperEquipStartCharge != null)
            {
                EventOnSuperEquipStartCharge(this, process);
            }
        }

        /// <summary>
        /// The strike lands on the targets the server chose for the launch.
        /// </summary>
        public void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            LBSpaceProcessSuperEquipAoeLaunch aoeProcess = process as LBSpaceProcessSuperEquipAoeLaunch;
            if (aoeProcess != null && EventOnSuperEquipFire != null)
            {
                EventOnSuperEquipFire(this, new StructProcessSuperEquipAoeLaunch(aoeProcess.m_targetList));
            }
        }

        public void OnProcessEffect(LBSpaceProcessEquipLaunchBase process, string effect)
        {
            // This equip shows no named effects.
        }

        public void OnProcessEnd(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            FireEventOnLaunchCycleEnd(this, false);
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            FireEventOnLaunchCycleEnd(this, true);
        }
    }
}
