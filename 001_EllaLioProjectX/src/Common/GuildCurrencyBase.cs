/*
 * Guild currency contracts: the logic side only reads the combined balances, while the data
 * container also reads and updates trade money, information points and tactical points one at a
 * time.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildCurrencyBase
    {
        GuildCurrencyInfo GetCurrencyInfo();
    }

    public interface IGuildCurrencyDataContainer
    {
        GuildCurrencyInfo GetCurrencyInfo();

        UInt64 GetTradeMoney();
        UInt64 GetInformationPoint();
        UInt64 GetTacticalPoint();

        void UpdateTradeMoney(UInt64 tradeMoney);
        void UpdateInformationPoint(UInt64 informationPoint);
        void UpdateTacticalPoint(UInt64 tacticalPoint);
    }
}
