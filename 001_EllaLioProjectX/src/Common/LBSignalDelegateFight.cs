using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A delegated fight. After the experience come the NPC monsters to beat, then the monster
    /// teams, each list as a count followed by that many ids:
    /// exp, monsterCount, monster..., teamCount, team....
    /// </summary>
    public class LBSignalDelegateFight : LBSignalDelegateBase
    {
        public LBSignalDelegateFight(SignalInfo info)
            : base(info)
        {
        }

        public List<int> GetNpcMonsterList()
        {
            return GetParamList(1);
        }

        public List<int> GetMonsterTeamList()
        {
            return GetParamList(2 + GetParam(1));
        }

        /// <summary>
        /// The bind money the fight's monsters drop, summed over the signal config's bound
        /// currency drops of that currency.
        /// </summary>
        public int GetExpectBindMoneyReward()
        {
            int reward = 0;
            if (m_confInfo == null || m_confInfo.MonsterDropInfo == null)
            {
                return reward;
            }
            foreach (SignalInfoMonsterDropInfo dropInfo in m_confInfo.MonsterDropInfo)
            {
                if (dropInfo.Type == StoreItemType.StoreItemType_Currency && dropInfo.IsBind
                    && dropInfo.Id == (int)CurrencyType.CurrencyType_BindMoney)
                {
                    reward += dropInfo.Count;
                }
            }
            return reward;
        }

        private List<int> GetParamList(int countIndex)
        {
            int count = GetParam(countIndex);
            List<int> list = new List<int>(count);
            for (int i = 1; i <= count; ++i)
            {
                list.Add(GetParam(countIndex + i));
            }
            return list;
        }
    }
}
