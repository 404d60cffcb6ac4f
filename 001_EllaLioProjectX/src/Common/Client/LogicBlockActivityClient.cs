using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's activity block: it takes the server's activity notifications into the data
    /// container and tells whether a vitality reward waits to be claimed.
    /// </summary>
    public class LogicBlockActivityClient : LogicBlockActivityBase
    {
        /// <summary>
        /// The activities of the calendar as the server last sent them.
        /// </summary>
        protected List<ActivityInfo> m_activityInfoList = new List<ActivityInfo>();

        public void OnActivityInfoNtf(List<ActivityInfo> infoList)
        {
            m_activityInfoList = infoList ?? new List<ActivityInfo>();
        }

        /// <summary>
        /// The server's full state of the player's activities: play counts, activity points and
        /// vitality replace what the container held.
        /// </summary>
        public void OnPlayerActivityInfoNtf(List<PlayerActivityInfo> infoList, int activityPoint, int vitality)
        {
            m_dc.ClearPlayerActivityInfo();
            foreach (PlayerActivityInfo info in infoList)
            {
                m_dc.UpdatePlayerActivityInfo(info);
            }
            m_dc.SetActivityPoint(activityPoint);
            m_dc.SetVitality(vitality);
        }

        /// <summary>
        /// The server granted the vitality reward at this index.
        /// </summary>
        public void VitalityGetReward(int rewardIndex)
        {
            if (!m_dc.CheckVitalityRewardGet(rewardIndex))
            {
                m_dc.VitalityGetReward(rewardIndex);
            }
        }

        /// <summary>
        /// True when some vitality reward is reached (its needed vitality is at most the player's)
        /// and not yet claimed. A reward's index is its place in the vitality reward config.
        /// </summary>
        public bool ExistUnreceivedReward()
        {
            int vitality = GetVitality();
            int rewardIndex = 0;
            foreach (KeyValuePair<int, ConfigDataVitalityRewardInfo> pair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataVitalityRewardInfo())
            {
                if (pair.Value.NeedVitality <= vitality && !CheckVitalityRewardGet(rewardIndex))
                {
                    return true;
                }
                rewardIndex++;
            }
            return false;
        }
    }
}
