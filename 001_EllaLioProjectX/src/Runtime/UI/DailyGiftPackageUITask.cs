/*
 * Defines the daily variant of the weekly gift package screen. It reuses the weekly prefab and the
 * WeeklyGiftPackageUIController, and changes only the layer name, the package source and the
 * sold-out tip. StartTaskWithPrepare opens it through UIManager in a preparing state.
 * UpdateDataCache then fills the package list and reset time that the inherited weekly logic
 * reads.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DailyGiftPackageUITask : WeelyGiftPackageUITask
    {
        /// <summary>
        /// The layer name is the key that m_uiCtrlDescArray's m_attachLayerName uses to find this
        /// layer. The resource path still points at the weekly prefab, so both screens share one
        /// layout.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "DailyGiftPackageGroupUIprefab",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BlackMarket/WeeklyGiftPackage/WeeklyGiftPackageGroupUIprefab.prefab",
                m_isUILayer = true
            },
        };

        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "DailyGiftPackageGroupUIprefab",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WeeklyGiftPackageUIController"),
                m_ctrlName = "WeeklyGiftPackageUIController"
            }
        };

        public DailyGiftPackageUITask(string name) : base(name)
        {

        }

        /// <summary>
        /// Builds the intent from the class name, which is how UIManager identifies this task. Both
        /// flags are set to true before the prepare pipeline starts, so the screen starts hidden
        /// and plays its animation immediately.
        /// </summary>
        public static void StartTaskWithPrepare(Action<bool> onPrepareEnd, Action onResLoadEnd = null, Action<bool> onPipelineEnd = null)
        {
            var intent = new UIIntentCustom(typeof(DailyGiftPackageUITask).Name, null);
            intent.SetParam(ParamKeyIsHide, true);
            intent.SetParam(ParamKeyIsPlayAniImmedite, true);
            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, false, onPipelineEnd, onResLoadEnd);
        }

        protected override void UpdateDataCache()
        {
            m_giftPackageList = LBGiftPackageClient.GetDailyRechargeGiftPackageList();
            // Sorts by UIPriority from highest to lowest, then by id from lowest to highest.
            // Priorities 3 and 1 put the priority-3 package first. With equal priorities, ids 4
            // and 7 put id 4 first.
            m_giftPackageList.Sort((a,b)=>
            {
                if (a.m_confInfo.UIPriority != b.m_confInfo.UIPriority)
                {
                    return b.m_confInfo.UIPriority - a.m_confInfo.UIPriority;
                }
                return a.m_readonlyInfo.m_id - b.m_readonlyInfo.m_id;
            });
            // The reset time is five seconds after the next daily refresh, so a refresh check is
            // less likely to run before the new list exists.
            m_packageResetTime = PlayerCtx.m_nextDailyRefreshTime.AddSeconds(5);
        }

        protected override void NotifyGiftPackageSellOut()
        {
            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BlackMarket_Daily_PackageSoldOut);
        }
        protected override LayerDesc[] LayerDescArray => m_layerDescArray;
        protected override UIControllerDesc[] UICtrlDescArray => m_uiCtrlDescArray;
    }
}
