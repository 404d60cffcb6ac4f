using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that turns spent energy into an extra shield buf: listeners hear the shield the buf holds and the ship's whole extra shield when the server attaches it, and when it leaves.
    /// </summary>
    public class LBTacticalEquipGroupAttachShieldExBufByCostEnergyClient : LBTacticalEquipGroupBase
    {
        protected TacticalEquipBufWatcherClient m_bufWatcher;

        /// <summary>
        /// Extra shield of the buf, the ship's whole extra shield, group.
        /// </summary>
        public event Action<float, float, LBTacticalEquipGroupBase> EventOnEquipEffectStart;

        public event Action EventOnEquipEffectEnd;

        public LBTacticalEquipGroupAttachShieldExBufByCostEnergyClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_bufWatcher = new TacticalEquipBufWatcherClient(ownerShip, buf => buf.GetConfInfo().ID == GetShieldExBufId());
            m_bufWatcher.EventOnWatchedBufAttach += OnBufAttach;
            m_bufWatcher.EventOnWatchedBufDetach += OnBufDetach;
        }

        /// <summary>
        /// The buf the equip attaches: the first buf of the equip config, 0 when there is none.
        /// </summary>
        public int GetShieldExBufId()
        {
            return (m_confInfo != null && m_confInfo.BufIdList.Count > 0) ? m_confInfo.BufIdList[0] : 0;
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            m_bufWatcher.Start();
        }

        public override void Prepare4Remove()
        {
            m_bufWatcher.Stop();
            base.Prepare4Remove();
        }

        private void OnBufAttach(LBBufBase buf)
        {
            LogicBlockShipCompBufContainerBase container = m_ownerShip.GetLBBufContainer();
            if (EventOnEquipEffectStart != null)
            {
                EventOnEquipEffectStart(container.GetShieldExValueByConfigId(buf.GetConfInfo().ID), container.GetAllShieldExValue(), this);
            }
        }

        private void OnBufDetach(LBBufBase buf)
        {
            if (EventOnEquipEffectEnd != null)
            {
                EventOnEquipEffectEnd();
            }
        }
    }
}
