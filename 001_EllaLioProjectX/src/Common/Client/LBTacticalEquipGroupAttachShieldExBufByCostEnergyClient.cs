using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that turns spent energy into an extra shield buf: listeners hear the shield the buf holds and the ship's whole extra shield when the server attaches it, and when it leaves.
    /// </summary>
    public class LBTacticalEquipGroupAttachShieldExBufByCostEnergyClient : LBTacticalEquipGroupBufWatchClientBase
    {
        /// <summary>
        /// Extra shield of the buf, the ship's whole extra shield, group.
        /// </summary>
        public event Action<float, float, LBTacticalEquipGroupBase> EventOnEquipEffectStart;

        public event Action EventOnEquipEffectEnd;

        public LBTacticalEquipGroupAttachShieldExBufByCostEnergyClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool IsWatchedBuf(LBBufBase buf)
        {
            return buf.GetConfInfo().ID == GetShieldExBufId();
        }

        /// <summary>
        /// The buf the equip attaches: the first buf of the equip config, 0 when there is none.
        /// </summary>
        public int GetShieldExBufId()
        {
            return GetConfBufId(0);
        }

        protected override void OnBufAttach(LBBufBase buf)
        {
            LogicBlockShipCompBufContainerBase container = m_ownerShip.GetLBBufContainer();
            if (EventOnEquipEffectStart != null)
            {
                EventOnEquipEffectStart(container.GetShieldExValueByConfigId(buf.GetConfInfo().ID), container.GetAllShieldExValue(), this);
            }
        }

        protected override void OnBufDetach(LBBufBase buf)
        {
            if (EventOnEquipEffectEnd != null)
            {
                EventOnEquipEffectEnd();
            }
        }
    }
}
