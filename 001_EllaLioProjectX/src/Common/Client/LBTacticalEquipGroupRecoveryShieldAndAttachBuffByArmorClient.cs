using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that, when armor runs low, heals shield over time and attaches bufs: listeners hear when the server attaches one of its bufs (with its end time) and when it leaves.
    /// </summary>
    public class LBTacticalEquipGroupRecoveryShieldAndAttachBuffByArmorClient : LBTacticalEquipGroupBufWatchClientBase
    {
        public event Action<uint> EventOnHOTShieldBufAttached;

        public event Action<uint> EventOnHOTShieldBufDetach;

        public LBTacticalEquipGroupRecoveryShieldAndAttachBuffByArmorClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool IsWatchedBuf(LBBufBase buf)
        {
            return GetBufIdList4Attach().Contains(buf.GetConfInfo().ID);
        }

        /// <summary>
        /// The bufs the equip attaches, as the equip config lists them.
        /// </summary>
        public List<int> GetBufIdList4Attach()
        {
            return m_confInfo != null ? m_confInfo.BufIdList : new List<int>();
        }

        protected override void OnBufAttach(LBBufBase buf)
        {
            if (EventOnHOTShieldBufAttached != null)
            {
                EventOnHOTShieldBufAttached(buf.GetLifeEndTimeAbs());
            }
        }

        protected override void OnBufDetach(LBBufBase buf)
        {
            if (EventOnHOTShieldBufDetach != null)
            {
                EventOnHOTShieldBufDetach(m_ownerShip.GetSpaceCtx().GetCurrTime());
            }
        }
    }
}
