/*
 * Client guild currency-log component that keeps the log list in its own field instead of the data
 * container, and replaces its contents whenever a new list arrives.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class GuildCompCurrencyLogClient : GuildCompCurrencyLogBase, IGuildCompCurrencyLogClient, IGuildCompCurrencyLogBase, IGuildCurrencyLogClient, IGuildCurrencyLogBase
    {
        private readonly List<GuildCurrencyLogInfo> m_GuildCurrencyLogInfoList;

        public GuildCompCurrencyLogClient(IGuildClientCompOwner owner) : base(owner)
        {
            this.m_GuildCurrencyLogInfoList = new List<GuildCurrencyLogInfo>();
        }

        public List<GuildCurrencyLogInfo> GetGuildCurrencyLogList()
        {
            // Hands out the live list, not a copy, so callers see later refreshes.
            return this.m_GuildCurrencyLogInfoList;
        }

        public void RefreshGuildCurrencyLogList(List<GuildCurrencyLogInfo> list)
        {
            // Cleared and refilled in place so that the same list instance stays valid for anyone
            // holding it.
            this.m_GuildCurrencyLogInfoList.Clear();
            this.m_GuildCurrencyLogInfoList.AddRange(list);
        }
    }
}
