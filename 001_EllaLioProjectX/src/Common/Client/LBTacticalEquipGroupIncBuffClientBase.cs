using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the stacking-buf tactical equips: the server attaches each level of the
    /// buf group, and this group tells listeners the new level, the top level, whether the stack
    /// is full and when it runs out; and, when a level leaves, whether it was the last one.
    /// </summary>
    public abstract class LBTacticalEquipGroupIncBuffClientBase : LBTacticalEquipGroupIncBuffBase
    {
        protected TacticalEquipBufWatcherClient m_bufWatcher;

        /// <summary>
        /// plies, max level, is full, buf end time.
        /// </summary>
        public event Action<int, int, bool, uint> EventOnIncBuffAttach;

        public event Action<LBTacticalEquipGroupBase> EventOnLastIncBufDetach;

        public event Action<LBTacticalEquipGroupBase> EventOnOtherLevelIncBufDetach;

        protected LBTacticalEquipGroupIncBuffClientBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_bufWatcher = new TacticalEquipBufWatcherClient(ownerShip, buf => GroupId != 0 && buf.GetBufGroupId() == GroupId);
            m_bufWatcher.EventOnWatchedBufAttach += OnIncBufAttach;
            m_bufWatcher.EventOnWatchedBufDetach += OnIncBufDetach;
        }

        /// <summary>
        /// The buf group the stack lives in: the group of the first buf in the equip config, 0
        /// when the config names no buf.
        /// </summary>
        public int GroupId
        {
            get
            {
                if (m_confInfo == null || m_confInfo.BufIdList.Count == 0)
                {
                    return 0;
                }
                ConfigDataBufInfo bufConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(m_confInfo.BufIdList[0]);
                return bufConfInfo == null ? 0 : bufConfInfo.GroupId;
            }
        }

        /// <summary>
        /// The top level of the stack: the highest level in group among the equip's bufs.
        /// </summary>
        public int GetMaxBufLevel()
        {
            int maxLevel = 0;
            if (m_confInfo == null)
            {
                return maxLevel;
            }
            foreach (int bufId in m_confInfo.BufIdList)
            {
                ConfigDataBufInfo bufConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufId);
                if (bufConfInfo != null)
                {
                    maxLevel = Math.Max(maxLevel, bufConfInfo.LevelInGroup);
                }
            }
            return maxLevel;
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

        protected virtual void OnIncBufAttach(LBBufBase buf)
        {
            int plies = buf.GetConfInfo().LevelInGroup;
            int maxLevel = GetMaxBufLevel();
            if (EventOnIncBuffAttach != null)
            {
                EventOnIncBuffAttach(plies, maxLevel, plies >= maxLevel, buf.GetLifeEndTimeAbs());
            }
        }

        /// <summary>
        /// A level that leaves while another level of the group stays is replaced; when none stays
        /// the stack is gone.
        /// </summary>
        protected virtual void OnIncBufDetach(LBBufBase buf)
        {
            if (!IsLastIncBuf(buf))
            {
                if (EventOnOtherLevelIncBufDetach != null)
                {
                    EventOnOtherLevelIncBufDetach(this);
                }
                return;
            }
            if (EventOnLastIncBufDetach != null)
            {
                EventOnLastIncBufDetach(this);
            }
        }

        /// <summary>
        /// True when no other level of the group stays on the ship once this buf is gone.
        /// </summary>
        protected bool IsLastIncBuf(LBBufBase detachedBuf)
        {
            LBBufBase remaining = m_bufWatcher.GetFirstWatchedBuf();
            return remaining == null || remaining == detachedBuf;
        }
    }
}
