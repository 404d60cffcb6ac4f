/*
 * Recommended-package variant of the gift-package view: it stores the package list and resources
 * in inherited fields and refills the inherited looping scroll view with a single cell.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;


using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class SpecialGiftPackageRecommendUIController : SpecialGiftPackageUIController
    {
        [AutoBind("./BgButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BgButton;

        public void UpdateRecommendGiftPackageItem(List<LBRechargeGiftPackage> giftPackageList, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_giftPackageList = giftPackageList;
            m_resDict = resDict;
            // The scroll view always shows exactly one cell, however many packages the list holds.
            PackageItemScollView.totalCount = 1;
            PackageItemScollView.RefillCells(0);
        }
    }
}
