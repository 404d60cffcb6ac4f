using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that channels damage and bufs into a target: applies the synced launch, pays each loop, ends when the server says so and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupChannelClient : LBSuperEquipGroupBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessEquipChannelLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase, string> EventOnProcessEffect;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchEnd;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

        public LBSuperEquipGroupChannelClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return true;
        }

        public override bool IsHostile()
        {
            return true;
        }

        /// <summary>
        /// Applies a launch the server decided; a dead owner ignores it and returns false. The
        /// process is registered and followed until it ends.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipChannelLaunch process)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            // A super equip is paid for with its own energy bar, which the launch empties.
            ClearEnergy();
            m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            m_processingList.Add(process);
            FireEventOnLaunch2Target(this, process.GetDestTarget());
            if (EventOnEquipLaunch != null)
            {
                EventOnEquipLaunch(this, process);
            }
            FireEventOnLaynchCycleStart(this);
            return true;
        }

        /// <summary>
        /// Each loop of the channel costs the loop energy the launch set.
        /// </summary>
        public void OnProcessLoop(LBSpaceProcessEquipChannelLaunch process)
        {
            m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.m_loopEnergyCost, true);
        }

        /// <summary>
        /// The server ended the channel on the given target: its process ends.
        /// </summary>
        public void OnSyncEventChannelEnd(uint destObjectId)
        {
            foreach (LBSpaceProcess process in m_processingList.ToArray())
            {
                LBSpaceProcessEquipChannelLaunch channelProcess = process as LBSpaceProcessEquipChannelLaunch;
                if (channelProcess != null && channelProcess.GetDestTarget() != null && channelProcess.GetDestTarget().GetObjectId() == destObjectId)
                {
                    channelProcess.OnChannelEnd();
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
