using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches one buf while shield is low and another while it is high: listeners hear each attach and removal, with true for the low-shield buf.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient : LBTacticalEquipGroupBufWatchClientBase
    {
        public event Action<bool> EventAttachBuf;

        public event Action<bool> EventDetachBuf;

        public LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool IsWatchedBuf(LBBufBase buf)
        {
            return IsLessOrMoreBuf(buf);
        }

        /// <summary>
        /// The buf attached while the value is below the low mark: the first buf of the config.
        /// </summary>
        public int LessThanCheckAttachBufId
        {
            get { return GetConfBufId(0); }
        }

        /// <summary>
        /// The buf attached while the value is above the high mark: the second buf of the config.
        /// </summary>
        public int MoreThanCheckAttachBufId
        {
            get { return GetConfBufId(1); }
        }

        protected bool IsLessOrMoreBuf(LBBufBase buf)
        {
            int id = buf.GetConfInfo().ID;
            return id != 0 && (id == LessThanCheckAttachBufId || id == MoreThanCheckAttachBufId);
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
