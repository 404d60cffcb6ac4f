/*
 * Character faction data: credit per faction id, credit-quest completion count and weekly reward
 * claims, a next-cancelable time, per-faction level rewards, and quest info per NPC.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ICharacterFactionDataContainer
    {
        Dictionary<int, float> GetFactionCreditMap();
        /// <summary>
        /// The nullable float lets the result be null, a value distinct from a credit of 0.
        /// </summary>
        float? GetCreditByFactionId(int factionId);
        void UpdateFactionCredit(int factionId, float credit);

        int GetCreditQuestCompleteTimes();
        void UpdateCreditQuestCompleteTimes(int totalTimes);

        bool CreditQuestWeeklyRewardGet(int id);
        void SetCreditQuestWeeklyRewardGet(int id);
        void ClearCreditQuestWeeklyRewardGet();


        DateTime GetNextCancelableTime();
        void UpdateNextCancelableTime(DateTime cancelableTime);

        Dictionary<int, FactionCreditLevelRewardInfo> GetFactionCreditLevelRewardInfo(int factionId);
        void SetFactionCreditLevelRewardGetIndex(int factionId, int rewardId);
        void SetFactionCreditLevelRewardAchievedTime(int factionId, int rewardId, DateTime time);

        // NPC
        FactionCreditNpcQuestInfo GetFactionCreditNpcQuestInfo(int npcId);
        void SetFactionCreditNpcQuestInfo(int npcId, FactionCreditNpcQuestInfo questInfo);
        void ClearFactionCreditNpcQuestInfo(int npcId);
        /// <summary>
        /// This parameterless overload clears NPC quest info without an npc id, next to the per-NPC
        /// overload above.
        /// </summary>
        void ClearFactionCreditNpcQuestInfo();
    }
}
