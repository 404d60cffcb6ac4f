/*
 * Declares storage for guild purchase orders keyed by a 64-bit instance id: list, add, update,
 * cancel, modify and partial completion. Modify and partial completion also take a
 * GuildPurchaseLogInfo entry.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildPurchaseDataContainer
    {
        List<GuildPurchaseOrderInfo> GetGuildPurchaseOrderListInfo();
        void AddGuildPurchaseOrder(GuildPurchaseOrderInfo info);
        bool UpdateGuildPurchaseOrder(GuildPurchaseOrderInfo info);
        Boolean CancelGuildPurchaseOrder(UInt64 orderInstanceId);

        bool ModifyGuildPurchaseOrder(ulong instanceId, long itemCount, GuildPurchaseLogInfo log);
        void AccomplishPartialGuildPurchaseOrder(ulong instanceId, long num, GuildPurchaseLogInfo log);

        /// <summary>
        /// Returns a bool and writes the order count into num; since num is ref, the caller must
        /// initialize it before the call.
        /// </summary>
        bool GetSingleOrderNums(ulong instanceId, ref long num);
        GuildPurchaseOrderInfo GetGuildPurchaseOrderByInstanceId(ulong orderInstanceId);
    }
}
