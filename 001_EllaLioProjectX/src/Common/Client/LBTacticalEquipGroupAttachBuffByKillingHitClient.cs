using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches a buf to the ship after a killing hit: listeners hear when the server attaches it (with its duration) and when it leaves.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuffByKillingHitClient : LBTacticalEquipGroupBufWatchClientBase
    {
        /// <summary>
        /// Buf duration, group.
        /// </summary>
        public event Action<float, LBTacticalEquipGroupBase> EventOnEquipEffectStart;

        public event Action EventOnEquipEffectEnd;

        public LBTacticalEquipGroupAttachBuffByKillingHitClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool IsWatchedBuf(LBBufBase buf)
        {
            return buf.GetConfInfo().ID == GetAttachBuffId();
        }

        /// <summary>
        /// The buf the equip attaches: the first buf of the equip config, 0 when there is none.
        /// </summary>
        public int GetAttachBuffId()
        {
            return GetConfBufId(0);
        }

        protected override void OnBufAttach(LBBufBase buf)
        {
            if (EventOnEquipEffectStart != null)
            {
                EventOnEquipEffectStart(GetBufDuration(buf), this);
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
