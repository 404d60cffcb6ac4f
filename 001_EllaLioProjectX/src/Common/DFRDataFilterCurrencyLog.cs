namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The filter of a guild's currency log: the guild and the log types its flag selects. Two
    /// filters with the same guild and flag share one key, and so one cached result.
    /// </summary>
    public class DFRDataFilterCurrencyLog : IDFRDataFilter
    {
        private readonly uint m_guildId;
        private readonly int m_filterFlag;

        public DFRDataFilterCurrencyLog(uint guildId, int filterFlag)
        {
            m_guildId = guildId;
            m_filterFlag = filterFlag;
        }

        public string GetStringKey()
        {
            return string.Format("GuildCurrencyLog_{0}_{1}", m_guildId, m_filterFlag);
        }
    }
}
