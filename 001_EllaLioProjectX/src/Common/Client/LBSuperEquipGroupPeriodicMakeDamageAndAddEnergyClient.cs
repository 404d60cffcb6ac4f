using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that damages around the ship every period and restores energy: applies the synced launch, reports each period, ends when the server says so and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient : LBSuperEquipGroupBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessEquipPeriodicDamageSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase, string> EventOnProcessEffect;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchEnd;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnRecovergyEnergy;

        public LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient(ILBInSpaceShip ownerShip)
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
        /// Applies a launch the server decided; a dead owner ignores it and returns false. The
        /// process is registered and followed until it ends.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipPeriodicDamageLaunch process)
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
        /// Each period the equip damages around the ship and restores energy; listeners are told.
        /// </summary>
        public void OnProcessPeriodicTrigger(LBSpaceProcessEquipPeriodicDamageLaunch process)
        {
            if (EventOnRecovergyEnergy != null)
            {
                EventOnRecovergyEnergy(this, process);
            }
        }

        /// <summary>
        /// The server ended the periodic damage: the running process ends.
        /// </summary>
        public void OnSyncEventEnd()
        {
            foreach (LBSpaceProcess process in m_processingList.ToArray())
            {
                LBSpaceProcessEquipPeriodicDamageLaunch periodicProcess = process as LBSpaceProcessEquipPeriodicDamageLaunch;
                if (periodicProcess != null)
                {
                    periodicProcess.EndPeriodicDamageProcess();
                }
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
            if (EventOnProcessEffect != null)
            {
                EventOnProcessEffect(this, process, effect);
            }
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
            if (EventOnLaunchCancel != null)
            {
                EventOnLaunchCancel(this, process as LBSpaceProcessEquipLaunchBase);
            }
            FireEventOnLaunchCycleEnd(this, true);
        }
    }
}
