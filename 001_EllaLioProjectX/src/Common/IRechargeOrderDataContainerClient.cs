/*
 * Adds a client-side replacement of the whole order list with its version.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IRechargeOrderDataContainerClient : IRechargeOrderDataContainer
    {
        void RefreshAllData(List<RechargeOrderInfo> orderList, int version);
    }
}
