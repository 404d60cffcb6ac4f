/*
 * Player activity data container in three groups: vitality with per-index reward claims, a single
 * activity point value, and per-type activity records with a played count.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IActivityDataContainer
    {
        // Vitality
        int GetVitality();
        void SetVitality(int vitality);

        /// <summary>
        /// Reward claims are keyed by an int index; GetVitalityRewardList returns them as a list of
        /// Int32.
        /// </summary>
        bool CheckVitalityRewardGet(int index);
        void VitalityGetReward(int index);
        void ClearVitalityRewardList();
        List<Int32> GetVitalityRewardList();

        // ActivityPoint
        int GetActivityPoint();
        void SetActivityPoint(int point);

        // Activity
        List<PlayerActivityInfo> GetPlayerActivityList();
        int GetPlayerActivityPlayedCount(ActivityType type);
        void UpdatePlayerActivityInfo(PlayerActivityInfo info);
        void RemovePlayerActivityInfo(ActivityType type);
        void ClearPlayerActivityInfo();
    }
}
