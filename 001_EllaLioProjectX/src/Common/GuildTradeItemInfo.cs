/*
 * Pricing bounds for one tradeable item: item type, config id, base price, and max and min price.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class GuildTradeItemInfo
    {
        public StoreItemType m_itemType;
        public int m_configId;
        public long m_basePrice;
        public long m_maxPrice;
        public long m_minPrice;
    }
}
