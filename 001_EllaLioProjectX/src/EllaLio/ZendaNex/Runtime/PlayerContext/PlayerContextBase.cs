using System;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.PlayerContext
{
    /// <summary>
    /// The player's side of the game session: it logs in through the network client, takes what
    /// the client reports (IPlayerContextNetworkEventHandler) and passes it on as events, and
    /// keeps the server's clock. The game's own context derives from it and handles the messages.
    /// </summary>
    public abstract class PlayerContextBase : IPlayerContextNetworkEventHandler
    {
        protected IPlayerContextNetworkClient m_networkClient;

        protected string m_sessionToken;
        protected string m_localization;
        protected int m_loginChannelId;
        protected int m_bornChannelId;

        protected bool m_isNetworkClientBlocked;
        protected bool m_isInited;

        // Server time minus local time, set by SyncServerTime.
        protected TimeSpan m_serverTimeOffset = TimeSpan.Zero;

        public event Action EventOnGameServerConnected;
        public event Action EventOnGameServerDisconnected;
        public event Action<int, string> EventOnGameServerError;
        public event Action<int, bool, string> EventOnLoginByAuthTokenAck;
        public event Action<int> EventOnLoginBySessionTokenAck;

        public abstract event Action<object> EventOnPlayerInfoInitAck;
        public abstract event Action EventOnPlayerInfoInitEnd;

        protected PlayerContextBase()
        {
            EventOnPlayerInfoInitEnd += OnPlayerInfoInitEndInBase;
        }

        /// <summary>
        /// The auth token a client without a login service sends: the user id and the password
        /// joined by ':'; a server that takes such tokens splits it there.
        /// </summary>
        public static string CreateFakeAuthToken(string gameUserId, string password)
        {
            return string.Format("{0}:{1}", gameUserId, password);
        }

        public void SetNetworkClient(IPlayerContextNetworkClient networkClient)
        {
            m_networkClient = networkClient;
        }

        /// <summary>
        /// Takes what the network client has received, unless it is blocked.
        /// </summary>
        public virtual void Tick()
        {
            if (m_networkClient != null && !m_isNetworkClientBlocked)
            {
                m_networkClient.Tick();
            }
        }

        /// <summary>
        /// While blocked, received messages wait in the client and no handler runs (the game
        /// blocks it while a scene change must not be disturbed).
        /// </summary>
        public void BlockNetworkClient(bool isBlock)
        {
            m_isNetworkClientBlocked = isBlock;
        }

        #region login

        /// <summary>
        /// Connects to the game server and logs in with the auth token; the result comes through
        /// EventOnLoginByAuthTokenAck.
        /// </summary>
        public bool StartGameAuthLogin(string serverAddress, int serverPort, string authToken, string localization,
            int loginChannelId, int bornChannelId, string serverDomain = null)
        {
            if (m_networkClient == null)
            {
                Debug.LogError("PlayerContextBase.StartGameAuthLogin fail: no network client");
                return false;
            }
            m_localization = localization;
            m_loginChannelId = loginChannelId;
            m_bornChannelId = bornChannelId;
            return m_networkClient.LoginByAuthToken(serverAddress, serverPort, authToken, GetClientVersion(),
                GetDeviceId(), localization, loginChannelId, bornChannelId, serverDomain);
        }

        /// <summary>
        /// Logs in again with the session token of the last auth login; false when there is none.
        /// </summary>
        public bool StartGameSessionLogin()
        {
            if (m_networkClient == null || string.IsNullOrEmpty(m_sessionToken))
            {
                // Expected on the first login of a run: the token a login screen keeps from an
                // earlier run belongs to no connection of this one, and its caller logs in anew.
                Debug.Log("PlayerContextBase.StartGameSessionLogin: no network client or session token");
                return false;
            }
            return m_networkClient.LoginBySessionToken(m_sessionToken, GetClientVersion(), m_localization,
                m_loginChannelId, m_bornChannelId);
        }

        /// <summary>
        /// Asks the server to end the connection; the end comes as EventOnGameServerDisconnected.
        /// False when there is no open connection.
        /// </summary>
        public bool DisconnectGameServer()
        {
            return m_networkClient != null && m_networkClient.Disconnect();
        }

        /// <summary>
        /// Drops the connection at once, with no event; a later session login connects again to
        /// the same server.
        /// </summary>
        public void CloseGameServerConnection()
        {
            if (m_networkClient != null)
            {
                m_networkClient.Close();
            }
        }

        public abstract bool SendPlayerInfoInitReq();

        /// <summary>
        /// Asks the server again for the player's data after a session login; isOnlyCheck asks
        /// only whether the data cached here is still current.
        /// </summary>
        public abstract bool SendPlayerInfoReqOnReloginBySession(bool isOnlyCheck);

        public abstract bool IsPlayerInfoInitAck4CheckOnly(object msg);

        public abstract bool IsDataCacheDirtyByPlayerInfoInitAck(object msg, out bool raiseCriticalDataCacheDirty);

        protected abstract string GetDeviceId();

        protected abstract string GetClientVersion();

        public bool IsInited()
        {
            return m_isInited;
        }

        private void OnPlayerInfoInitEndInBase()
        {
            m_isInited = true;
        }

        /// <summary>
        /// Called by the derived context when the server ends the player info init: the context
        /// counts as initialised from then on.
        /// </summary>
        protected void OnPlayerInfoInitEndNtf()
        {
            OnPlayerInfoInitEndInBase();
        }

        #endregion

        #region server time

        public DateTime GetCurrServerTime()
        {
            return Timer.m_currTime + m_serverTimeOffset;
        }

        /// <summary>
        /// serverTime is the server's clock when it sent the message being handled; its offset is
        /// taken from the moment the message was received, not from the later one it is handled at.
        /// </summary>
        protected void SyncServerTime(DateTime serverTime)
        {
            m_serverTimeOffset = serverTime - m_networkClient.MessageReceivedTime;
        }

        #endregion

        #region IPlayerContextNetworkEventHandler

        public virtual void OnGameServerConnected()
        {
            EventOnGameServerConnected?.Invoke();
        }

        public virtual void OnGameServerDisconnected()
        {
            var handlers = EventOnGameServerDisconnected;
            handlers?.Invoke();
            // The game's session dropped (the server closed the connection) with no login or
            // relogin task holding it: log in again by the session.
            if (m_isInited && (handlers == null || !Array.Exists(handlers.GetInvocationList(),
                    handler => handler.Target is UI.LoginUITaskBase || handler.Target is UI.ReloginBySessionUITaskBase)))
            {
                Debug.Log("PlayerContextBase.OnGameServerDisconnected: the session dropped, relogin by session");
                TaskNs.NetWorkTransactionTask.ReLoginBySession(null);
            }
        }

        public virtual void OnGameServerError(int err, string excepionInfo = null)
        {
            Debug.LogError(string.Format("PlayerContextBase.OnGameServerError err={0} info={1}", err, excepionInfo));
            EventOnGameServerError?.Invoke(err, excepionInfo);
        }

        public virtual void OnLoginByAuthTokenAck(int result, bool needRedirect, string sessionToken)
        {
            if (result == 0 && !string.IsNullOrEmpty(sessionToken))
            {
                m_sessionToken = sessionToken;
            }
            EventOnLoginByAuthTokenAck?.Invoke(result, needRedirect, sessionToken);
        }

        public virtual void OnLoginBySessionTokenAck(int result)
        {
            EventOnLoginBySessionTokenAck?.Invoke(result);
        }

        public abstract void OnGameServerMessage(object msg, int msgId);

        #endregion
    }
}
