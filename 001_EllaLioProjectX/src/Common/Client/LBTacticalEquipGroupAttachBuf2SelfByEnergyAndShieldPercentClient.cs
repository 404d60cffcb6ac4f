using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches one buf when energy runs low and another when shield runs low: whenever the server attaches or removes one, listeners get which of the two the ship carries now.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuf2SelfByEnergyAndShieldPercentClient : LBTacticalEquipGroupBufWatchClientBase
    {
        /// <summary>
        /// Shield buf on, energy buf on.
        /// </summary>
        public event Action<bool, bool> EventOnAttachBuf;

        public LBTacticalEquipGroupAttachBuf2SelfByEnergyAndShieldPercentClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool IsWatchedBuf(LBBufBase buf)
        {
            return buf.GetConfInfo().ID != 0 && (buf.GetConfInfo().ID == EnergyTriggerAttachBufId || buf.GetConfInfo().ID == ShieldTriggerAttachBufId);
        }

        /// <summary>
        /// The buf attached when energy runs low: the first buf of the config.
        /// </summary>
        public int EnergyTriggerAttachBufId
        {
            get { return GetConfBufId(0); }
        }

        /// <summary>
        /// The buf attached when shield runs low: the second buf of the config.
        /// </summary>
        public int ShieldTriggerAttachBufId
        {
            get { return GetConfBufId(1); }
        }

        protected override void OnBufAttach(LBBufBase buf)
        {
            NotifyState(null);
        }

        protected override void OnBufDetach(LBBufBase buf)
        {
            NotifyState(buf);
        }

        /// <summary>
        /// Tells listeners which of the two bufs the ship carries, leaving out one that is just
        /// being removed.
        /// </summary>
        private void NotifyState(LBBufBase leavingBuf)
        {
            bool shield = false;
            bool energy = false;
            foreach (LBBufBase buf in m_ownerShip.GetLBBufContainer().GetAllNeedSyncBufList())
            {
                if (buf == leavingBuf)
                {
                    continue;
                }
                int id = buf.GetConfInfo().ID;
                shield |= id != 0 && id == ShieldTriggerAttachBufId;
                energy |= id != 0 && id == EnergyTriggerAttachBufId;
            }
            if (EventOnAttachBuf != null)
            {
                EventOnAttachBuf(shield, energy);
            }
        }
    }
}
