using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches a buf to the ship after a critical hit: when the server attaches it, listeners hear how long it lasts.
    /// </summary>
    public class LBTacticalEquipGroupAttachBufByCriticalClient : LBTacticalEquipGroupBase
    {
        protected TacticalEquipBufWatcherClient m_bufWatcher;

        /// <summary>
        /// Buf duration, group.
        /// </summary>
        public event Action<float, LBTacticalEquipGroupBase> EventOnEquipEffectStart;

        public LBTacticalEquipGroupAttachBufByCriticalClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_bufWatcher = new TacticalEquipBufWatcherClient(ownerShip, buf => buf.GetConfInfo().ID == GetAttachBuffId());
            m_bufWatcher.EventOnWatchedBufAttach += OnBufAttach;
            m_bufWatcher.EventOnWatchedBufDetach += OnBufDetach;
        }

        /// <summary>
        /// The buf the equip attaches: the first buf of the equip config, 0 when there is none.
        /// </summary>
        public int GetAttachBuffId()
        {
            return (m_confInfo != null && m_confInfo.BufIdList.Count > 0) ? m_confInfo.BufIdList[0] : 0;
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

        /// <summary>
        /// How long the buf lasts, in the space time unit (milliseconds).
        /// </summary>
        protected static float GetBufDuration(LBBufBase buf)
        {
            return buf.GetLifeEndTimeAbs() > buf.GetAttachTime() ? buf.GetLifeEndTimeAbs() - buf.GetAttachTime() : 0f;
        }

        private void OnBufAttach(LBBufBase buf)
        {
            if (EventOnEquipEffectStart != null)
            {
                EventOnEquipEffectStart(GetBufDuration(buf), this);
            }
        }

        private void OnBufDetach(LBBufBase buf)
        {
            // Only the start of the effect is shown for this equip.
        }
    }
}
