using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// Bits that a bit set read from the server can hold at least; a longer list raises it.
        /// </summary>
        private const int BitArrayExDefaultMaxSize = 65535;

        /// <summary>
        /// Builds a bit set from the server's packed form: each ulong carries 64 bits, least
        /// significant first, so bit i of element k is index k * 64 + i.
        /// </summary>
        public static BitArrayEx Convert2BitArrayEx(List<ulong> proBits)
        {
            int bitCount = proBits == null ? 0 : proBits.Count * 64;
            BitArrayEx bitArray = new BitArrayEx(Math.Max(BitArrayExDefaultMaxSize, bitCount));
            if (proBits == null)
            {
                return bitArray;
            }
            for (int k = 0; k < proBits.Count; k++)
            {
                ulong unit = proBits[k];
                for (int i = 0; unit != 0; i++, unit >>= 1)
                {
                    if ((unit & 1UL) != 0)
                    {
                        bitArray.SetValue(k * 64 + i, true);
                    }
                }
            }
            return bitArray;
        }

        public static TradeNpcShopItemInfo Convert2TradeNpcShopItemInfo(ProTradeNpcShopItemInfo proInfo)
        {
            return new TradeNpcShopItemInfo
            {
                m_tradeItemId = proInfo.TradeItemId,
                m_price = proInfo.Price
            };
        }

        public static GuildDynamicInfo Convert2GuildDynamicInfo(ProGuildDynamicInfo proInfo)
        {
            return new GuildDynamicInfo
            {
                m_seq = proInfo.Seq,
                m_contribution = proInfo.Contribution,
                m_contributionCurrWeek = proInfo.ContributionCurrWeek,
                m_donateTradeMoneyToday = proInfo.DonateTradeMoneyToday,
                m_compensationDonateToday = proInfo.CompensationDonateToday,
                m_guildEvaluateScore = proInfo.GuildEvaluateScore
            };
        }
    }
}
