using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches one buf while shield is low and another while it is high: listeners hear each attach and removal, with true for the low-shield buf.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient : LBTacticalEquipGroupAttachBuf2SelfByPercentClientBase
    {
        public event Action<bool> EventAttachBuf;

        public event Action<bool> EventDetachBuf;

        public LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override void OnBufAttach(LBBufBase buf)
        {
            if (EventAttachBuf != null)
            {
                EventAttachBuf(buf.GetConfInfo().ID == LessThanCheckAttachBufId);
            }
        }

        protected override void OnBufDetach(LBBufBase buf)
        {
            if (EventDetachBuf != null)
            {
                EventDetachBuf(buf.GetConfInfo().ID == LessThanCheckAttachBufId);
            }
        }
    }
}
