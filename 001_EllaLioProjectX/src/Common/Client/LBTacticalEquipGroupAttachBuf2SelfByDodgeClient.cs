using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches a buf to the ship when it dodges a shot: listeners hear when the server attaches it, with its end time.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuf2SelfByDodgeClient : LBTacticalEquipGroupBufWatchClientBase
    {
        /// <summary>
        /// Buf end time, group.
        /// </summary>
        public event Action<uint, LBTacticalEquipGroupBase> EventOnAttachBuf;

        public LBTacticalEquipGroupAttachBuf2SelfByDodgeClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool IsWatchedBuf(LBBufBase buf)
        {
            return m_confInfo != null && m_confInfo.BufIdList.Contains(buf.GetConfInfo().ID);
        }

        protected override void OnBufAttach(LBBufBase buf)
        {
            if (EventOnAttachBuf != null)
            {
                EventOnAttachBuf(buf.GetLifeEndTimeAbs(), this);
            }
        }
    }
}
