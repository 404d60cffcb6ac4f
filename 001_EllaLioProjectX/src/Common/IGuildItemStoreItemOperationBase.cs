/*
 * Declares lookups that return an LBStoreItem by item type plus config id, by instance id or by
 * store index, plus the full item list.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildItemStoreItemOperationBase
    {
        LBStoreItem GetItemInfoByItemId(StoreItemType type, int configId);

        LBStoreItem GetItemInfoByItemInsId(ulong instanceId);

        LBStoreItem GetItemInfoByIndex(int index);

        List<LBStoreItem> GetGuildStoreItemInfoList();
    }
}
