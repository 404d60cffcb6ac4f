/*
 * Adds a client-side replacement of the whole item list with its version.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IRechargeItemDataContainerClient : IRechargeItemDataContainer
    {
        void RefreshAllData(List<RechargeItemInfo> itemList, int version);
    }
}
