/*
 * Declares a ship's item store: list, add, remove, and an update that sets a count and an optional
 * freezing flag (false by default) on an entry.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IShipItemStoreDataContainer
    {
        List<ShipStoreItemInfo> GetShipStoreItemList();
        void UpdataShipStoreItem(ShipStoreItemInfo shipItemInfo, int count, bool isFreezing = false);
        void AddShipStoreItem(ShipStoreItemInfo shipItemInfo);
        void RemoveShipStoreItem(ShipStoreItemInfo shipItemInfo);
    }
}
