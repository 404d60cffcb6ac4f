using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches a buf while the super weapon energy is full: listeners hear when the server attaches it and when it leaves.
    /// </summary>
    public class LBTacticalEquipGroupAttachBufBySupperEnergyFullClient : LBTacticalEquipGroupBase
    {
        protected TacticalEquipBufWatcherClient m_bufWatcher;

        public event Action EventOnEquipEffectStart;

        public event Action EventOnEquipEffectEnd;

        public LBTacticalEquipGroupAttachBufBySupperEnergyFullClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_bufWatcher = new TacticalEquipBufWatcherClient(ownerShip, buf => buf.GetConfInfo().ID == GetBufId4Attach());
            m_bufWatcher.EventOnWatchedBufAttach += OnBufAttach;
            m_bufWatcher.EventOnWatchedBufDetach += OnBufDetach;
        }

        /// <summary>
        /// The buf the equip attaches: the first buf of the equip config, 0 when there is none.
        /// </summary>
        public int GetBufId4Attach()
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

        private void OnBufAttach(LBBufBase buf)
        {
            if (EventOnEquipEffectStart != null)
            {
                EventOnEquipEffectStart();
            }
        }

        private void OnBufDetach(LBBufBase buf)
        {
            if (EventOnEquipEffectEnd != null)
            {
                EventOnEquipEffectEnd();
            }
        }
    }
}
