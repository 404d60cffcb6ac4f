/*
 * Declares recharge order storage keyed by a 64-bit order instance id, with add, remove, full list
 * and list version.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IRechargeOrderDataContainer
    {
        RechargeOrderInfo GetRechargeOrder(UInt64 orderInstanceId);
        void AddRechargeOrder(RechargeOrderInfo order);
        void RemoveRechargeOrder(ulong orderInstanceId);
        List<RechargeOrderInfo> GetRechargeOrderList();
        int GetRechargeOrderListVersion();
    }
}
