using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A signal that offers a quest. The quest is the signal's config id; its level follows the
    /// difficulty of the solar system it was found in, as for a processing quest without a fixed
    /// level. The signal's first value is a reward bonus in percent (an emergency signal pays
    /// more).
    /// </summary>
    public class LBSignalManualQuest : LBSignalManualBase
    {
        protected ConfigDataQuestInfo m_questInfo;

        public LBSignalManualQuest(SignalInfo info)
            : base(info)
        {
            m_questInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(info.m_configId);
        }

        public int GetQuestId()
        {
            return GetConfId();
        }

        public ConfigDataQuestInfo GetQuestInfo()
        {
            return m_questInfo;
        }

        public int GetQuestLevel()
        {
            int difficultLevel = CommonLogicUtil.GetSolarSystemDifficultLevel(GetSolarSystemId());
            return m_questInfo.LevelMulti + CommonLogicUtil.GetQuestLevelBySignalDifficult(difficultLevel);
        }

        public float GetQuestRewardBonusMulti()
        {
            return GetParam(0) / 100f;
        }

        /// <summary>
        /// The quest's rewards with the extra block for the quest's level added.
        /// </summary>
        public List<QuestRewardInfo> GetReward()
        {
            List<QuestRewardInfo> reward = m_questInfo.RewardList;
            ConfigDataQuestAdditionRewardInfo additionReward = LBProcessingQuestBase.GetQuestAdditionRewardConf(m_questInfo, GetQuestLevel());
            if (additionReward != null)
            {
                reward = LBProcessingQuestBase.CombineQuestRewardInfoList(reward, additionReward.RewardList);
            }
            return reward;
        }

        /// <summary>
        /// The random drop of the extra reward block for the quest's level, or 0 when there is
        /// none.
        /// </summary>
        public int GetRandomDropId()
        {
            ConfigDataQuestAdditionRewardInfo additionReward = LBProcessingQuestBase.GetQuestAdditionRewardConf(m_questInfo, GetQuestLevel());
            return additionReward != null ? additionReward.ItemDropInfoId : 0;
        }
    }
}
