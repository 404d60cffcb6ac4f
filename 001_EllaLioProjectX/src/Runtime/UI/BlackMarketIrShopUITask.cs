/*
 * Opens the black-market resource shop in its Ir-shop mode. The constructor builds one layer
 * description, which points at the shared resource-shop prefab, and two controller descriptions
 * attached to that layer. The overridden properties hand these arrays to the base task.
 * StartTaskWithPrepare builds an intent carrying the class name and ModeIrShop, sets the shop
 * category, hide and immediate-animation parameters, and hands it to the UI manager's prepare
 * pipeline.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.Utils;
using System;
using System.Reflection;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BlackMarketIrShopUITask : BlackMarketResourceShopUITask
    {
        /// <summary>
        /// Filled once in the constructor and returned as-is by LayerDescArray.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray;

        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

        public BlackMarketIrShopUITask(string name) : base(name)
        {
            m_layerDescArray = new UITaskBase.LayerDesc[]
            {
                new UITaskBase.LayerDesc
                {
                    m_layerName = "BlackMarketIrShopUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BlackMarket/BlackMarkResourceShopUIPrefab.prefab",
                    m_isUILayer = true
                }
            };
            m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
            {
                new UITaskBase.UIControllerDesc
                {
                    // Refers by name to the layer described above; the first controller sits at
                    // the layer root.
                    m_attachLayerName = "BlackMarketIrShopUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BlackMarketResourcesShopUIController"),
                    m_ctrlName = "BlackMarketResourcesShopUIController"
                },
                new UITaskBase.UIControllerDesc
                {
                    m_attachLayerName = "BlackMarketIrShopUILayer",
                    m_attachPath = "./ResourcesBuyItemInfoGroup",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BlackMarketResourcesShopItemInfoUIController"),
                    m_ctrlName = "BlackMarketResourcesShopItemInfoUIController"
                }
            };
        }

        public static void StartTaskWithPrepare(
          ResourceShopItemCategory category,
          Action<bool> onPrepareEnd,
          Action onResLoadEnd = null,
          Action<bool> onPipelineEnd = null)
        {
            // The task name comes from typeof(...).Name, so renaming the class changes the name
            // this intent carries.
            UIIntentCustom intent = new UIIntentCustom(typeof(BlackMarketIrShopUITask).Name, ModeIrShop);
            intent.SetParam(BlackMarketResourceShopUITask.ParamKeyShopCategory, category);
            intent.SetParam(BlackMarketResourceShopUITask.ParamKeyIsHide, true);
            intent.SetParam(BlackMarketResourceShopUITask.ParamKeyIsPlayAniImmedite, true);
            // The optional onResLoadEnd and onPipelineEnd callbacks are forwarded as given, null
            // when the caller omits them.
            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, false, onPipelineEnd, onResLoadEnd);
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
