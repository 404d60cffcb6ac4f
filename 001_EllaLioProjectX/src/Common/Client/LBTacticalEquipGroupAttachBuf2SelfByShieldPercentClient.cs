using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches one buf while shield is low and another while it is high: listeners hear each attach and removal, with true for the low-shield buf.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient : LBTacticalEquipGroupBase
    {
        protected TacticalEquipBufWatcherClient m_bufWatcher;

        public event Action<bool> EventAttachBuf;

        public event Action<bool> EventDetachBuf;

        public LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_bufWatcher = new TacticalEquipBufWatcherClient(ownerShip, IsLessOrMoreBuf);
            m_bufWatcher.EventOnWatchedBufAttach += OnBufAttach;
            m_bufWatcher.EventOnWatchedBufDetach += OnBufDetach;
        }

        /// <summary>
        /// The buf attached while the value is below the low mark: the first buf of the config.
        /// </summary>
        public int LessThanCheckAttachBufId
        {
            get { return (m_confInfo != null && m_confInfo.BufIdList.Count > 0) ? m_confInfo.BufIdList[0] : 0; }
        }

        /// <summary>
        /// The buf attached while the value is above the high mark: the second buf of the config.
        /// </summary>
        public int MoreThanCheckAttachBufId
        {
            get { return (m_confInfo != null && m_confInfo.BufIdList.Count > 1) ? m_confInfo.BufIdList[1] : 0; }
        }

        protected bool IsLessOrMoreBuf(LBBufBase buf)
        {
            int id = buf.GetConfInfo().ID;
            return id != 0 && (id == LessThanCheckAttachBufId || id == MoreThanCheckAttachBufId);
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
            if (EventAttachBuf != null)
            {
                EventAttachBuf(buf.GetConfInfo().ID == LessThanCheckAttachBufId);
            }
        }

        private void OnBufDetach(LBBufBase buf)
        {
            if (EventDetachBuf != null)
            {
                EventDetachBuf(buf.GetConfInfo().ID == LessThanCheckAttachBufId);
            }
        }
    }
}
