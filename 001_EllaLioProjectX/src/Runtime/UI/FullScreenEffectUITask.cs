/*
 * Runs a full-screen effect UI task chosen by an integer effect type. The static starter stores
 * the type in a custom intent; each pipeline run reads it back into m_effectType, and UpdateView
 * passes it to the first controller. Resuming pushes the main layer back onto the scene stack when
 * it has left it.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.Common;
using UnityEngine;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FullScreenEffectUIController: UIControllerBase
    {
        /// <summary>
        /// The body is empty, so the effect type changes nothing on screen.
        /// </summary>
        public void UpdateFullScreenEffect(int effectType)
        {
        }
    }

    public class FullScreenEffectUITask : UITaskBase
    {
        private FullScreenEffectUIController m_mainCtrl;

        private int m_effectType;

        public const string ParamKey_EffectType = "EffectType";

        public FullScreenEffectUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Returns nothing; the task the manager starts, if any, is not handed back to the caller.
        /// </summary>
        public static void StartFullScreenEffectUITask(int effectType)
        {
            UIIntentCustom intentCustom = new UIIntentCustom(TaskName, null);
            intentCustom.SetParam(ParamKey_EffectType, effectType);
            UIManager.Instance.StartUITask(intentCustom);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Always true, so the effect type is reread from m_currIntent on every pipeline run.
            return true;
        }

        protected override void UpdateDataCache()
        {
            var intentCus = m_currIntent as UIIntentCustom;
            // Read with GetStructParam because the value was stored as an int, a value type.
            m_effectType = intentCus.GetStructParam<int>(FullScreenEffectUITask.ParamKey_EffectType);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                // Only the first controller is kept; UpdateView relies on it being a
                // FullScreenEffectUIController.
                m_mainCtrl = m_uiCtrlArray[0] as FullScreenEffectUIController;
            }
        }

        protected override void UpdateView()
        {
            m_mainCtrl.UpdateFullScreenEffect(m_effectType);
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc(){ m_layerName = "FullScreenEffectUILayer",
                m_layerResPath = "",
            m_isUILayer = true},
        };

        /// <summary>
        /// Attaches the controller at "./" of the layer named above; the two layer names must
        /// match.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "FullScreenEffectUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.FullScreenEffectUIController"),
                m_ctrlName = "FullScreenEffectUIController",
            },
        };

        public const string TaskName = "FullScreenEffectUITask";
    }
}
