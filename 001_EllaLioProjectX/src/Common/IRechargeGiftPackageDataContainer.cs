/*
 * Declares recharge gift package storage keyed by package id, with add, remove, a per-package
 * current-cycle buy count and a list version number.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IRechargeGiftPackageDataContainer
    {
        List<RechargeGiftPackageInfo> GetRechargeGiftPackageList();
        RechargeGiftPackageInfo GetRechargeGiftPackage(int giftPackageId);
        void RechargeGiftPackageAdd(RechargeGiftPackageInfo giftPackage);
        void RechargeGiftPackageRemove(int giftPackageId);
        void SetGiftPackageCurrCycleBuyCount(int giftPackageId, int buyCount);
        int GetRechargeGiftPackageListVersion();
    }
}
