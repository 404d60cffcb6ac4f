/*
 * Declares guild production line logic: validators for starting, cancelling, speeding up and
 * completing a line, unlock checks for produce templetes, real-cost calculators, and line storage
 * with a data version. Each Check method returns a bool with the reason in an out errCode. Lines
 * are keyed by a 64-bit line id throughout.
 */
using ProtoBuf;
using EllaLio.ConfigData;
using System.Collections.Generic;
using System;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildProductionBase
    {
        /// <summary>
        /// Start is the only check that also outputs costs: trade money, time and a CostInfo list,
        /// all for the requested produceCount.
        /// </summary>
        bool CheckProductionLineStart(UInt64 lineId, Int32 templeteId, Int32 produceCount, out Int32 errCode,
                                      out UInt64 moneyCost, out Int32 timeCost, out List<CostInfo> costList);

        bool CheckProductionLineCancel(UInt64 lineId, System.DateTime currTime, out Int32 errCode);

        /// <summary>
        /// The caller passes its current trade money and the chosen speed-up level, and the trade
        /// money the speed-up costs is returned in costTradeMoney.
        /// </summary>
        bool CheckProductionLineSpeedUpByTradeMoney(UInt64 lineId, Int32 speedUpLevel, UInt64 currTradeMoney,
                                                    System.DateTime currTime,
                                                    out Int32 errCode, out Int32 costTradeMoney);

        bool CheckProductionLineComplete(UInt64 lineId, System.DateTime currTime, out Int32 errCode);

        bool CheckProduceTempleteUnlockCondition(ConfigDataGuildProduceTempleteInfo confInfo, out Int32 errCode);

        /// <summary>
        /// Returns an Int32 tied to the sovereign galaxy count condition of the given templete
        /// config.
        /// </summary>
        Int32 CheckProduceTempleteUnlockCondition_SovereignGalaxyCount(ConfigDataGuildProduceTempleteInfo confInfo);

        /// <summary>
        /// The three Calc methods each turn a configured money, item or time cost into a real cost
        /// for a solar system, production category and count.
        /// </summary>
        UInt64 CalcGuildProductionTradeMoneyRealCost(Int32 solarSystemId, GuildProduceCategory category,
                                                     UInt64 configMoneyCost, Int32 count);

        List<CostInfo> CalcGuidProductionItemRealCost(Int32 solarSystemId, GuildProduceCategory category,
                                                      List<CostInfo> configItemCostList, Int32 count);

        Int32 CalcGuildProductionTimeRealCost(Int32 solarSystemId, GuildProduceCategory category, Int32 configTime,
                                              Int32 count);

        List<GuildProductionLineInfo> GetGuildProductionLineList();

        GuildProductionLineInfo GetGuildProductionLineById(UInt64 lineId);

        bool AddGuildProductionLine(GuildProductionLineInfo lineInfo);

        bool RemoveGuildProductionLine(UInt64 lineId);

        void UpdateGuildProductionLine(GuildProductionLineInfo info);

        void ClearGuildProductionLineData(UInt64 lineId);

        /// <summary>
        /// Takes an int reduceTime to apply to the given line's speed-up time.
        /// </summary>
        void UpdateProductionLineSpeedUpTime(UInt64 lineId, int reduceTime);

        /// <summary>
        /// Checks a caller-held UInt32 version against the stored data, alongside a getter for the
        /// current version.
        /// </summary>
        bool CheckGuildProductionDataVersion(UInt32 version);

        uint GetGuildProductionDataVersion();
    }
}
