/*
 * Declares recharge item storage keyed by item id, with add, a bought flag (true by default) and a
 * list version.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IRechargeItemDataContainer
    {
        List<RechargeItemInfo> GetRechargeItemList();
        RechargeItemInfo GetRechargeItem(int itemId);
        void AddRechargeItem(RechargeItemInfo item);
        int GetRechargeItemListVersion();
        void SetRechargeItemBought(int itemId, bool isBought = true);
    }
}
