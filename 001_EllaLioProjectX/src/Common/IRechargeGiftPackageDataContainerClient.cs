/*
 * Adds a client-side replacement of the whole gift package list together with its version.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IRechargeGiftPackageDataContainerClient : IRechargeGiftPackageDataContainer
    {
        void RefreshAllData(List<RechargeGiftPackageInfo> giftPackageList, int version);
    }
}
