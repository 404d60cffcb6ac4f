using System;
using System.Collections;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// The login screen's sequence. Once the screen's first pipeline has ended it runs, each step
    /// through a hook the game's login task overrides:
    ///   SDK login (only with the SDK: announcement, StartSDKLogin, OnSDKLoginEnd, PostSDKLogin)
    ///   -> LaunchEnterGameUI: the server list (DownloadServerList, OnDownloadServerListEnd) or the
    ///      last server, OnGameServerConfirmed, the server's announcement, ShowEnterGameUI
    ///   -> the player enters the game: OnEnterGameConfirmed -> StartLoginAgentLogin (auth token)
    ///      -> LoginAgentLoginEnd -> StartAuthLogin (connect, LoginByAuthTokenReq)
    ///      -> OnLoginByAuthTokenAck -> StartSessionLogin (LoginBySessionTokenReq)
    ///      -> OnLoginBySessionTokenAck -> StartPlayerInfoInitReq -> OnPlayerInfoInitEnd
    ///      -> LauncheMainUI.
    /// A login ack that does not come within LoginMsgAckTimeOutSeconds ends in
    /// OnWaitingMsgAckOutTime; the player context's connection events reach the
    /// OnGameServerXxx hooks while a login runs.
    /// </summary>
    public abstract class LoginUITaskBase : NetWorkCheckUITask
    {
        /// <summary>
        /// The result passed to the ack hooks when a login request could not even be sent.
        /// </summary>
        protected const int LoginStartFailedResult = -1;
        protected const float LoginMsgAckTimeOutSeconds = 15.0f;

        // Kept over the login task's restarts: a return to the login does not log out of the SDK.
        protected static bool s_sdkLogined;

        protected LoginState m_loginTaskState = LoginState.None;

        protected string m_gameUserId;
        protected string m_authtoken;
        protected string m_authLoginServerAddress;
        protected int m_authLoginServerPort;
        protected string m_authLoginServerDomain;
        protected string m_lastSessionToken;
        // The platform's channels the game server is told of; 0 when the login has none.
        protected int m_loginChannelId;
        protected int m_bornChannelId;

        // The player context whose connection and login events are hooked now.
        private PlayerContextBase m_eventPlayerContext;
        private readonly UITaskDelayedAction m_msgAckTimeOut;

        protected LoginUITaskBase(string name)
            : base(name)
        {
            m_loginTaskState = LoginState.Inited;
            m_msgAckTimeOut = new UITaskDelayedAction(this, OnWaitingMsgAckOutTime);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_loginTaskState = LoginState.Inited;
            return base.OnStart(intent, (ret) =>
            {
                if (onPipelineEnd != null)
                {
                    onPipelineEnd(ret);
                }
                // The sequence starts once the screen is up (a start or a new intent puts the
                // state back before the SDK login).
                if (ret && State == TaskState.Running && m_loginTaskState <= LoginState.SDKInitEnd)
                {
                    StartLoginPipeLine();
                }
            });
        }

        protected override void OnStop()
        {
            m_msgAckTimeOut.Cancel();
            UnregisterPlayerContextEvents();
            base.OnStop();
        }

        /// <summary>
        /// From the start: the SDK login when the game uses it, otherwise straight to the server.
        /// </summary>
        protected void StartLoginPipeLine()
        {
            Debug.Log("LoginUITaskBase.StartLoginPipeLine");
            m_loginTaskState = LoginState.SDKInitEnd;
            if (IsSDKLogin())
            {
                if (s_sdkLogined)
                {
                    // Back at the login after a game: the platform account is still signed in.
                    PostSDKLogin();
                    return;
                }
                m_corutineHelper.StartCorutine(DownloadGameServerLoginAnnouncementBeforeSDKLogin(true,
                    OnDownloadGameServerLoginAnnouncementEndBeforeSDKLogin));
                return;
            }
            if (IsEditorTestLogin())
            {
                LaunchEnterGameUIWithGameSettingTokenAndServer();
            }
            else
            {
                LaunchEnterGameUIWithUIInputAccountAndServer();
            }
        }

        protected virtual bool IsSDKLogin()
        {
            return GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK;
        }

        /// <summary>
        /// Without the SDK, the account and the server the client settings name are used (the
        /// settings' comment); with no account there the player types them in.
        /// </summary>
        protected virtual bool IsEditorTestLogin()
        {
            return !IsSDKLogin()
                && !string.IsNullOrEmpty(GameManager.Instance.GameClientSetting.LoginSetting.LoginAccount);
        }

        #region SDK login

        /// <summary>
        /// Fetches the announcement shown before the SDK login; onEnd(loginSDK, isSuccess).
        /// </summary>
        protected abstract IEnumerator DownloadGameServerLoginAnnouncementBeforeSDKLogin(bool loginSDK, Action<bool, bool> onEnd);

        protected virtual void OnDownloadGameServerLoginAnnouncementEndBeforeSDKLogin(bool loginSDK, bool isSuccess)
        {
            if (isSuccess)
            {
                ShowGameServerLoginAnnouncementUI(() =>
                {
                    if (loginSDK)
                    {
                        StartSDKLogin();
                    }
                });
            }
            else if (loginSDK)
            {
                StartSDKLogin();
            }
        }

        /// <summary>
        /// The derived task signs in with the platform and answers with OnSDKLoginEnd.
        /// </summary>
        protected virtual void StartSDKLogin()
        {
            m_loginTaskState = LoginState.StartSDKLogin;
        }

        protected virtual void OnSDKLoginEnd(bool isSuccess)
        {
            Debug.Log(string.Format("LoginUITaskBase.OnSDKLoginEnd {0}", isSuccess));
            if (!isSuccess)
            {
                m_loginTaskState = LoginState.SDKInitEnd;
                RetryExecuteNetWork(StartSDKLogin);
                return;
            }
            s_sdkLogined = true;
            m_loginTaskState = LoginState.SDKLoginEnd;
            PostSDKLogin();
        }

        protected virtual void PostSDKLogin()
        {
            m_loginTaskState = LoginState.SDKLoginEnd;
            LaunchEnterGameUI();
        }

        /// <summary>
        /// Drops the login in progress; the derived task signs out of the platform and answers
        /// with OnSDKLogout.
        /// </summary>
        protected virtual void MakeSDKLogout()
        {
            m_loginTaskState = LoginState.StartSDKLogout;
            ClearGameServerLoginState();
        }

        /// <summary>
        /// Signed out: the login starts again from the SDK login.
        /// </summary>
        protected virtual void OnSDKLogout(bool isSuccess)
        {
            if (!isSuccess)
            {
                RetryExecuteNetWork(MakeSDKLogout);
                return;
            }
            s_sdkLogined = false;
            StartLoginPipeLine();
        }

        #endregion

        #region server and announcement

        protected abstract void LaunchEnterGameUIWithGameSettingTokenAndServer();

        protected abstract void LaunchEnterGameUIWithUIInputAccountAndServer();

        /// <summary>
        /// Chooses the game server: from the downloaded server list when the game has one to
        /// choose from, otherwise the server of the last login.
        /// </summary>
        protected void LaunchEnterGameUI()
        {
            if (IsNeedSelectServer())
            {
                m_loginTaskState = LoginState.DownloadServerList;
                m_corutineHelper.StartCorutine(DownloadServerList(OnDownloadServerListEnd));
                return;
            }
            OnGameServerConfirmed(GetLastLoginedServerId());
        }

        protected abstract bool IsNeedSelectServer();

        protected abstract IEnumerator DownloadServerList(Action<bool> onEnd);

        protected virtual void OnDownloadServerListEnd(bool isSuccess)
        {
            if (!isSuccess)
            {
                RetryExecuteNetWork(LaunchEnterGameUI);
                return;
            }
            OnGameServerConfirmed(GetLastLoginedServerId());
        }

        protected abstract string GetLastLoginedServerId();

        protected abstract void InitServerCtxByServerId(string serverId);

        /// <summary>
        /// The server is chosen: its announcement (when there is one) and then the enter-game
        /// screen.
        /// </summary>
        protected void OnGameServerConfirmed(string serverId)
        {
            Debug.Log(string.Format("LoginUITaskBase.OnGameServerConfirmed serverId={0}", serverId));
            InitServerCtxByServerId(serverId);
            m_loginTaskState = LoginState.DownloadLoginAnnouncement;
            m_corutineHelper.StartCorutine(DownloadGameServerLoginAnnouncement((isSuccess) =>
            {
                if (isSuccess)
                {
                    ShowGameServerLoginAnnouncementUI(ShowEnterGameUI);
                }
                else
                {
                    ShowEnterGameUI();
                }
            }));
        }

        /// <summary>
        /// onEnd(true) when there is an announcement to show.
        /// </summary>
        protected abstract IEnumerator DownloadGameServerLoginAnnouncement(Action<bool> onEnd);

        protected abstract void ShowGameServerLoginAnnouncementUI(Action onEnd = null);

        /// <summary>
        /// The screen waits for the player to enter the game (OnEnterGameConfirmed).
        /// </summary>
        protected virtual void ShowEnterGameUI()
        {
            m_loginTaskState = LoginState.WaitForEnterGame;
        }

        #endregion

        #region game server login

        /// <summary>
        /// The player enters the game: the login agent gives the auth token, then the auth login.
        /// </summary>
        protected void OnEnterGameConfirmed()
        {
            Debug.Log("LoginUITaskBase.OnEnterGameConfirmed");
            m_loginTaskState = LoginState.StartLoginAgentLogin;
            m_corutineHelper.StartCorutine(StartLoginAgentLogin(LoginAgentLoginEnd));
        }

        /// <summary>
        /// onEnd(errCode, gameUserId, authToken); errCode 0 on success.
        /// </summary>
        protected abstract IEnumerator StartLoginAgentLogin(Action<int, string, string> onEnd);

        protected virtual void LoginAgentLoginEnd(int errCode, string loginUserId, string authToken)
        {
            if (errCode != 0)
            {
                Debug.LogError(string.Format("LoginUITaskBase.LoginAgentLoginEnd errCode={0}", errCode));
                ClearGameServerLoginState();
                return;
            }
            m_gameUserId = loginUserId;
            m_authtoken = authToken;
            StartAuthLogin();
        }

        /// <summary>
        /// Connects to the game server and sends LoginByAuthTokenReq; the answer comes to
        /// OnLoginByAuthTokenAck.
        /// </summary>
        protected virtual void StartAuthLogin()
        {
            Debug.Log(string.Format("LoginUITaskBase.StartAuthLogin {0}:{1} user={2}",
                m_authLoginServerAddress, m_authLoginServerPort, m_gameUserId));
            m_loginTaskState = LoginState.StartAuthLogin;
            RegisterPlayerContextEvents();
            m_msgAckTimeOut.Post(LoginMsgAckTimeOutSeconds);
            if (!StartGameAuthLogin())
            {
                Debug.LogError("LoginUITaskBase.StartAuthLogin fail to start the auth login");
                m_msgAckTimeOut.Cancel();
                OnLoginByAuthTokenAck(LoginStartFailedResult, null, false);
            }
        }

        protected virtual bool StartGameAuthLogin()
        {
            var playerCtx = GameManager.Instance.PlayerContext;
            if (playerCtx == null)
            {
                return false;
            }
            return playerCtx.StartGameAuthLogin(m_authLoginServerAddress, m_authLoginServerPort, m_authtoken,
                GameManager.Instance.CurrLocalization, m_loginChannelId, m_bornChannelId, m_authLoginServerDomain);
        }

        /// <summary>
        /// True when the auth login succeeded. The session login follows on the next tick, or,
        /// when the server redirects, once it has dropped the connection.
        /// </summary>
        protected virtual bool OnLoginByAuthTokenAck(int ret, string sessionToken, bool needRedirect)
        {
            m_msgAckTimeOut.Cancel();
            if (ret != 0)
            {
                ClearGameServerLoginState();
                return false;
            }
            m_lastSessionToken = sessionToken;
            if (needRedirect)
            {
                m_loginTaskState = LoginState.RedirectWaitDisconnect;
                return true;
            }
            PostDelayTicksExecuteAction(StartSessionLogin, 1);
            return true;
        }

        /// <summary>
        /// Sends LoginBySessionTokenReq; the answer comes to OnLoginBySessionTokenAck.
        /// </summary>
        protected void StartSessionLogin()
        {
            Debug.Log("LoginUITaskBase.StartSessionLogin");
            m_loginTaskState = LoginState.StartSessionLogin;
            RegisterPlayerContextEvents();
            m_msgAckTimeOut.Post(LoginMsgAckTimeOutSeconds);
            if (StartGameSessionLogin())
            {
                return;
            }
            m_msgAckTimeOut.Cancel();
            // A session kept from an earlier run can only be used on a connection of this run;
            // with none, log in anew when there is an auth token.
            if (!string.IsNullOrEmpty(m_authtoken))
            {
                Debug.Log("LoginUITaskBase.StartSessionLogin no session on this connection, auth login instead");
                StartAuthLogin();
                return;
            }
            Debug.LogError("LoginUITaskBase.StartSessionLogin fail to start the session login");
            OnLoginBySessionTokenAck(LoginStartFailedResult);
        }

        protected virtual bool StartGameSessionLogin()
        {
            var playerCtx = GameManager.Instance.PlayerContext;
            return playerCtx != null && playerCtx.StartGameSessionLogin();
        }

        /// <summary>
        /// True when the session login succeeded; the player's data is asked for on the next
        /// tick.
        /// </summary>
        protected virtual bool OnLoginBySessionTokenAck(int ret)
        {
            m_msgAckTimeOut.Cancel();
            if (ret != 0)
            {
                ClearGameServerLoginState();
                return false;
            }
            m_loginTaskState = LoginState.SessionLoginEnd;
            PostDelayTicksExecuteAction(StartPlayerInfoInitReq, 1);
            return true;
        }

        /// <summary>
        /// Asks for the player's data (PlayerInfoInitReq) and goes on at its end notification.
        /// </summary>
        protected virtual void StartPlayerInfoInitReq()
        {
            m_loginTaskState = LoginState.StartPlayerInfoInit;
            var playerCtx = GameManager.Instance.PlayerContext;
            Action onEnd = null;
            onEnd = () =>
            {
                playerCtx.EventOnPlayerInfoInitEnd -= onEnd;
                if (State != TaskState.Stopped && m_loginTaskState == LoginState.StartPlayerInfoInit)
                {
                    OnPlayerInfoInitEnd();
                }
            };
            playerCtx.EventOnPlayerInfoInitEnd += onEnd;
            if (!playerCtx.SendPlayerInfoInitReq())
            {
                Debug.LogError("LoginUITaskBase.StartPlayerInfoInitReq fail to send");
                playerCtx.EventOnPlayerInfoInitEnd -= onEnd;
                ClearGameServerLoginState();
                ShowEnterGameUI();
            }
        }

        protected virtual void OnPlayerInfoInitEnd()
        {
            m_loginTaskState = LoginState.PlayerInfoInitEnd;
            LauncheMainUI();
        }

        /// <summary>
        /// The player is logged in and has the data: the game's first screen.
        /// </summary>
        protected abstract void LauncheMainUI();

        /// <summary>
        /// The server's config data differs from the client's for the file named.
        /// </summary>
        protected virtual void OnConfigDataMd5InfoNtf(string fileNameWithErrorMd5, string localMd5, string serverMd5)
        {
            Debug.LogError(string.Format("LoginUITaskBase.OnConfigDataMd5InfoNtf config data {0} differs from the server's: local md5 {1}, server md5 {2}",
                fileNameWithErrorMd5, localMd5, serverMd5));
        }

        /// <summary>
        /// Stops waiting for the login, lets go of the connection's events and closes the
        /// connection, so the next try starts afresh.
        /// </summary>
        protected void ClearGameServerLoginState()
        {
            m_msgAckTimeOut.Cancel();
            var playerCtx = m_eventPlayerContext ?? GameManager.Instance.PlayerContext;
            UnregisterPlayerContextEvents();
            if (playerCtx != null)
            {
                playerCtx.CloseGameServerConnection();
            }
        }

        #endregion

        #region connection events and the ack timeout

        protected abstract void OnGameServerConnected();

        protected abstract void OnGameServerDisconnected();

        protected abstract void OnGameServerNetworkError();

        protected abstract void OnWaitingMsgAckOutTime();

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
            playerCtx.EventOnGameServerConnected += OnPlayerContextGameServerConnected;
            playerCtx.EventOnGameServerDisconnected += OnPlayerContextGameServerDisconnected;
            playerCtx.EventOnGameServerError += OnPlayerContextGameServerError;
            playerCtx.EventOnLoginByAuthTokenAck += OnPlayerContextLoginByAuthTokenAck;
            playerCtx.EventOnLoginBySessionTokenAck += OnPlayerContextLoginBySessionTokenAck;
        }

        private void UnregisterPlayerContextEvents()
        {
            var playerCtx = m_eventPlayerContext;
            if (playerCtx == null)
            {
                return;
            }
            m_eventPlayerContext = null;
            playerCtx.EventOnGameServerConnected -= OnPlayerContextGameServerConnected;
            playerCtx.EventOnGameServerDisconnected -= OnPlayerContextGameServerDisconnected;
            playerCtx.EventOnGameServerError -= OnPlayerContextGameServerError;
            playerCtx.EventOnLoginByAuthTokenAck -= OnPlayerContextLoginByAuthTokenAck;
            playerCtx.EventOnLoginBySessionTokenAck -= OnPlayerContextLoginBySessionTokenAck;
        }

        private void OnPlayerContextGameServerConnected()
        {
            OnGameServerConnected();
        }

        private void OnPlayerContextGameServerDisconnected()
        {
            Debug.Log(string.Format("LoginUITaskBase: game server disconnected in {0}", m_loginTaskState));
            OnGameServerDisconnected();
        }

        private void OnPlayerContextGameServerError(int err, string exceptionInfo)
        {
            Debug.LogError(string.Format("LoginUITaskBase: game server error {0} {1} in {2}", err, exceptionInfo, m_loginTaskState));
            OnGameServerNetworkError();
        }

        private void OnPlayerContextLoginByAuthTokenAck(int result, bool needRedirect, string sessionToken)
        {
            if (m_loginTaskState != LoginState.StartAuthLogin)
            {
                Debug.LogError(string.Format("LoginUITaskBase: LoginByAuthTokenAck in {0} dropped", m_loginTaskState));
                return;
            }
            OnLoginByAuthTokenAck(result, sessionToken, needRedirect);
        }

        private void OnPlayerContextLoginBySessionTokenAck(int result)
        {
            if (m_loginTaskState != LoginState.StartSessionLogin)
            {
                Debug.LogError(string.Format("LoginUITaskBase: LoginBySessionTokenAck in {0} dropped", m_loginTaskState));
                return;
            }
            OnLoginBySessionTokenAck(result);
        }

        #endregion
    }
}
