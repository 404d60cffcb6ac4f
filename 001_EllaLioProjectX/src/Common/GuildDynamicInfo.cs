using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A member's running figures in the guild: contribution, today's donations, and m_seq, the
    /// server's sequence for this record.
    /// </summary>
    [Serializable]
    public class GuildDynamicInfo
    {
        public uint m_seq;
        public long m_contribution;
        public long m_contributionCurrWeek;
        public ulong m_donateTradeMoneyToday;
        public int m_compensationDonateToday;
        public int m_guildEvaluateScore;
        // The information points the guild gathered this week.
        public long m_informationPointCurrWeek;
    }
}
