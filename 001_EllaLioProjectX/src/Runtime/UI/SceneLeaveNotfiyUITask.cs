/*
 * Shows a scene-leave notice with a countdown, a message and a confirm button, and reports when
 * the player should leave. The static starter packs the countdown time, message and force flag
 * into a custom intent and starts the task through UIManager. UpdateDataCache reads those values
 * back, and UpdateView plays the "Show" effect and hands them to the controller. When the
 * countdown ends or the confirm button is clicked, the controller calls back into this task, which
 * raises EventOnLeaveSceneConfirm only for a non-forced leave and then pauses. Pausing drops every
 * subscriber.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SceneLeaveNotfiyUITask : UITaskBase
    {
        /// <summary>
        /// The intent is built with this name, so it ties a started intent to this task.
        /// </summary>
        public const string TaskName = "SceneLeaveNotfiyUITask";

        /// <summary>
        /// Keys shared by the starter and UpdateDataCache, so a value is only found when both sides
        /// use the same key.
        /// </summary>
        public static string m_paramKeyCountDownTime = "CountDownTime";
        public static string m_paramKeyNotifyString = "NotifyString";
        public static string m_paramKeyIsForceLeave = "IsForceLeave";

        public SceneLeaveNotfiyUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// For example, (10f, "msg", false) starts a non-forced notice that counts down 10 seconds
        /// with the confirm button enabled.
        /// </summary>
        public static SceneLeaveNotfiyUITask StartSceneLeaveNotfiyUITask(float countDownTime,string notifyString, bool isForceLeave)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName);
            intent.SetParam(m_paramKeyCountDownTime, countDownTime);
            intent.SetParam(m_paramKeyNotifyString, notifyString);
            intent.SetParam(m_paramKeyIsForceLeave, isForceLeave);

            // The `as` cast returns null if the started task is not of this type.
            return UIManager.Instance.StartUITask(intent, false, false, null, null) as SceneLeaveNotfiyUITask;
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Pushing only when the layer is not already in the stack keeps repeated resumes from
            // pushing it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Returning true asks for the cached fields to be refreshed from the current intent, not
        /// kept from an earlier start.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            if (intent != null)
            {
                // Value types are read with GetStructParam and the string with GetClassParam,
                // matching how each was stored.
                m_countDownTime = intent.GetStructParam<float>(m_paramKeyCountDownTime);
                m_notifyString = intent.GetClassParam<string>(m_paramKeyNotifyString);
                m_isForceLeave = intent.GetStructParam<bool>(m_paramKeyIsForceLeave);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Only the first controller is used, and the descriptor array declares exactly one. If
            // the cast fails, no handlers are hooked.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as SceneLeaveNotfiyUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.EventOnReachCountDownTime += this.OnReachCountDownTime;
                    m_mainCtrl.SetButtonClickListener("ComfirmButton", this.OnComfirmButtonClick);
                }
            }
        }

        protected override void UpdateView()
        {
            var showEffectsProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                                UIProcess.ProcessExecMode.Parallel,
                                m_mainCtrl.GetEffectInfo("Show"));
            PlayUIProcess(showEffectsProcess, true);

            // The last argument is the inverted force flag, so isForceLeave = true passes false.
            m_mainCtrl.UpdateSceneLeaveNotify(m_countDownTime, m_notifyString, !m_isForceLeave);
        }

        protected override void ClearContextOnPause()
        {
            base.ClearContextOnPause();

            // Subscribers are cleared on every pause, so a caller must subscribe to
            // EventOnLeaveSceneConfirm again after each start.
            m_eventOnLeaveSceneConfirm = null;
        }

        /// <summary>
        /// When the countdown ends on a forced leave, nothing is raised and the task does not
        /// pause, so the notice stays up.
        /// </summary>
        protected void OnReachCountDownTime()
        {
            if (!m_isForceLeave)
            {
                if (m_eventOnLeaveSceneConfirm != null)
                {
                    m_eventOnLeaveSceneConfirm();
                }
            }

            if (!m_isForceLeave)
            {
                Pause();
            }
        }

        /// <summary>
        /// The button raises the event only for a non-forced leave but always pauses, so on a
        /// forced leave it only closes the notice.
        /// </summary>
        protected void OnComfirmButtonClick(UIControllerBase ctrl)
        {
            if (!m_isForceLeave)
            {
                if (m_eventOnLeaveSceneConfirm != null)
                {
                    m_eventOnLeaveSceneConfirm();
                }
            }

            Pause();
        }

        /// <summary>
        /// Subscribers are kept in a private delegate so that ClearContextOnPause can null it.
        /// </summary>
        public event Action EventOnLeaveSceneConfirm
        {
            add
            {
                m_eventOnLeaveSceneConfirm += value;
            }
            remove
            {
                m_eventOnLeaveSceneConfirm -= value;
            }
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

        private Action m_eventOnLeaveSceneConfirm;

        private SceneLeaveNotfiyUIController m_mainCtrl = null;

        private float m_countDownTime;
        private string m_notifyString;
        private bool m_isForceLeave;

        /// <summary>
        /// The layer name here must match m_attachLayerName in the controller descriptor so the
        /// controller attaches to this layer.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
                new LayerDesc()
                {
                    m_layerName = "SceneLeaveNotifyUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InSpace_ABS/SceneLeaveNotifyUIPrefab.prefab",
                    m_isUILayer = true,
                },
        };

        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
                new UIControllerDesc()
                {
                    // The controller type is given as a string that must match this controller
                    // class's assembly and full name.
                    m_attachLayerName = "SceneLeaveNotifyUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SceneLeaveNotfiyUIController"),
                    m_ctrlName = "SceneLeaveNotfiyUIController",
                },
        };
    }
}
