/*
 * Declares recommend marks on store items, identified by item type, config id and bind state.
 * Marks are added by those three keys but removed or set visited by passing the mark object
 * itself.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IItemStoreRecommendMarkDataContainer
    {
        List<StoreItemRecommendMarkInfo> GetStoreItemRecommendMarkInfos();
        StoreItemRecommendMarkInfo GetStoreItemRecommendMarkInfo(StoreItemType itemType, Int32 configId, bool isBind);

        void AddStoreItemRecommendMarkInfo(StoreItemType itemType, int configId, bool isBind);
        void RemoveStoreItemRecommendMarkInfo(StoreItemRecommendMarkInfo markInfo);
        void SetRecommendMarkInfoVisited(StoreItemRecommendMarkInfo markInfo);
    }
}
