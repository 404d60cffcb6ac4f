using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's wallet balances: trade money, information points and tactical points.
    /// </summary>
    [Serializable]
    public class GuildCurrencyInfo
    {
        public ulong m_tradeMoney;
        public ulong m_informationPoint;
        public ulong m_tacticalPoint;
    }
}
