/*
 * Runs the back-and-close bar as a UI task with one layer loaded from a prefab and one controller
 * at its root. StartByParent builds an intent carrying the mode and an initial-visibility flag,
 * starts the task through UIManager, sets its position and subscribes the caller's click handlers.
 * During the task's lifecycle, UpdateDataCache reads the visibility flag, InitAllUIControllers
 * wires the three buttons to the two handlers, and UpdateView pushes the layer if needed, applies
 * the cached position, picks the long or short layout and sets visibility. Pausing or stopping
 * clears the subscribed handlers, so clicks go nowhere until a caller subscribes again.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonBackAndCloseUITask : UITaskBase
    {
        public CommonBackAndCloseUITask(string name)
            : base(name)
        {
            // Visible by default; UpdateDataCache overwrites this only when the intent carries the
            // flag.
            m_currUIShowState = true;
        }

        /// <summary>
        /// Mode names; UpdateView checks only for the long one, so any other mode, including an
        /// empty one, gets the short layout.
        /// </summary>
        public static string ShowLongAnnoucementBarMode = "ShowLongAnnoucementBarMode";
        public static string ShowShortAnnoucementBarMode = "ShowShortAnnoucementBarMode";

        /// <summary>
        /// Stored in the intent as the string "true" or "false" and parsed back in UpdateDataCache.
        /// </summary>
        private const string INTENT_PARAM_INITSHOWSTATE = "InitialShowState";

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        protected Vector3 m_cachedPosition;
        /// <summary>
        /// With the default empty taskMode the bar uses the short layout; on failure this logs an
        /// error and returns null with no handlers attached.
        /// </summary>
        public static CommonBackAndCloseUITask StartByParent(Action<UIControllerBase> backButtonClick, Action<UIControllerBase> closeButtonClick, string taskMode = "", Action OnTaskResLoadFinished = null, bool initShowState = true)
        {
            UIIntentCustom intent = new UIIntentCustom("CommonBackAndCloseUITask", taskMode);
            intent.SetParam(INTENT_PARAM_INITSHOWSTATE, initShowState ? "true" : "false");
            // "as" yields null both when the start fails and when the manager returns a task of
            // another type.
            var task = UIManager.Instance.StartUITask(intent, true, false, OnTaskResLoadFinished) as CommonBackAndCloseUITask;
            if (task == null)
            {
                Debug.LogError("Start CommonBackAndCloseUITask fail");
                return null;
            }
            // If the controller does not exist yet, this only caches the position for UpdateView
            // to apply.
            task.SetPosition(new Vector3(0, 0, 0));
            task.EventOnBackButtonClick += backButtonClick;
            task.EventOnCloseButtonClick += closeButtonClick;
            return task;
        }

        /// <summary>
        /// A single UI layer; the controller below attaches to its root path "./".
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray
            = new LayerDesc[]
            {
                new LayerDesc()
                {
                    m_layerName = "CommonBackAndCloseUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/CommonBackandCloseButtonUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };

        private readonly UIControllerDesc[] m_uiCtrlDescArray
            = new UIControllerDesc[]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "CommonBackAndCloseUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonBackAndCloseButtonUIController"),
                    m_ctrlName = typeof(CommonBackAndCloseButtonUIController).Name,
                },
            };

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(ShowShortAnnoucementBarMode, ShowShortAnnoucementBarMode, ShowLongAnnoucementBarMode);
        }

        protected override void OnStop()
        {
            // Handlers and button listeners are cleared before base.OnStop, so no click reaches a
            // stopped task's subscribers.
            this.EventOnBackButtonClick = null;
            this.EventOnCloseButtonClick = null;
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("BackButton", null);
                m_mainCtrl.SetButtonClickListener("CloseButton", null);
                m_mainCtrl.SetButtonClickListener("CloseButtonLong", null);
            }
            base.OnStop();
        }

        protected override void OnPause()
        {
            // After a pause both events are empty, so the click handlers return without doing
            // anything until someone subscribes again.
            this.EventOnBackButtonClick = null;
            this.EventOnCloseButtonClick = null;
            base.OnPause();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Returning true lets the base run UpdateDataCache.
            return true;
        }

        protected override void UpdateDataCache()
        {
            object param;
            // Assumes the intent is a UIIntentCustom; a missing parameter keeps the current value,
            // and anything other than exactly "true" means hidden.
            if ((m_currIntent as UIIntentCustom).TryGetParam(INTENT_PARAM_INITSHOWSTATE, out param))
            {
                CurrUIShowState = (param as string) == "true";
            }
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
            // The InStack check keeps repeated calls, including the one from UpdateView, from
            // pushing the layer twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only one controller is described, so index 0 is the bar controller.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CommonBackAndCloseButtonUIController;
            }
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("BackButton", OnBackButtonClick);
                m_mainCtrl.SetButtonClickListener("CloseButton", OnCloseButtonClick);
                // The long close button shares the close handler, so both close buttons raise
                // EventOnCloseButtonClick.
                m_mainCtrl.SetButtonClickListener("CloseButtonLong", OnCloseButtonClick);
            }
        }

        protected bool m_currUIShowState;
        private CommonBackAndCloseButtonUIController m_mainCtrl;

        protected override void UpdateView()
        {
            InitLayerStateOnLoadAllResCompleted();
            // Re-applies the cached position set by StartByParent or SetPosition; m_mainCtrl is
            // expected to exist by this point.
            this.m_mainCtrl.SetPosition(m_cachedPosition);
           
            if (!string.IsNullOrEmpty(m_currMode) && m_currMode == CommonBackAndCloseUITask.ShowLongAnnoucementBarMode)
            {
                m_mainCtrl.SetUIMode(CommonBackAndCloseButtonUIController.CommonBackAndCloseUIMode.Long);
            }
            else
            {
                m_mainCtrl.SetUIMode(CommonBackAndCloseButtonUIController.CommonBackAndCloseUIMode.Short);
            }
            // Visibility is applied directly here, without the show or hide transition.
            m_mainCtrl.gameObject.SetActive(CurrUIShowState);

        }

        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            // 防止 Task 退出时，若玩家狂点导致连续 Push/PopTask
            Debug.Log("OnBackButtonClick");
            // Clicks are dropped while UI input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }

            if (EventOnBackButtonClick != null)
            {
                EventOnBackButtonClick(controllerBase);               
            }
        }

        private void OnCloseButtonClick(UIControllerBase controllerBase)
        {
            // 防止 Task 退出时，若玩家狂点导致连续 Push/PopTask
            Debug.Log("OnBackButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            if (EventOnCloseButtonClick != null)
            {
                EventOnCloseButtonClick(controllerBase);               
            }
        }

        /// <summary>
        /// 显示隐藏返回关闭ui
        /// </summary>
        public void StartShowOrHideCommonBackAndCloseUI(Action onShowCommonBackAndCloseUIEnd, bool isShowCommonBackAndCloseUIState)
        {
            // The state is stored before the transition starts, and the same callback is passed to
            // whichever transition runs.
            CurrUIShowState = isShowCommonBackAndCloseUIState;
            if (CurrUIShowState)
            {
                this.m_mainCtrl.StartShowBackAndCloseUIAnimation(onShowCommonBackAndCloseUIEnd);
            }
            else
            {
                this.m_mainCtrl.StartHideBackAndCloseUIAnimation(onShowCommonBackAndCloseUIEnd);
            }
        }

        public void SetPosition (Vector3 position)
        {
            // Cached even when the controller exists, so a later UpdateView does not revert to an
            // older position.
            m_cachedPosition = position;
            if (this.m_mainCtrl != null)
            {
                m_mainCtrl.SetPosition(position);
            }
        }
        public event Action<UIControllerBase> EventOnBackButtonClick;
        public event Action<UIControllerBase> EventOnCloseButtonClick;


        /// <summary>
        /// Plain accessor over m_currUIShowState, written by UpdateDataCache and
        /// StartShowOrHideCommonBackAndCloseUI and read by UpdateView.
        /// </summary>
        public bool CurrUIShowState
        {
            get
            {
                return m_currUIShowState;
            }
            set
            {
                m_currUIShowState = value;
            }
        }
    }
}
