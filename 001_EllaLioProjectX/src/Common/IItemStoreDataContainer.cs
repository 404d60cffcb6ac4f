/*
 * Declares item store storage: entries by index, an empty-entry factory, and four update overloads
 * that change the whole entry, the count, the deleted flag or the flag bits. Freezing times are
 * kept per item type and item id. GetAllFreezingItem exposes them as a map from type to a map from
 * id to time.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IItemStoreDataContainer
    {
        List<StoreItemInfo> GetStoreItemInfoList();

        StoreItemInfo GetStoreItemInfoByIndex(int index);

        StoreItemInfo CreateEmptyStoreItemInfo();

        void UpdateStoreItemInfo(int itemIndex, ItemInfo itemInfo, bool isDeleted, uint flag);

        void UpdateStoreItemInfo(int itemIndex, int count);

        void UpdateStoreItemInfo(int itemIndex, bool isDeleted);

        void UpdateStoreItemInfo(int itemIndex, uint flag);

        void UpdateItemFreezingTime(StoreItemType itemType, int itemId, DateTime itemFreezingTime);

        DateTime GetItemFreezingTime(StoreItemType itemType, int itemId);

        void RemoveItemFreezingTime(StoreItemType itemType, int itemId);

        Dictionary<StoreItemType, Dictionary<int, DateTime>> GetAllFreezingItem();
    }
}
