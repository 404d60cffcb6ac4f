using System.Collections.Generic;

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
