using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Daily activities: the player's vitality and the vitality rewards already claimed, the
    /// activity points, and how often each activity was played, all kept in the activity data
    /// container.
    /// </summary>
    public class LogicBlockActivityBase
    {
        protected ILBPlayerContext m_playerCtx;
        protected IActivityDataContainer m_dc;

        public virtual bool Initialize(ILBPlayerContext playerCtx)
        {
            m_playerCtx = playerCtx;
            m_dc = playerCtx.GetActivityDC();
            return m_dc != null;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        public int GetVitality()
        {
            return m_dc.GetVitality();
        }

        public int GetActivityPoint()
        {
            return m_dc.GetActivityPoint();
        }

        /// <summary>
        /// True when the vitality reward at this index (its place in the vitality reward config)
        /// has been claimed.
        /// </summary>
        public bool CheckVitalityRewardGet(int rewardIndex)
        {
            return m_dc.CheckVitalityRewardGet(rewardIndex);
        }

        public List<PlayerActivityInfo> GetPlayerActivityList()
        {
            return m_dc.GetPlayerActivityList();
        }

        /// <summary>
        /// How many times a day the activity can be played: the day's activity points
        /// (ActivityPointInit) cover its point cost that many times, plus extraCount. An activity
        /// that costs no points has no limit and gives 0 (its counter is not shown).
        /// </summary>
        public int GetActivityPlayCountLimit(ConfigDataActivityInfo activityInfo, int extraCount = 0)
        {
            if (activityInfo == null || activityInfo.ActivityPointCost <= 0)
            {
                return 0;
            }
            ConfigDataConfigableConst pointInit = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                (int)ConfigableConstId.ConfigableConstId_ActivityPointInit);
            int dayPoints = pointInit == null ? 0 : pointInit.Value;
            return dayPoints / activityInfo.ActivityPointCost + extraCount;
        }
    }
}
