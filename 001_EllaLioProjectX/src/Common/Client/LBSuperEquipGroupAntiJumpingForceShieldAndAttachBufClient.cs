using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that raises a shield against forced jumps and attaches bufs: applies the synced launch, stops it when the server ends it and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupAntiJumpingForceShieldAndAttachBufClient : LBSuperEquipGroupBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchEnd;

        public LBSuperEquipGroupAntiJumpingForceShieldAndAttachBufClient(ILBInSpaceShip ownerShip)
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
        public bool OnSyncEventLaunch(LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch process)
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
            if (EventOnEquipLaunch != null)
            {
                EventOnEquipLaunch(this, process);
            }
            FireEventOnLaynchCycleStart(this);
            return true;
        }

        /// <summary>
        /// The server ended the equip's effect before its duration ran out: the running process
        /// stops here too.
        /// </summary>
        public void OnSyncEventSuperEquipEnd()
        {
            foreach (LBSpaceProcess process in m_processingList.ToArray())
            {
                CancelProcess(process);
            }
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
            if (EventOnLaunchEnd != null)
            {
                EventOnLaunchEnd(this, process as LBSpaceProcessEquipLaunchBase);
            }
            FireEventOnLaunchCycleEnd(this, false);
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);

            FireEventOnLaunchCycleEnd(this, true);
        }
    }
}
