/*
 * Shows a one-panel popup asking the player to rate the app, drawn on the tips layer while the 3D
 * scene is blurred. CanDoAppScore decides whether to offer it: a configured quest must be
 * completed and the guide's first app-score checkpoint must still be open. StartAppScoreUITask
 * wraps the caller's intent in a returnable intent that carries the end callback, and OnStart
 * reads that callback back. The close and confirm buttons both route to OnAppScoreEnd, which hides
 * the panel, skips the app-score guide steps, runs the callback, stops the task and returns to the
 * previous intent.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;


namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 显示AppScore界面
    /// </summary>
    public sealed class AppScoreUITask : UITaskBase
    {
        /// <summary>
        /// Taken from the first controller slot in AutomationInitUIControllers; it stays null if
        /// that slot is not an AppScoreUIController.
        /// </summary>
        AppScoreUIController m_appScoreUIController;
        /// <summary>
        /// Read from the intent in OnStart and invoked from OnAppScoreEnd just before the task
        /// stops; it may be null, which the invocation checks.
        /// </summary>
        public Action m_onEnd;

        /// <summary>
        /// StartAppScoreUITask writes the callback under this key and OnStart reads it, so both
        /// sides must use the same string.
        /// </summary>
        public static string ParamKey_OnEndAction = "OnEndAction";

        /// <summary>
        /// The name argument is ignored; the base always receives the class name, which is the same
        /// name StartAppScoreUITask puts in its intent.
        /// </summary>
        public AppScoreUITask(string name) : base(typeof(AppScoreUITask).Name)
        {
        }

        public static bool CanDoAppScore()
        {
            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                var lbUserGuide = playerCtx.GetLBUserGuide() as LogicBlockUserGuideClient;
                LogicBlockQuestBase lbQuest = playerCtx.GetLBQuest();
                // The quest id comes from the configurable constant table, so the trigger point
                // can change without code changes.
                int earlyTaskId = ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_AppScoreFirstCheckQuestId).Value;
                // All three conditions must hold; if the guide block is not a
                // LogicBlockUserGuideClient, or the first checkpoint is already complete, the
                // result is false.
                if (lbUserGuide != null && lbQuest.IsQuestCompleted(earlyTaskId) && !lbUserGuide.IsAppScoreFirstCheckPointComplete())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 启动AppScore
        /// </summary>
        /// <param name="preIntent"></param>
        /// <param name="onEnd"></param>
        public static void StartAppScoreUITask(UIIntent preIntent, Action onEnd)
        {
            // Keeping preIntent inside a returnable intent lets OnAppScoreEnd return to the screen
            // that started this task.
            var intent = new UIIntentReturnable(preIntent, typeof(AppScoreUITask).Name);
            intent.SetParam(ParamKey_OnEndAction, onEnd);
            UIManager.Instance.StartUITask(intent);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Expects the intent built by StartAppScoreUITask, which carries the callback under
            // ParamKey_OnEndAction.
            m_onEnd = (intent as UIIntentCustom).GetClassParam<Action>(ParamKey_OnEndAction);
            // Blur is enabled here and disabled in OnStop, so it lasts exactly as long as the task
            // runs.
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        protected override void UpdateDataCache()
        {

        }

        /// <summary>
        /// No dynamic resources are loaded; only the static prefab named in m_layerDescArray is
        /// used.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override System.Collections.Generic.List<string> CollectAllDynamicResForLoad()
        {
            return null;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            AutomationInitUIControllers();
        }

        /// <summary>
        /// 初始化自动化设计界面
        /// </summary>
        void AutomationInitUIControllers()
        {
            // Index 0 matches the single entry in m_uiCtrlDescArray.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_appScoreUIController = m_uiCtrlArray[0] as AppScoreUIController;
            }
            if (m_appScoreUIController != null)
            {
                // Both buttons end the popup through OnAppScoreEnd; they differ only in whether
                // the review request is made first.
                m_appScoreUIController.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(OnCloseButtonClick));
                m_appScoreUIController.SetButtonClickListener("ConfirmButton", new Action<UIControllerBase>(OnConfirmButtonClick));
            }
        }

        protected override void UpdateView()
        {
            // Shows the panel whenever the view updates; OnAppScoreEnd hides it again.
            m_appScoreUIController.ShowAppScorePanel(true);
        }

        protected override void PostUpdateView() 
        {
        
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="controllerBase"></param>
        void OnCloseButtonClick(UIControllerBase controllerBase)
        {
            OnAppScoreEnd(false);
        }

        /// <summary>
        /// 确定请求好评按钮事件
        /// </summary>
        /// <param name="controllerBase"></param>
        void OnConfirmButtonClick(UIControllerBase controllerBase)
        {
            // The review request is made before the shared close logic runs.
            PDSDK.Instance.doOpenRequestReview();
            OnAppScoreEnd(true);
        }

        //处理关闭界面的通用逻辑
        void OnAppScoreEnd(bool completeScore)
        {
            if (m_appScoreUIController != null)
                m_appScoreUIController.ShowAppScorePanel(false);

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbUserGuide = playerCtx.GetLBUserGuide() as LogicBlockUserGuideClient;
            // The first checkpoint step is skipped only while it is still open, but the completion
            // step is skipped on every close, so both buttons move the guide past the app-score
            // steps.
            if(!lbUserGuide.IsAppScoreFirstCheckPointComplete())
            {
                UserGuideUITask.SkipStep(lbUserGuide.GetAppScoreFirstCheckPointStepId());
            }
            UserGuideUITask.SkipStep(lbUserGuide.GetAppScoreCompleteStepId());

            if (m_onEnd != null)
                m_onEnd();

            // The intent is read before Stop so its previous-task intent is still available for
            // ReturnUITask.
            var intent = CurrentIntent as ZendaNex.Runtime.UI.UIIntentReturnable;
            Stop();
            UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
        }
      
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// A single layer placed on the Tips layer, with a HUD | Tips value as its third argument.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
             new LayerDesc("AppScorePanelLayer", (int)UILayer.Tips, (int)(UILayer.HUD | UILayer.Tips)) { m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/AppScore/AppScorePanelUIPrefab.prefab" },
        };

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc("AppScorePanel",  (int)UIControllerCategory.Popup | (int)UIControllerCategory.Panel) { m_attachLayerName = "AppScorePanelLayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AppScoreUIController") },
        };
    }
}
