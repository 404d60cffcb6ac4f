/*
 * Applies server results to the client's battle pass state, which is held in the base class and
 * its m_dc store. Refresh notices switch the period and the challenge quest group and fire a
 * change event. Other handlers record the upgrade and experience, mark level rewards and
 * accumulated challenge rewards as balanced, and turn bought levels into experience. The query
 * methods scan the same state to tell whether any reward is still unbalanced and which accumulated
 * reward comes next.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockBattlePassClient : LogicBlockBattlePassBase
    {
        public LogicBlockBattlePassClient() : base()
        {
        }

        public void OnBattlePassRefresh(int periodId, int challangeGroupIndex)
        {
            // Both current values are read before any write, so the second test still compares
            // against the old period. For example, with stored period 3 and group 1, a notice of
            // (3, 2) only resets the group, while (4, 1) reloads the period config and also resets
            // the group.
            int currPeriod = m_dc.GetPeriodId();
            int currChallangeGroupIndex = m_dc.GetChallangeQuestGroupIndex();
            if (currPeriod != periodId)
            {
                m_dc.SetPeriod(periodId);
                ConfigDataBattlePassPeriodInfo periodConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataBattlePassPeriodInfo(periodId);
                SetGlobalPeriod(periodConf);
            }

            if (currPeriod != periodId || currChallangeGroupIndex != challangeGroupIndex)
            {
                ClearProcessingChallangeQuestGroup();
                m_dc.SetChallangeQuestGroupIndex(challangeGroupIndex);
                FireEventOnChallangeQuestGroupChange(periodId, challangeGroupIndex);
            }
        }
        
        public void OnRmbUpgrade(bool isPackage, int exp)
        {
            SetUpgrade(isPackage);
            m_dc.SetExp(exp);
        }

        public void OnLevelRewardBalance(int level, bool isUpgrade)
        {
            SetRewardBalanced(level, isUpgrade);
        }

        public void OnAllLevelRewardBalance()
        {
            // Marks each level from 0 up to and including the current level as balanced on the
            // normal track, then on the upgraded track only if upgraded. Levels already balanced
            // are skipped.
            for (int level = 0; level <= GetLevel(); level++)
            {
                if(IsLevelRewardBalanced(level, false))
                {
                    continue;
                }
                SetRewardBalanced(level, false);
            }

            if(!IsUpgraded())
            {
                return;
            }

            for (int level = 0; level <= GetLevel(); level++)
            {
                if(IsLevelRewardBalanced(level, true))
                {
                    continue;
                }
                SetRewardBalanced(level, true);
            }
        }

        public void OnLevelPurchase(int buyLevel)
        {
            // Bought levels become experience: with m_levelExp at 1000, buying 3 levels adds 3000
            // through OnAddExp.
            OnAddExp(m_levelExp * buyLevel);
        }

        public void OnChallangeQuestAccRewardBalance(int accRewardIndex)
        {
            SetChallangeQuestAccRewardBalanced(accRewardIndex);
        }

        /// <summary>
        /// Checks in the same order and over the same range as OnAllLevelRewardBalance, so it
        /// returns true exactly when that method would mark something.
        /// </summary>
        public bool HasAnyLevelReward2Balance()
        {
            for (int level = 0; level <= GetLevel(); level++)
            {
                if (IsLevelRewardBalanced(level, false) == false)
                {
                    return true;
                }
            }

            if (IsUpgraded() == false)
            {
                return false;
            }

            for (int level = 0; level <= GetLevel(); level++)
            {
                if (IsLevelRewardBalanced(level, true) == false)
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasAnyChallangeQuestAccReward2Balance()
        {
            if (m_challengeQuestAccRewardConfList == null)
            {
                return false;
            }

            for (int i = 0; i < m_challengeQuestAccRewardConfList.Length; i++)
            {
                if (IsChallangeQuestAccRewardBalanced(i) == false)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the index of the first unbalanced accumulated reward, or -1 when the config list
        /// is null or every entry is balanced.
        /// </summary>
        public int GetCurrChallangeQuestAccRewardIndex()
        {
            if (m_challengeQuestAccRewardConfList == null)
            {
                return -1;
            }

            for (int i = 0; i < m_challengeQuestAccRewardConfList.Length; i++)
            {
                if (IsChallangeQuestAccRewardBalanced(i) == false)
                {
                    return i;
                }
            }  

            return -1;
        }
    }
}
