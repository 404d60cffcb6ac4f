using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that, when armor falls low, attaches bufs and makes the ship invisible: applies the synced invisibility launch and relays its callbacks to listeners.
    /// </summary>
    public class LBTacticalEquipGroupAttachBufAndInvisibleByArmorPercentClient : LBTacticalEquipGroupBase, ILBSpaceProcessEquipInvisibleLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBTacticalEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBTacticalEquipGroupBase, StructProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBTacticalEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBTacticalEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

        public event Action<LBTacticalEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchEnd;

        public event Action<LBTacticalEquipGroupBase, LBSpaceProcessEquipLaunchBase, string> EventOnProcessEffect;

        /// <summary>
        /// The invisibility started; the end time of the buf the equip attached, 0 without one.
        /// </summary>
        public event Action<uint> EventOnEquipEffectStart;

        /// <summary>
        /// The invisibility ended, at the given space time.
        /// </summary>
        public event Action<uint> EventOnEquipEffectEnd;

        public LBTacticalEquipGroupAttachBufAndInvisibleByArmorPercentClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// A dead owner ignores the launch and returns false. Otherwise the cooldown end comes from
        /// the server and the process is registered and followed until the ship shows again; the
        /// equip itself costs nothing to launch.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipInvisibleLaunch process, uint groupCDEndTime)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            m_readyForLaunchTime = groupCDEndTime;
            StartSyncLaunch(process, m_ownerShip, () => EventOnEquipLaunch?.Invoke(this, process));
            return true;
        }

        /// <summary>
        /// The server ended the invisibility: the running process ends.
        /// </summary>
        public void OnSyncEventOnInvisibleEnd()
        {
            EndInvisibleProcesses();
        }

        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnStartCharge != null)
            {
                EventOnStartCharge(this, new StructProcessEquipLaunchBase(process.GetDestTarget(), process.GetChargeTime()));
            }
        }

        /// <summary>
        /// The charge is over: the ship turns invisible.
        /// </summary>
        public void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            m_ownerShip.GetLBSpaceObject().OnInvisibleStart();
            if (EventOnProcessFire != null)
            {
                EventOnProcessFire(this, process);
            }
            if (EventOnEquipEffectStart != null)
            {
                LBBufBase buf = (m_confInfo.BufIdList.Count > 0) ? m_ownerShip.GetLBBufContainer().GetFirstBufByBufConfId(m_confInfo.BufIdList[0]) : null;
                EventOnEquipEffectStart(buf != null ? buf.GetLifeEndTimeAbs() : 0u);
            }
        }

        /// <summary>
        /// The invisibility loop costs the loop energy the launch set, if any.
        /// </summary>
        public void OnProcessLoop(LBSpaceProcessEquipInvisibleLaunch process)
        {
            if (process.m_loopEnergyCost > 0)
            {
                m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.m_loopEnergyCost, true);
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
            OnInvisibleProcessStop(process);
            if (EventOnLaunchEnd != null)
            {
                EventOnLaunchEnd(this, process as LBSpaceProcessEquipLaunchBase);
            }
            FireEventOnLaunchCycleEnd(this, false);
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            OnInvisibleProcessStop(process);
            if (EventOnLaunchCancel != null)
            {
                EventOnLaunchCancel(this, process as LBSpaceProcessEquipLaunchBase);
            }
            FireEventOnLaunchCycleEnd(this, true);
        }

        /// <summary>
        /// The ship shows again when the process stops.
        /// </summary>
        private void OnInvisibleProcessStop(LBSpaceProcess process)
        {
            if (StopInvisibleProcess(process) && EventOnEquipEffectEnd != null)
            {
                EventOnEquipEffectEnd(m_ownerShip.GetSpaceCtx().GetCurrTime());
            }
        }
    }
}
