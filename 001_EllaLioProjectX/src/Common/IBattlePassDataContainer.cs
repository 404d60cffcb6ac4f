/*
 * Battle pass progress per player: period, challenge quest group index, upgrade flag, experience,
 * and reward claims tracked per level and per challenge quest.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Common
{
    public interface IBattlePassDataContainer
    {
        int GetPeriodId();
        void SetPeriod(int id);

        int GetChallangeQuestGroupIndex();
        void SetChallangeQuestGroupIndex(int index);

        bool IsUpgraded();
        void SetUpgraded();

        int GetExp();
        void SetExp(int exp);

        /// <summary>
        /// Reward state is addressed by level together with the isUpgrade flag; the setter takes
        /// the same pair.
        /// </summary>
        bool IsRewardBalanced(int level, bool isUpgrade);
        void SetRewardBalanced(int level, bool isUpgrade);

        int GetChallangeQuestCompletedCount();
        void SetChallangeQuestCompleted(int totalChallangeQuestIndex);
        bool IsChallangeQuestCompleted(int totalChallangeQuestIndex);

        bool IsChallangeQuestAccRewardBalanced(int rewardIndex);
        void SetChallangeQuestAccRewardBalanced(int rewardIndex);
    }
}
