/*
 * Drives the invitation window as a UI task around one TeamInviteWindowUIController. The invite
 * notification arrives as an intent param, and only its inviting player's name is shown. While the
 * task runs it listens on the player context for the confirm ack. The subscription is added on
 * start and resume and removed on pause and stop, so a paused window does not react to an ack.
 * Confirm keeps UI input off until the ack comes or the send fails, and any ack closes the window
 * and pauses the task.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The modal window an invited player gets (BGWatchingUITask starts it on TeamInviteNtf): it
    /// names the inviting player; Confirm takes the invitation (TeamInviteConfirmReq) and closes
    /// once the server answers, showing a refusal's error code; Cancel closes and sends nothing.
    /// The window is the invite window's view (TeamInviteWindowUIController) in its own prefab.
    /// </summary>
    public class TeamInviteConfirmWindowUITask : UITaskBase
    {
        public TeamInviteConfirmWindowUITask(string name)
            : base(name)
        {
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc()
                {
                    m_layerName = "TeamInviteConfirmWindowUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Team/TeamInviteConfirmWindowUIPrefab.prefab",
                    m_isUILayer = true,
                }
            };
            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "TeamInviteConfirmWindowUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TeamInviteWindowUIController"),
                    m_ctrlName = "TeamInviteWindowUIController",
                }
            };
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(TeamInviteConfirmWindowUITaskModeNormal);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            PlayerCtx.EventOnTeamInviteConfirmAck += OnTeamInviteConfirmAck;
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            PlayerCtx.EventOnTeamInviteConfirmAck += OnTeamInviteConfirmAck;
            // A layer taken off the scene stack while the task was paused is pushed back before
            // the base resume runs.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            PlayerCtx.EventOnTeamInviteConfirmAck -= OnTeamInviteConfirmAck;
            base.OnPause();
        }

        protected override void OnStop()
        {
            // Unsubscribes only if a player context exists at stop time.
            if (PlayerCtx != null)
            {
                PlayerCtx.EventOnTeamInviteConfirmAck -= OnTeamInviteConfirmAck;
            }
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }
            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            // With an intent that is not a UIIntentCustom, m_inviteNtf becomes null and UpdateView
            // shows an empty name.
            m_inviteNtf = intent != null ? intent.GetClassParam<TeamInviteNtf>(ParamKeyTeamInviteNtf) : null;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                // The only controller descriptor is the invite window controller, so it sits at
                // index 0.
                m_mainCtrl = m_uiCtrlArray[0] as TeamInviteWindowUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.EventOnCancelButtonClick += OnCancelButtonClick;
                    m_mainCtrl.EventOnConfirmButtonClick += OnConfirmButtonClick;
                }
            }
        }

        protected override void UpdateView()
        {
            m_mainCtrl.SetPlayerName(m_inviteNtf != null ? m_inviteNtf.InvitePlayerName : string.Empty);
            SetMainWindowState(true, null);
        }

        private void OnCancelButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Cancel sends nothing to the server; once the close effect ends the task pauses,
            // without returning to a previous task.
            SetMainWindowState(false, Pause);
        }

        private void OnConfirmButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Input stays off between the request and its ack, so a second Confirm cannot send the
            // request again; if the send fails at once, input comes back and the window stays
            // open.
            EnableUIInput(false);
            if (!PlayerCtx.SendTeamInviteConfirmReq())
            {
                EnableUIInput(true);
            }
        }

        private void OnTeamInviteConfirmAck(int result)
        {
            // Input is re-enabled before the close effect plays; a non-zero result also shows its
            // error tip, and the window closes either way.
            EnableUIInput(true);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result);
            }
            SetMainWindowState(false, Pause);
        }

        private void SetMainWindowState(bool isShow, Action action)
        {
            // The controller supplies the Show or Close state effect; action runs when the effect
            // ends, whatever isComplete reports.
            UIProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, m_mainCtrl.CreatMainWondonEffectInfo(isShow));
            PlayUIProcess(process, true, (uiProcess, isComplete) =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            // Looked up anew on each use; it is null if the game's player context is not a
            // ProjectXPlayerContext.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        /// <summary>
        /// Key under which the starter passes the TeamInviteNtf in a UIIntentCustom.
        /// </summary>
        public const string ParamKeyTeamInviteNtf = "TeamInviteNtf";
        public const string TeamInviteConfirmWindowUITaskModeNormal = "TeamInviteConfirmWindowUITaskMode_Normal";

        private TeamInviteWindowUIController m_mainCtrl;
        private TeamInviteNtf m_inviteNtf;
        private readonly LayerDesc[] m_layerDescArray;
        private readonly UIControllerDesc[] m_uiCtrlDescArray;
    }
}
