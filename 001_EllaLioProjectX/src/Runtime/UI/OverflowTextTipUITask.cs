/*
 * Shows a popup with the contents of a UI Text that callers pass in. The static entry point puts
 * the Text into a custom intent under the key "SrcText" and asks the UI manager to start the task.
 * The task registers one mode and binds one controller from a single layer prefab. On each view
 * update it pushes the layer onto the scene stack if needed, then has the controller hide and
 * reshow its window with that Text. A background click pauses the task and clears the stored Text,
 * and stopping the task clears the controller.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class OverflowTextTipUITask : UITaskBase
    {
        private const string OverflowTextTipNormalMode = "MsgBoxMode_NormalMode";

        public const string TaskName = "OverflowTextTipUITask";

        private const string SrcText = "SrcText";

        private OverflowTextTipUIController m_mainCtrl;

        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[1]
        {
        new LayerDesc
        {
            m_layerName = "OverflowTextTipUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/OverflowTextSupport/OverflowTextTipUIPrefab.prefab", m_isUILayer = true
        }
        };

        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[1]
        {
        new UIControllerDesc
        {
            m_attachLayerName = "OverflowTextTipUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.OverflowTextTipUIController"), m_ctrlName = "OverflowTextTipUIController"
        }
        };

        public OverflowTextTipUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// The intent names this task with the same string as TaskName; if StartUITask returns
        /// null, the error is logged and nothing else happens.
        /// </summary>
        public static void ShowOverflowTextTipWindow(Text srcText)
        {
            UIIntent intent = new UIIntentCustom("OverflowTextTipUITask", null);
            ((UIIntentCustom)intent).SetParam("SrcText", srcText);
            UITaskBase uITaskBase = UIManager.Instance.StartUITask(intent, false, false, null, null);
            if (uITaskBase == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "ShowOverflowTextTipWindow failed!", new object[0]);
            }
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Registers the only mode that UpdateView handles, and the string matches the case
            // there.
            RegisterModesDefine("MsgBoxMode_NormalMode");
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Pushes the layer only when it is not already in the stack, so resuming after a pause
            // does not push it a second time.
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            (m_currIntent as UIIntentCustom).SetParam("SrcText", null);
            base.OnPause();
        }

        protected override void OnStop()
        {
            if (null != m_mainCtrl)
            {
                m_mainCtrl.Clear();
            }
            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only the first controller is used; the descriptor array declares exactly one,
            // attached at the layer root "./".
            if (m_uiCtrlArray.Length >= 1)
            {
                m_mainCtrl = m_uiCtrlArray[0] as OverflowTextTipUIController;
                if (null != m_mainCtrl)
                {
                    // A tap on the background button acts as the close action and goes through
                    // OnCloseButtonClick.
                    m_mainCtrl.SetButtonClickListener("TipUIBGButton", OnCloseButtonClick);
                }
            }
        }

        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case "MsgBoxMode_NormalMode":
                    // Repeats the stack check from OnResume so the layer is on the stack before
                    // the controller is filled.
                    if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
                    {
                        SceneManager.Instance.PushLayer(base.MainLayer);
                    }
                    UpdateOverflowTextTipInfo();
                    break;
            }
        }

        private void UpdateOverflowTextTipInfo()
        {
            UIIntentCustom uIIntentCustom = m_currIntent as UIIntentCustom;
            if (uIIntentCustom == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "OverflowTextTipUITask.UpdateOverflowTextTipInfo failed, the UIIntent is not a UIIntentCustom", new object[0]);
            }
            else
            {
                Text classParam = uIIntentCustom.GetClassParam<Text>("SrcText");
                // Hides before showing, so a window already open with an earlier Text is rebuilt
                // for the new one.
                m_mainCtrl.HideOverflowTextTipWindow();
                m_mainCtrl.ShowOverflowTextTipWindow(classParam);
            }
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnCloseButtonClick");
            // Clicks are ignored while UI input is disabled; otherwise the task is paused.
            if (IsUIInputEnable)
            {
                Pause();
            }
        }

        /// <summary>
        /// Both descriptor arrays are fixed per instance: one layer and one controller, linked by
        /// the layer name.
        /// </summary>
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
