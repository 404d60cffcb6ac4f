using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches a buf while the super weapon energy is full: listeners hear when the server attaches it and when it leaves.
    /// </summary>
    public class LBTacticalEquipGroupAttachBufBySupperEnergyFullClient : LBTacticalEquipGroupBufWatchClientBase
    {
        public event Action EventOnEquipEffectStart;

        public event Action EventOnEquipEffectEnd;

        public LBTacticalEquipGroupAttachBufBySupperEnergyFullClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool IsWatchedBuf(LBBufBase buf)
        {
            return buf.GetConfInfo().ID == GetBufId4Attach();
        }

        /// <summary>
        /// The buf the equip attaches: the first buf of the equip config, 0 when there is none.
        /// </summary>
        public int GetBufId4Attach()
        {
            return GetConfBufId(0);
        }

        protected override void OnBufAttach(LBBufBase buf)
        {
            if (EventOnEquipEffectStart != null)
            {
                EventOnEquipEffectStart();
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
