using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that, when armor runs low, heals shield over time and attaches bufs: listeners hear when the server attaches one of its bufs (with its end time) and when it leaves.
    /// </summary>
    public class LBTacticalEquipGroupRecoveryShieldAndAttachBuffByArmorClient : LBTacticalEquipGroupBase
    {
        protected TacticalEquipBufWatcherClient m_bufWatcher;

        public event Action<uint> EventOnHOTShieldBufAttached;

        public event Action<uint> EventOnHOTShieldBufDetach;

        public LBTacticalEquipGroupRecoveryShieldAndAttachBuffByArmorClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_bufWatcher = new TacticalEquipBufWatcherClient(ownerShip, buf => GetBufIdList4Attach().Contains(buf.GetConfInfo().ID));
            m_bufWatcher.EventOnWatchedBufAttach += OnBufAttach;
            m_bufWatcher.EventOnWatchedBufDetach += OnBufDetach;
        }

        /// <summary>
        /// The bufs the equip attaches, as the equip config lists them.
        /// </summary>
        public List<int> GetBufIdList4Attach()
        {
            return m_confInfo != null ? m_confInfo.BufIdList : new List<int>();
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
            if (EventOnHOTShieldBufAttached != null)
            {
                EventOnHOTShieldBufAttached(buf.GetLifeEndTimeAbs());
            }
        }

        private void OnBufDetach(LBBufBase buf)
        {
            if (EventOnHOTShieldBufDetach != null)
            {
                EventOnHOTShieldBufDetach(m_ownerShip.GetSpaceCtx().GetCurrTime());
            }
        }
    }
}
