using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches a buf to the ship after a critical hit: when the server attaches it, listeners hear how long it lasts.
    /// </summary>
    public class LBTacticalEquipGroupAttachBufByCriticalClient : LBTacticalEquipGroupBufWatchClientBase
    {
        /// <summary>
        /// Buf duration, group.
        /// </summary>
        public event Action<float, LBTacticalEquipGroupBase> EventOnEquipEffectStart;

        public LBTacticalEquipGroupAttachBufByCriticalClient(ILBInSpaceShip ownerShip)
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
    }
}
