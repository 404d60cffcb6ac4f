/*
 * Client purchase order updates: update the order list from protocol list items, add a created
 * order, modify or cancel an order by instance id, and commit a match for sale.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildPurchaseOrderClient : IGuildPurchaseOrderBase
    {
        void GuildPurchaseOrderListUpdate(List<ProGuildPurchaseOrderListItemInfo> orderList);

        void GuildPurchaseOrderCreate(GuildPurchaseOrderInfo order);

        void GuildPurchaseOrderModify(bool isCancel, ulong instanceId, GuildPurchaseOrderInfo modifyOrder);

        void GuildPurchaseOrderCommitForSale(GuildPurchaseOrderInfo matchInfo);
    }
}
