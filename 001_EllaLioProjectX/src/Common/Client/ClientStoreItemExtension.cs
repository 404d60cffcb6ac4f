using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// ClientStoreItemBaseHelper's item lookups called on the item type, the item or its config.
    /// </summary>
    public static class ClientStoreItemExtension
    {
        public static object GetItemConfigData(this StoreItemType itemType, int configId)
        {
            return ClientStoreItemBaseHelper.GetItemConfigData(itemType, configId);
        }

        public static int GetItemConfigId(this StoreItemType itemType, object confInfo)
        {
            return ClientStoreItemBaseHelper.GetItemConfigId(itemType, confInfo);
        }

        public static string GetItemNameStringKey(this StoreItemType itemType, object confInfo)
        {
            return ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, confInfo);
        }

        public static ShipSizeType GetItemSizeType(this StoreItemType itemType, object confInfo)
        {
            return ClientStoreItemBaseHelper.GetItemSizeType(itemType, confInfo);
        }

        public static int GetNpcShopItemTypeFromItemTypeInfo(this StoreItemType itemType, int configId)
        {
            return ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(itemType, configId);
        }

        public static string GetItemIconResFullPath(this ILBStoreItemClient item)
        {
            return ClientStoreItemBaseHelper.GetItemIconResFullPath(item);
        }

        public static bool IsItemHasDetailInfo(this ILBStoreItemClient item)
        {
            return ClientStoreItemBaseHelper.IsItemHasDetailInfo(item);
        }

        public static RankType GetItemRankLevel(this ILBStoreItemClient item)
        {
            return ClientStoreItemBaseHelper.GetItemRankLevel(item);
        }

        /// <summary>
        /// The rank of an item from its config row (any item config type).
        /// </summary>
        public static RankType GetItemRankLevel(this object configInfo)
        {
            return ClientStoreItemBaseHelper.GetItemRankLevel(configInfo);
        }

        /// <summary>
        /// The sub-rank of an item from its config row (any item config type).
        /// </summary>
        public static SubRankType GetItemSubRankLevel(this object configInfo)
        {
            return ClientStoreItemBaseHelper.GetItemSubRankLevel(configInfo);
        }
    }
}
