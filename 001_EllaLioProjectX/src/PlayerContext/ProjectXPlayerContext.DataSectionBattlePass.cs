namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        public partial class DataSectionBattlePass
        {
            public void SetChallangeQuestGroupIndex(int index)
            {
                m_challangeQuestGroupIndex = index;
                SetDirty();
            }

            /// <summary>
            /// Each level has one reward on the plain track and one on the upgraded track.
            /// </summary>
            public bool IsRewardBalanced(int level, bool isUpgrade)
            {
                return (isUpgrade ? m_upgradedRewardBalanced : m_rewardBalanced).GetValue(level);
            }

            public void SetRewardBalanced(int level, bool isUpgrade)
            {
                (isUpgrade ? m_upgradedRewardBalanced : m_rewardBalanced).SetValue(level, true);
                SetDirty();
            }

            public int GetChallangeQuestCompletedCount()
            {
                return m_challangeQuestCompleteCount;
            }

            /// <summary>
            /// A quest counts once: completing it again leaves the count as it is.
            /// </summary>
            public void SetChallangeQuestCompleted(int totalChallangeQuestIndex)
            {
                if (m_challangeQuestCompleted.GetValue(totalChallangeQuestIndex))
                {
                    return;
                }
                m_challangeQuestCompleted.SetValue(totalChallangeQuestIndex, true);
                m_challangeQuestCompleteCount++;
                SetDirty();
            }

            public bool IsChallangeQuestCompleted(int totalChallangeQuestIndex)
            {
                return m_challangeQuestCompleted.GetValue(totalChallangeQuestIndex);
            }

            /// <summary>
            /// The accumulated rewards taken are the bits of one int, bit n for reward n.
            /// </summary>
            public bool IsChallangeQuestAccRewardBalanced(int rewardIndex)
            {
                return (m_challangeQuestAccRewardBalanced & (1 << rewardIndex)) != 0;
            }

            public void SetChallangeQuestAccRewardBalanced(int rewardIndex)
            {
                m_challangeQuestAccRewardBalanced |= 1 << rewardIndex;
                SetDirty();
            }
        }
    }
}
