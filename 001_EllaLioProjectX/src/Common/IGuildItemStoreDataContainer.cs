/*
 * Declares raw storage of guild store items: the full list, lookup by index, creation of an empty
 * entry, and three update overloads addressed by item index. The overloads change the whole entry
 * (item, deleted flag and flag bits), only the count, or only the deleted flag.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildItemStoreDataContainer
    {
        List<GuildStoreItemListInfo> GetGuildStoreItemInfoList();

        GuildStoreItemInfo GetGuildStoreItemInfoByIndex(int index);

        GuildStoreItemInfo CreateEmptyGuildStoreItemInfo();

        void UpdateGuildStoreItemInfo(int itemIndex, ItemInfo itemInfo, bool isDeleted, uint flag);

        void UpdateGuildStoreItemInfo(int itemIndex, int count);

        void UpdateGuildStoreItemInfo(int itemIndex, bool isDeleted);
    }
}
