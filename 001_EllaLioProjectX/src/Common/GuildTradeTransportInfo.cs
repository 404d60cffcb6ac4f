/*
 * A guild trade cargo order: its origin guild, solar system and port level; the item, count and
 * price; the purchase order and guild it serves; the start time, jump progress and current solar
 * system; ship shield and armor percent; and a version.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildTradeTransportInfo
    {
        public ulong m_instanceId;

        public int m_solarSystemId;
        public GuildSimplestInfo m_guildInfo;
        public int m_tradePortLevel;

        public int m_configId;
        public StoreItemType m_itemType;
        public int m_count;
        public long m_price;

        public ulong m_purchaseInstanceId;
        public int m_purchaseSolarSystemId;
        public GuildSimplestInfo m_purchaseGuildInfo;

        public DateTime m_startTime;

        public int m_currJumpDist;
        public int m_totalJumpDist;

        public int m_currSolarSystem;

        public float m_currShipShieldPercent;
        public float m_currShipArmorPercent;

        public ushort m_version;
    }
}
