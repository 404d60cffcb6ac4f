/*
 * Declares the list, add, update and cancel subset of purchase order access, where update and
 * cancel report success as a bool.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildPurchaseOrderBase
    {
        List<GuildPurchaseOrderInfo> GetGuildPurchaseOrderListInfo();
        void AddGuildPurchaseOrder(GuildPurchaseOrderInfo info);
        bool UpdateGuildPurchaseOrder(GuildPurchaseOrderInfo info);
        Boolean CancelGuildPurchaseOrder(UInt64 orderInstanceId);
    }
}
