using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that throws the damage it took back at the targets around
    /// the ship: applies the synced rebound launch and tells listeners which targets the rebound
    /// hit.
    /// </summary>
    public class LBSuperEquipGroupDamageReboundClient : LBSuperEquipGroupBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, StructProcessSuperEquipAoeLaunch> EventOnProcessFireForAoe;

        public LBSuperEquipGroupDamageReboundClient(ILBInSpaceShip ownerShip)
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
        /// Applies the rebound strike the server decided; a dead owner ignores it and returns false.
        /// </summary>
        public bool OnSyncEventLaunch4ReboundDamage(LBSpaceProcessSuperEquipAoeLaunch process)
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
            // The rebound strikes at once; listeners are not told about a charge.
        }

        public void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            LBSpaceProcessSuperEquipAoeLaunch aoeProcess = process as LBSpaceProcessSuperEquipAoeLaunch;
            if (aoeProcess != null && EventOnProcessFireForAoe != null)
            {
                EventOnProcessFireForAoe(this, new StructProcessSuperEquipAoeLaunch(aoeProcess.m_targetList));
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
