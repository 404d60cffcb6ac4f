/*
 * One log row for a purchase or cargo order: log type, item type, config id and count, solar
 * system and time.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildTradePurchaseOrderTransportLogInfo
    {
        public GuildTradePurchaseOrderTransportLogType m_logType;
        public StoreItemType m_itemType;
        public int m_itemConfigId;
        public int m_itemCount;
        public int m_solarSystemId;
        public DateTime m_time;
    }
}
