/*
 * Declares a tip-window UI task that loads one UI layer from a prefab and attaches one controller
 * to it; the controller class adds nothing to its base and UpdateView does nothing, so the window
 * shows the prefab as it is.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DropItemTipWindowUIController: UIControllerBase

    {
    }
    public class DropItemTipWindowUITask : UITaskBase
    {
        public DropItemTipWindowUITask(string name)
            : base(name)
        {
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        protected override void UpdateView()
        {

        }

        /// <summary>
        /// The layer name here must match m_attachLayerName in the controller description below so
        /// the controller attaches to this layer.
        /// </summary>
        LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc(){ m_layerName = "DropItemTipWindowUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/TipWindowUIPrefab.prefab",
            m_isUILayer = true},
        };

        UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "DropItemTipWindowUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DropItemTipWindowUIController"),
                m_ctrlName = "DropItemTipWindowUIController",
            },
        };
    }
}
