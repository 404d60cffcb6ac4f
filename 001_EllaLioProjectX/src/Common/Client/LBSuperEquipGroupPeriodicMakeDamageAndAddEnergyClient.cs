using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that damages around the ship every period and restores energy: applies the synced launch, reports each period, ends when the server says so and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessEquipPeriodicDamageSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnRecovergyEnergy;

        public LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, true)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipPeriodicDamageLaunch process)
        {
            return ApplySyncLaunch(process);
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
    }
}
