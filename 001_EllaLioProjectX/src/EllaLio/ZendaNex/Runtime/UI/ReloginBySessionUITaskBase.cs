using System;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Logs in again with the session of the login when the connection to the game server was
    /// lost (started with a ReloginBySessionUIIntent). An attempt (StartRelogin) ends the old
    /// connection, sends LoginBySessionTokenReq on a new one and, once it is accepted, asks for the
    /// player's data again (only the data versions first when IsNeedCheckLocalDataCache) and ends in
    /// OnPlayerInfoInitEnd, which calls the intent's success callback. Attempts are spaced by
    /// GetReloginCoolDownTime. The modes are the screen's states: waiting for the player to retry,
    /// an attempt running, asking to go back to the login, the session refused (log in again), and
    /// the bundle data out of date.
    /// </summary>
    public abstract class ReloginBySessionUITaskBase : UITaskBase
    {
        public const string ReloginUITaskModeWaitForReloginConfirm = "WaitForReloginConfirm";
        public const string ReloginUITaskModeWaitForReloginProcessing = "WaitForReloginProcessing";
        public const string ReloginUITaskModeWaitReturnToLoginConfirm = "WaitReturnToLoginConfirm";
        public const string ReloginUITaskModePromptToLoginAgain = "PromptToLoginAgain";
        public const string ReloginUITaskModeBundleDataVersionMisMatch = "BundleDataVersionMisMatch";

        protected const float ReloginCoolDownTime = 5.0f;
        protected const float ReloginMsgAckTimeOutSeconds = 15.0f;

        protected LoginState m_loginTaskState = LoginState.Inited;
        // Set while the old connection is being ended; the session login starts at its end.
        protected bool m_waitForStartGameSessionLogin;

        private PlayerContextBase m_eventPlayerContext;
        private float m_lastReloginTime = float.MinValue;
        private readonly UITaskDelayedAction m_delayedRelogin;
        private readonly UITaskDelayedAction m_msgAckTimeOut;
        private Action<object> m_onPlayerInfoInitAck;
        private Action m_onPlayerInfoInitEnd;

        protected ReloginBySessionUITaskBase(string name)
            : base(name)
        {
            m_delayedRelogin = new UITaskDelayedAction(this, DoRelogin);
            m_msgAckTimeOut = new UITaskDelayedAction(this, OnWaitingMsgAckOutTime);
            RegisterModesDefine(ReloginUITaskModeWaitForReloginConfirm,
                ReloginUITaskModeWaitForReloginProcessing,
                ReloginUITaskModeWaitReturnToLoginConfirm,
                ReloginUITaskModePromptToLoginAgain,
                ReloginUITaskModeBundleDataVersionMisMatch);
        }

        protected override void OnStop()
        {
            EndReloginAttempt();
            UnregisterPlayerContextEvents();
            base.OnStop();
        }

        #region modes

        protected void ShowWaitForReloginConfirmUI()
        {
            EndReloginAttempt();
            SwitchReloginMode(ReloginUITaskModeWaitForReloginConfirm);
        }

        protected void ShowWaitForReloginProcessingUI()
        {
            SwitchReloginMode(ReloginUITaskModeWaitForReloginProcessing);
        }

        protected void ShowWaitReturnToLoginConfirmUI()
        {
            SwitchReloginMode(ReloginUITaskModeWaitReturnToLoginConfirm);
        }

        protected void ShowPromptToLoginAgainUI()
        {
            EndReloginAttempt();
            SwitchReloginMode(ReloginUITaskModePromptToLoginAgain);
        }

        protected void ShowBundleDataVersionMisMatchUI()
        {
            EndReloginAttempt();
            SwitchReloginMode(ReloginUITaskModeBundleDataVersionMisMatch);
        }

        /// <summary>
        /// Runs the pipeline in the mode (queued behind a running one), keeping the success
        /// callback of the intent the task was started with.
        /// </summary>
        private void SwitchReloginMode(string mode)
        {
            if (State == TaskState.Stopped)
            {
                return;
            }
            var currIntent = m_currIntent as ReloginBySessionUIIntent;
            var intent = new ReloginBySessionUIIntent(Name,
                currIntent != null ? currIntent.m_onReloginSuccessCallBack : null, mode);
            StartUpdatePipeLine(intent);
        }

        #endregion

        #region buttons

        protected virtual void OnRetryLoginButtonClicked(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            EnableUIInput(false);
            ShowWaitForReloginProcessingUI();
            StartRelogin();
        }

        /// <summary>
        /// The player gives up the session: back to the login screen.
        /// </summary>
        protected void OnReturnToLoginConfirmButtonClicked(UIControllerBase ctrl)
        {
            Debug.Log("ReloginBySessionUITaskBase.OnReturnToLoginConfirmButtonClicked");
            Stop();
            GameManager.Instance.Return2Login(false, true);
        }

        #endregion

        #region relogin

        /// <summary>
        /// Starts an attempt, after the cool-down when the last one started less than
        /// GetReloginCoolDownTime seconds ago.
        /// </summary>
        protected void StartRelogin()
        {
            float wait = m_lastReloginTime + GetReloginCoolDownTime() - Time.unscaledTime;
            if (wait > 0)
            {
                Debug.Log(string.Format("ReloginBySessionUITaskBase.StartRelogin in {0:F1} s", wait));
                m_delayedRelogin.Post(wait);
                return;
            }
            m_delayedRelogin.Cancel();
            DoRelogin();
        }

        protected virtual float GetReloginCoolDownTime()
        {
            return ReloginCoolDownTime;
        }

        private void DoRelogin()
        {
            Debug.Log("ReloginBySessionUITaskBase.DoRelogin");
            m_lastReloginTime = Time.unscaledTime;
            var playerCtx = GameManager.Instance.PlayerContext;
            if (playerCtx == null)
            {
                ShowPromptToLoginAgainUI();
                return;
            }
            GameManager.Instance.Clear4Relogin();
            m_loginTaskState = LoginState.StartSessionLogin;
            RegisterPlayerContextEvents();
            m_msgAckTimeOut.Post(ReloginMsgAckTimeOutSeconds);
            m_waitForStartGameSessionLogin = true;
            if (playerCtx.DisconnectGameServer())
            {
                // The session login starts in OnGameServerDisconnected.
                return;
            }
            m_waitForStartGameSessionLogin = false;
            if (!playerCtx.StartGameSessionLogin())
            {
                Debug.LogError("ReloginBySessionUITaskBase.DoRelogin fail to start the session login");
                ShowPromptToLoginAgainUI();
            }
        }

        /// <summary>
        /// Ends the attempt in progress, if any: no more waiting for its answers.
        /// </summary>
        private void EndReloginAttempt()
        {
            m_delayedRelogin.Cancel();
            m_msgAckTimeOut.Cancel();
            m_waitForStartGameSessionLogin = false;
            UnhookPlayerInfoEvents();
            if (m_loginTaskState != LoginState.PlayerInfoInitEnd)
            {
                m_loginTaskState = LoginState.Inited;
            }
        }

        /// <summary>
        /// The session is accepted: the player's data is asked for again.
        /// </summary>
        protected virtual void OnLoginBySessionTokenAck(int ret)
        {
            m_msgAckTimeOut.Cancel();
            if (ret != 0)
            {
                Debug.LogError(string.Format("ReloginBySessionUITaskBase.OnLoginBySessionTokenAck ret={0}", ret));
                ShowPromptToLoginAgainUI();
                return;
            }
            var playerCtx = GameManager.Instance.PlayerContext;
            m_loginTaskState = LoginState.StartPlayerInfoInit;
            m_msgAckTimeOut.Post(ReloginMsgAckTimeOutSeconds);
            if (IsNeedCheckLocalDataCache())
            {
                m_onPlayerInfoInitAck = OnPlayerInfoInitAck4Check;
                playerCtx.EventOnPlayerInfoInitAck += m_onPlayerInfoInitAck;
                if (!playerCtx.SendPlayerInfoReqOnReloginBySession(true))
                {
                    ShowWaitForReloginConfirmUI();
                }
                return;
            }
            RequestAllPlayerInfo();
        }

        private void OnPlayerInfoInitAck4Check(object msg)
        {
            var playerCtx = GameManager.Instance.PlayerContext;
            if (!playerCtx.IsPlayerInfoInitAck4CheckOnly(msg))
            {
                return;
            }
            UnhookPlayerInfoEvents();
            bool isCritical;
            if (!playerCtx.IsDataCacheDirtyByPlayerInfoInitAck(msg, out isCritical))
            {
                // The data kept here is current.
                m_msgAckTimeOut.Cancel();
                OnPlayerInfoInitEnd();
                return;
            }
            if (isCritical)
            {
                // Data that can not be mended in place: the game starts again from the login.
                Debug.Log("ReloginBySessionUITaskBase: critical data out of date, return to login");
                Stop();
                GameManager.Instance.Return2Login(true, true);
                return;
            }
            RequestAllPlayerInfo();
        }

        private void RequestAllPlayerInfo()
        {
            var playerCtx = GameManager.Instance.PlayerContext;
            m_onPlayerInfoInitEnd = () =>
            {
                UnhookPlayerInfoEvents();
                m_msgAckTimeOut.Cancel();
                OnPlayerInfoInitEnd();
            };
            playerCtx.EventOnPlayerInfoInitEnd += m_onPlayerInfoInitEnd;
            if (!playerCtx.SendPlayerInfoReqOnReloginBySession(false))
            {
                ShowWaitForReloginConfirmUI();
            }
        }

        private void UnhookPlayerInfoEvents()
        {
            var playerCtx = m_eventPlayerContext ?? GameManager.Instance.PlayerContext;
            if (playerCtx == null)
            {
                return;
            }
            if (m_onPlayerInfoInitAck != null)
            {
                playerCtx.EventOnPlayerInfoInitAck -= m_onPlayerInfoInitAck;
                m_onPlayerInfoInitAck = null;
            }
            if (m_onPlayerInfoInitEnd != null)
            {
                playerCtx.EventOnPlayerInfoInitEnd -= m_onPlayerInfoInitEnd;
                m_onPlayerInfoInitEnd = null;
            }
        }

        /// <summary>
        /// Logged in again with the data: the intent's success callback runs.
        /// </summary>
        protected virtual void OnPlayerInfoInitEnd()
        {
            m_loginTaskState = LoginState.PlayerInfoInitEnd;
            var intent = m_currIntent as ReloginBySessionUIIntent;
            if (intent != null && intent.m_onReloginSuccessCallBack != null)
            {
                intent.m_onReloginSuccessCallBack();
            }
        }

        /// <summary>
        /// True to ask only for the data versions first and fetch the data only when the kept data
        /// is out of date.
        /// </summary>
        protected abstract bool IsNeedCheckLocalDataCache();

        protected abstract void ShowErrorMsg(string key);

        #endregion

        #region connection events and the ack timeout

        protected virtual void OnGameServerDisconnected()
        {
            if (m_waitForStartGameSessionLogin)
            {
                m_waitForStartGameSessionLogin = false;
                if (!GameManager.Instance.PlayerContext.StartGameSessionLogin())
                {
                    Debug.LogError("ReloginBySessionUITaskBase.OnGameServerDisconnected fail to start the session login");
                    ShowPromptToLoginAgainUI();
                }
                return;
            }
            if (m_currMode == ReloginUITaskModeWaitForReloginProcessing)
            {
                ShowWaitForReloginConfirmUI();
            }
        }

        /// <summary>
        /// The connection of the attempt failed: the attempt is over.
        /// </summary>
        protected virtual void OnGameServerNetworkError()
        {
            if (m_loginTaskState == LoginState.StartSessionLogin && !m_waitForStartGameSessionLogin)
            {
                ShowWaitForReloginConfirmUI();
            }
        }

        protected virtual void OnWaitingMsgAckOutTime()
        {
            Debug.LogError(string.Format("ReloginBySessionUITaskBase: no answer in {0} s in {1}", ReloginMsgAckTimeOutSeconds, m_loginTaskState));
            var playerCtx = GameManager.Instance.PlayerContext;
            if (playerCtx != null)
            {
                playerCtx.CloseGameServerConnection();
            }
            ShowWaitForReloginConfirmUI();
        }

        private void RegisterPlayerContextEvents()
        {
            var playerCtx = GameManager.Instance.PlayerContext;
            if (playerCtx == m_eventPlayerContext)
            {
                return;
            }
            UnregisterPlayerContextEvents();
            if (playerCtx == null)
            {
                return;
            }
            m_eventPlayerContext = playerCtx;
            playerCtx.EventOnGameServerDisconnected += OnPlayerContextGameServerDisconnected;
            playerCtx.EventOnGameServerError += OnPlayerContextGameServerError;
            playerCtx.EventOnLoginBySessionTokenAck += OnPlayerContextLoginBySessionTokenAck;
        }

        private void UnregisterPlayerContextEvents()
        {
            var playerCtx = m_eventPlayerContext;
            if (playerCtx == null)
            {
                return;
            }
            UnhookPlayerInfoEvents();
            m_eventPlayerContext = null;
            playerCtx.EventOnGameServerDisconnected -= OnPlayerContextGameServerDisconnected;
            playerCtx.EventOnGameServerError -= OnPlayerContextGameServerError;
            playerCtx.EventOnLoginBySessionTokenAck -= OnPlayerContextLoginBySessionTokenAck;
        }

        private void OnPlayerContextGameServerDisconnected()
        {
            OnGameServerDisconnected();
        }

        private void OnPlayerContextGameServerError(int err, string exceptionInfo)
        {
            Debug.LogError(string.Format("ReloginBySessionUITaskBase: game server error {0} {1}", err, exceptionInfo));
            OnGameServerNetworkError();
        }

        private void OnPlayerContextLoginBySessionTokenAck(int result)
        {
            if (m_loginTaskState != LoginState.StartSessionLogin)
            {
                return;
            }
            OnLoginBySessionTokenAck(result);
        }

        #endregion
    }
}
