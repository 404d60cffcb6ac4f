using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that adds shield and attaches bufs to the owner ship: applies the synced launch and relays charge and fire to listeners.
    /// </summary>
    public class LBSuperEquipGroupAddShieldAndAttachBufClient : LBSuperEquipGroupBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public LBSuperEquipGroupAddShieldAndAttachBufClient(ILBInSpaceShip ownerShip)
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
        public bool OnSyncEventLaunch(LBSpaceProcessEquipAddShieldAndAttachBufLaunch process)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            // A super equip is paid for with its own energy bar, which the launch empties.
            ClearEnergy();
            m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            m_processingList.Add(process);
            FireEventOnLaunch2Target(this, m_ownerShip);

            FireEventOnLaynchCycleStart(this);
            return true;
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

            FireEventOnLaunchCycleEnd(this, true);
        }
    }
}
