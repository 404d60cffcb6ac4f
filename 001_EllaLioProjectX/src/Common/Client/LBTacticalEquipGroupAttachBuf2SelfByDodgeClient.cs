using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches a buf to the ship when it dodges a shot: listeners hear when the server attaches it, with its end time.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuf2SelfByDodgeClient : LBTacticalEquipGroupBase
    {
        protected TacticalEquipBufWatcherClient m_bufWatcher;

        /// <summary>
        /// Buf end time, group.
        /// </summary>
        public event Action<uint, LBTacticalEquipGroupBase> EventOnAttachBuf;

        public LBTacticalEquipGroupAttachBuf2SelfByDodgeClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_bufWatcher = new TacticalEquipBufWatcherClient(ownerShip, buf => m_confInfo != null && m_confInfo.BufIdList.Contains(buf.GetConfInfo().ID));
            m_bufWatcher.EventOnWatchedBufAttach += OnBufAttach;
            m_bufWatcher.EventOnWatchedBufDetach += OnBufDetach;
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
            if (EventOnAttachBuf != null)
            {
                EventOnAttachBuf(buf.GetLifeEndTimeAbs(), this);
            }
        }

        private void OnBufDetach(LBBufBase buf)
        {
            // The buf ends by itself; only its start is shown.
        }
    }
}
