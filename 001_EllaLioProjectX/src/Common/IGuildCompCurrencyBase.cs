/*
 * Guild currency component: reads trade money, information points and tactical points as UInt64
 * and changes each by a signed Int64 amount, so negative amounts can be passed.
 */
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildCompCurrencyBase : IGuildCurrencyBase
    {
        UInt64 GetTradeMoney();
        UInt64 GetInformationPoint();
        UInt64 GetTacticalPoint();

        /// <summary>
        /// Subscribers receive a log type, two strings, an Int64, a UInt64 and an Int32.
        /// </summary>
        event Action<GuildCurrencyLogType, string, Int64, UInt64, Int32, string> EventOnCurrencyChange;

        /// <summary>
        /// Only addValue is required; the log type defaults to GuildCurrencyLogType_Invalid, the
        /// strings to empty and param to 0.
        /// </summary>
        void ModifyGuildTradeMoney(Int64 addValue, GuildCurrencyLogType type = GuildCurrencyLogType.GuildCurrencyLogType_Invalid, string playerName = "", Int32 param = 0, string gameUserId = "");
        void ModifyGuildInformationPoint(Int64 addValue, GuildCurrencyLogType type = GuildCurrencyLogType.GuildCurrencyLogType_Invalid, string playerName = "", Int32 param = 0, string gameUserId = "");
        void ModifyGuildTacticalPoint(Int64 addValue, GuildCurrencyLogType type = GuildCurrencyLogType.GuildCurrencyLogType_Invalid, string playerName = "", Int32 param = 0, string gameUserId = "");
    }
}
