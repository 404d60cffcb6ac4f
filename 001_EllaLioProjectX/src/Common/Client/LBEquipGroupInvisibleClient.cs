using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the invisibility equip group: applies the synced launch, turns the ship
    /// invisible when the charge ends, pays the loop cost while it stays hidden and relays the
    /// process callbacks to listeners.
    /// </summary>
    public class LBEquipGroupInvisibleClient : LBEquipGroupInvisibleBase, ILBSpaceProcessEquipInvisibleLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBEquipGroupBase, StructProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchEnd;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase, string> EventOnProcessEffect;

        public LBEquipGroupInvisibleClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
            : base(ownerShip, staticSlotGroup)
        {
        }

        protected override EquipFunctionCompInvisibleBase CreateFuncComp()
        {
            return new EquipFunctionCompInvisibleClient(this);
        }

        protected EquipFunctionCompInvisibleClient FuncCompClient
        {
            get { return m_funcComp as EquipFunctionCompInvisibleClient; }
        }

        /// <summary>
        /// A dead owner ignores the launch and returns false. Otherwise the cooldown end comes from
        /// the server, the launch is paid (fuel on a player flagship, energy elsewhere) and the
        /// process is registered and followed until it ends.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipInvisibleLaunch process, uint groupCDEndTime)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            m_readyForLaunchTime = groupCDEndTime;
            PayLaunchCost(process);
            if (FuncCompClient != null)
            {
                FuncCompClient.OnProcessStart(process);
            }
            StartSyncLaunch(process, m_ownerShip, () => EventOnEquipLaunch?.Invoke(this, process));
            return true;
        }

        /// <summary>
        /// The server ended the invisibility: the running process ends, which shows the ship again.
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
        }

        /// <summary>
        /// Each second of invisibility costs the loop energy the launch set.
        /// </summary>
        public void OnProcessLoop(LBSpaceProcessEquipInvisibleLaunch process)
        {
            m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.m_loopEnergyCost, true);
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
        /// An ended or cancelled process leaves the lists; if the ship had turned invisible it is
        /// shown again.
        /// </summary>
        protected void OnInvisibleProcessStop(LBSpaceProcess process)
        {
            if (FuncCompClient != null)
            {
                FuncCompClient.OnProcessStop(process);
            }
            StopInvisibleProcess(process);
        }
    }
}
