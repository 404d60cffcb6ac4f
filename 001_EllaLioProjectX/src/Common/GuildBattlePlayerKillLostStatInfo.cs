/*
 * Per-player kill and loss statistics for a guild battle that sort themselves: highest inflicted
 * loss first, then most kills, then least own loss. A static filter keeps only entries with a
 * non-zero kill count.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildBattlePlayerKillLostStatInfo : IComparable<GuildBattlePlayerKillLostStatInfo>
    {
        public GuildBattleGroupType m_groupType;
        public PlayerSimplestInfo m_playerInfo;
        public int m_killingCount;
        public double m_selfLostBindMoney;
        public double m_killingLostBindMoney;

        public int CompareTo(GuildBattlePlayerKillLostStatInfo other)
        {
            if (object.ReferenceEquals(this, other))
                return 0;

            // A null other counts as smaller, so nulls sort to the front of an ascending sort.
            if (object.ReferenceEquals(null, other))
                return 1;

            // The arguments are reversed to sort descending: A with 500 inflicted against B with
            // 300 gives 300.CompareTo(500) < 0, so A comes first.
            int cmpResult = other.m_killingLostBindMoney.CompareTo(this.m_killingLostBindMoney);
            if (cmpResult != 0)
                return cmpResult;

            // An equal inflicted loss falls back to kill count, also descending.
            int cmpResult2 = other.m_killingCount.CompareTo(this.m_killingCount);
            if (cmpResult2 != 0)
                return cmpResult2;

            // The last tie-break is ascending: with own losses of 100 and 200, the player with 100
            // comes first.
            return this.m_selfLostBindMoney.CompareTo(other.m_selfLostBindMoney);
        }

        /// <summary>
        /// Matches the Predicate&lt;T&gt; shape, so it can be passed to FindAll or RemoveAll; a
        /// null element throws here.
        /// </summary>
        public static bool Predicate4NonZeroKillCount(GuildBattlePlayerKillLostStatInfo info)
        {
            return info.m_killingCount != 0;
        }
    }
}
