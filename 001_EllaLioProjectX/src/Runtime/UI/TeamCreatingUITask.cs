/*
 * Runs the team creating screen as a UI task. A single layer, loaded from the team creating
 * prefab, holds a TeamCreatingUIController, and the task handles that controller's close and
 * create events. Start and resume turn the 3D layer blur on; pause and stop turn it off. The
 * intent's background manager is cached on each data update and handed to TeamMainUITask when a
 * team is created. Both close and a successful create play the window's Close state first, and
 * only after that does the task pause and return to, or start, the next task.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The team screen of a player without a team. Creating a team asks the server; on success
    /// this screen gives way to TeamMainUITask, which returns to the same previous task.
    /// </summary>
    public class TeamCreatingUITask : UITaskBase
    {
        public TeamCreatingUITask(string name)
            : base(name)
        {
            // The layer and controller descriptors are built once per instance; the controller is
            // attached at the layer root and created from its assembly-qualified type name.
            m_layerDescArray = new UITaskBase.LayerDesc[]
            {
                new UITaskBase.LayerDesc()
                {
                    m_layerName = "TeamCreatingUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Team/TeamCreatingUIPrefab.prefab",
                    m_isUILayer = true,
                }
            };

            m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
            {
                new UITaskBase.UIControllerDesc()
                {
                    m_attachLayerName = "TeamCreatingUILayer",
                    m_attachPath = @"./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TeamCreatingUIController"),
                    m_ctrlName = "TeamCreatingUIController",
                }
            };
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Registers the single mode this task defines.
            RegisterModesDefine(m_teamCreatingUITaskModeNormal);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A layer taken off the scene stack while the task was paused is pushed back before
            // the base resume runs.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        protected override void OnStop()
        {
            // m_mainCtrl is null when the controller array was empty or held another type, so it
            // is checked before its subscribers are cleared.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            // Only a UIIntentCustom carries params; with any other intent the previously cached
            // background manager is kept as it was.
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            if (intent != null)
            {
                m_backgroundManager = intent.GetClassParam<IUIBackgroundManager>(ParamKeyBackgroundManager);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                // The only controller descriptor is the TeamCreatingUIController, so it sits at
                // index 0.
                m_mainCtrl = m_uiCtrlArray[0] as TeamCreatingUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
                    m_mainCtrl.EventOnCreateButtonClick += OnCreateButtonClick;
                }
            }
        }

        protected override void UpdateView()
        {
            SetMainWindowState(true, null);
        }

        private void OnCloseButtonClick()
        {
            // Clicks are ignored while UI input is disabled.
            if (IsUIInputEnable == false)
            {
                return;
            }
            // The close effect plays first, and the task pauses only once it ends; it returns to
            // the previous task only if the current intent is a UIIntentReturnable, and otherwise
            // it just pauses.
            SetMainWindowState(false, () =>
            {
                Pause();
                UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                if (intent != null)
                {
                    UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                }
            });
        }

        /// <summary>
        /// A failed create shows its error code and leaves the screen as it is; a network error
        /// shows nothing here (the net task handles it).
        /// </summary>
        private void OnCreateButtonClick()
        {
            if (IsUIInputEnable == false)
            {
                return;
            }
            // The arguments block global UI input while waiting and ask for neither a relogin nor
            // a return to login on a network error.
            TeamCreateReqNetTask createTask = new TeamCreateReqNetTask(true, false, false);
            createTask.EventOnStop += (Task task) =>
            {
                TeamCreateReqNetTask createReq = (TeamCreateReqNetTask)task;
                if (createReq.IsNetworkError)
                {
                    return;
                }
                if (createReq.m_result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(createReq.m_result);
                    return;
                }
                // The previous intent is null when this task was not started with a
                // UIIntentReturnable. The cached background manager is passed on under
                // TeamMainUITask's own key.
                SetMainWindowState(false, () =>
                {
                    Pause();
                    UIIntentReturnable currIntent = m_currIntent as UIIntentReturnable;
                    UIIntent prevIntent = currIntent != null ? currIntent.PrevTaskIntent : null;
                    UIIntentReturnable teamMainIntent = new UIIntentReturnable(prevIntent, TeamMainUITask.TaskName, TeamMainUITask.m_teamMainUITaskModeNormal);
                    teamMainIntent.SetParam(TeamMainUITask.ParamKeyBackgroundManager, m_backgroundManager);
                    UIManager.Instance.StartUITask(teamMainIntent, true);
                });
            };
            createTask.Start(null, null);
        }

        private void SetMainWindowState(bool isShow, Action action)
        {
            // Plays the window's Show or Close state as a parallel process and runs action when it
            // ends, whatever isOk reports. m_mainCtrl must already be set, which
            // InitAllUIControllers does.
            UIProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, m_mainCtrl.CreateMainWindowEffectInfo(isShow));
            PlayUIProcess(process, true, (uiProcess, isOk) =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// Key under which a starter passes the IUIBackgroundManager in a UIIntentCustom.
        /// </summary>
        public const string ParamKeyBackgroundManager = "BackgroundManager";
        public const string TaskName = "TeamCreatingUITask";

        /// <summary>
        /// Mode name that InitlizeBeforeManagerStartIt registers.
        /// </summary>
        public static string m_teamCreatingUITaskModeNormal = "TeamCreatingUITaskMode_Normal";

        private TeamCreatingUIController m_mainCtrl;
        private UITaskBase.LayerDesc[] m_layerDescArray;
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;
        /// <summary>
        /// Stays null until a UIIntentCustom has been seen, and is handed to TeamMainUITask as it
        /// is.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;
    }
}
