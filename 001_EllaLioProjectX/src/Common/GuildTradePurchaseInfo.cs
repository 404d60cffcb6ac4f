/*
 * A guild trade purchase: instance id, solar system, the item by config id and type, count, price,
 * the buying guild and a version.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildTradePurchaseInfo
    {
        public ulong m_instanceId;

        public int m_solarSystemId;

        public int m_configId;
        public StoreItemType m_itemType;
        public int m_count;
        public long m_price;

        public GuildSimplestInfo m_guildInfo;

        public ushort m_version;
    }
}
