/*
 * Client access to the currency log, with a getter for the log list and a refresh that supplies
 * it.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildCurrencyLogClient : IGuildCurrencyLogBase
    {
        List<GuildCurrencyLogInfo> GetGuildCurrencyLogList();

        void RefreshGuildCurrencyLogList(List<GuildCurrencyLogInfo> list);
    }
}
