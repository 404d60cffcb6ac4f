/*
 * Names an item by pairing its store item type with its config id.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public struct SimpleItemInfo
    {
        public StoreItemType m_itemType;

        public int m_id;
    }
}
