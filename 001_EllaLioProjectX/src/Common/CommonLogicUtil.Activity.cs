using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// An activity of the calendar from the server: its type, whether it is open and its time
        /// window (times as ticks).
        /// </summary>
        public static ActivityInfo Convert2ActivityInfo(ProActivityInfo proInfo)
        {
            return new ActivityInfo
            {
                m_type = (ActivityType)proInfo.Type,
                m_available = proInfo.Available,
                m_startTime = new DateTime(proInfo.StartTime),
                m_endTime = new DateTime(proInfo.EndTime)
            };
        }

        /// <summary>
        /// How often the player played one activity type.
        /// </summary>
        public static PlayerActivityInfo Convert2PlayerActivityInfo(ProPlayerActivityInfo proInfo)
        {
            return new PlayerActivityInfo
            {
                m_type = (ActivityType)proInfo.Type,
                m_playedCount = proInfo.PlayedCount
            };
        }
    }
}
