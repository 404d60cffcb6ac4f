using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that restores ship energy and attaches bufs to the owner ship: applies the synced launch, restores the energy the launch carries when it fires and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupAddEnergyAndAttachBufClient : LBSuperEquipGroupAddEnergyAndAttachBufBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

        public LBSuperEquipGroupAddEnergyAndAttachBufClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return false;
        }

        public override bool IsHostile()
        {
            return false;
        }

        /// <summary>
        /// Applies a launch the server decided; a dead owner ignores it and returns false. The
        /// process is registered and followed until it ends.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipAddEnergyAndAttachBufLaunch process)
        {
            return ApplySyncLaunch(process, m_ownerShip, () => EventOnEquipLaunch?.Invoke(this, process));
        }

        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnStartCharge != null)
            {
                EventOnStartCharge(this, process);
            }
        }

        public void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            LBSpaceProcessEquipAddEnergyAndAttachBufLaunch addEnergyProcess = process as LBSpaceProcessEquipAddEnergyAndAttachBufLaunch;
            if (addEnergyProcess != null)
            {
                m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(addEnergyProcess.GetEnergyRecoveryAmount(), true);
            }
            if (EventOnProcessFire != null)
            {
                EventOnProcessFire(this, process);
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
            if (EventOnLaunchCancel != null)
            {
                EventOnLaunchCancel(this, process as LBSpaceProcessEquipLaunchBase);
            }
            FireEventOnLaunchCycleEnd(this, true);
        }
    }
}
