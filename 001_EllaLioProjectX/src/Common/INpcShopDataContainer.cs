/*
 * Declares per-shop-item sale count records, stored as id and count pairs, with lookup by shop
 * item id, update and a full clear.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface INpcShopDataContainer
    {
        List<KeyValuePair<int, int>> GetSaleCountLimitRecord();
        int GetSaleCountLimitRecordByShopItemId(int shopItemId);
        void UpdateSaleCountLimitRecord(int shopItemId, int count);
        void ClearSaleCountLimitRecord();
    }
}
