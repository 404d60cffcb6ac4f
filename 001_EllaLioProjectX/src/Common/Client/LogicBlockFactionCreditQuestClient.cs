/*
 * Applies the client-side results of faction credit actions to local data and faction credit.
 * Claiming a weekly quest reward marks it claimed, then adds the credit that the config gives the
 * faction's current credit level. Claiming a level reward adds its configured credit and records
 * the claim index. A faction info update syncs the quest completion count and the list of claimed
 * weekly rewards. Every change goes through m_dc or m_lbFaction.
 */
using System;

using System.Collections.Generic;

using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockFactionCreditQuestClient : LogicBlockFactionCreditQuestBase
    {

        /// <summary>
        /// The reward is marked claimed before any lookup, so it stays claimed even when no config
        /// level matches and the method returns early.
        /// </summary>
        public void OnGetFactionCreditQuestWeeklyReward(int id, GrandFaction grandFaction)
        {
            // Modify 已领取的势力威望任务奖励
            m_dc.SetCreditQuestWeeklyRewardGet(id);

            int factionId = m_lbFaction.GetFactionIdByGrandFaction(grandFaction);
            // The level is read before any credit is added, so the reward comes from the level the
            // faction held when the claim was made.
            FactionCreditLevel lastCreditLevel = m_lbFaction.GetCreditLevelByFactionId(factionId);

            ConfigDataFactionCreditQuestWeeklyRewardLevelInfo weeklyRewardLevelInfo = null;
            var factionCreditQuestWeeklyRewardLevelInfoDic = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditQuestWeeklyRewardLevelInfo();
            foreach(var factionCreditQuestWeeklyRewardLevelInfoPair in factionCreditQuestWeeklyRewardLevelInfoDic)
            {
                // The first config entry with an equal Level wins, so among duplicates the
                // enumeration order decides.
                if(factionCreditQuestWeeklyRewardLevelInfoPair.Value.Level == lastCreditLevel)
                {
                    weeklyRewardLevelInfo = factionCreditQuestWeeklyRewardLevelInfoPair.Value;
                    break;
                }
            }

            // 增加势力威望
            if (weeklyRewardLevelInfo == null)
                return;
            int credits = 0;
            foreach (var creditRewardInfo in weeklyRewardLevelInfo.CreditRewardList)
            {
                // If no entry lists this faction, credits stays 0 and the call below adds nothing.
                if (creditRewardInfo.FactionId == factionId)
                {
                    credits = creditRewardInfo.CreditCount;
                    break;
                }
            }
            m_lbFaction.ModifyFactionCredit(factionId, credits);
        }

        public void OnGetFactionCreditLevelReward(int id, GrandFaction grandFaction, int rewardId)
        {
            int factionId = m_lbFaction.GetFactionIdByGrandFaction(grandFaction);

            var factionCreditLevelReward = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionCreditLevelRewardInfo(id);
            // Modify 增加势力威望
            m_lbFaction.ModifyFactionCredit(factionId, factionCreditLevelReward.Credit);

            // Modify 改变领取势力威望任务的奖励领取索引
            m_dc.SetFactionCreditLevelRewardGetIndex(factionId, rewardId);
        }



        public void OnFactionInfoUpdate(int factionCreditQuestCompleteCount, List<int> creditQuestWeeklyRewardGetList)
        {
            m_dc.UpdateCreditQuestCompleteTimes(factionCreditQuestCompleteCount);

            // A null or empty list resets weekly claims, the cancel time and NPC quest info. A
            // non-empty list only adds claims and keeps the earlier ones.
            if (creditQuestWeeklyRewardGetList == null || creditQuestWeeklyRewardGetList.Count == 0)
            {
                m_dc.ClearCreditQuestWeeklyRewardGet();

                m_dc.UpdateNextCancelableTime(DateTime.MinValue);
                m_dc.ClearFactionCreditNpcQuestInfo();
                return;
            }
            else
            {
                foreach (var weeklyRewardGet in creditQuestWeeklyRewardGetList)
                {
                    m_dc.SetCreditQuestWeeklyRewardGet(weeklyRewardGet);
                }
            }
        }
    }
}
