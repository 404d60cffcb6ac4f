/*
 * Describes the in-space item detail view as data: three layers loaded from prefab paths and three
 * controllers attached to them. The arrays reach the base ItemDetailInfoUITask through the
 * LayerDescArray and UICtrlDescArray overrides, and all other behaviour comes from that base
 * class.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    internal class ItemDetailInfoInSpaceUITask : ItemDetailInfoUITask
    {
        /// <summary>
        /// Two entries are UI prefabs; the third, with m_isUILayer false, holds the 3D model view
        /// prefab.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "ItemDetailInfoInSpaceUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemStore/ItemDetailInfoPanelUIPrefab.prefab",
                m_isUILayer = true
            },
            new LayerDesc()
            {
                m_layerName = "CommonItemDetailInfoInSpaceUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemStore/CommonItemDetailInfoUIPrefab.prefab",
                m_isUILayer = true
            },
            new LayerDesc()
            {
                m_layerName = "ItemModelViewInSpace3DLayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/UI3DModeViewPrefab.prefab",
                m_isUILayer = false
            },
        };

        /// <summary>
        /// Each controller attaches to a layer by matching m_attachLayerName to an m_layerName
        /// above, so renaming a layer means changing both arrays together. The third controller
        /// attaches at "./", the root of its layer. Each TypeDNName string gives the assembly and
        /// full class name, and it has to stay in step with the class used for m_ctrlName.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "ItemDetailInfoInSpaceUILayer",
                m_attachPath = "ItemDetailInfoPanelUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemDetailInfoUIController"),
                m_ctrlName = typeof(ItemDetailInfoUIController).Name
            },
            new UIControllerDesc()
            {
                m_attachLayerName = "CommonItemDetailInfoInSpaceUILayer",
                m_attachPath = "CommonItemDetailInfoUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonItemDetailInfoUIController"),
                m_ctrlName = typeof(CommonItemDetailInfoUIController).Name
            },
            new UIControllerDesc()
            {
                m_attachLayerName = "ItemModelViewInSpace3DLayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ThreeDModelViewController"),
                m_ctrlName = typeof(ThreeDModelViewController).Name,
            },
        };

        /// <summary>
        /// The constructor takes its name from the caller, not from this constant.
        /// </summary>
        public const string TaskName = "ItemDetailInfoInSpaceUITask";

        public ItemDetailInfoInSpaceUITask(string name)
            : base(name)
        {
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
