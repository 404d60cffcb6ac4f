using System;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.TaskNs
{
    /// <summary>
    /// One request to the game server and the wait for its answer. A subclass sends in
    /// StartNetWorking, hooks its ack in RegisterNetworkEvent and calls Stop when the ack comes.
    /// When no ack comes within the timeout, or the connection drops, the task stops by itself
    /// with IsNetworkError set; callers read the outcome in EventOnStop.
    /// </summary>
    public class NetWorkTransactionTask : Task
    {
        /// <summary>
        /// Raised on a network error of a task made with reloginOnNetworkError: the game logs in
        /// again by session and then calls the action, which sends the request once more.
        /// </summary>
        public static event Action<Action> EventReLoginBySession;

        /// <summary>
        /// Raised when the game has to go back to the login UI; the argument tells whether the
        /// cached player data is dirty.
        /// </summary>
        public static event Action<bool> EventReturnToLoginUI;

        /// <summary>
        /// Raised with true while a task that blocks the UI waits for its answer, false after.
        /// </summary>
        public static event Action<bool> EventShowUIWaiting;

        protected float m_netWorkingTimeOut;
        protected bool m_blockGlobalUIInput;
        protected bool m_reloginOnNetworkError;
        protected bool m_returnToLoginOnNetworkError;

        protected DateTime? m_timeOutTime;
        protected bool m_isNetworkError;
        protected bool m_isTimeOut;
        private bool m_isNetworkEventRegistered;
        private bool m_isUIBlocked;
        private readonly string m_uiBlockName;
        private static int m_taskSerial;

        /// <summary>
        /// netWorkingTimeOut: seconds to wait for the answer (0 or less: no limit).
        /// blockGlobalUIInput: the UI takes no input while the task waits.
        /// reloginOnNetworkError: a timeout or lost connection asks for a re-login by session,
        /// after which the request is sent again.
        /// returnToLoginOnNetworkError: a timeout or lost connection sends the game back to the
        /// login UI.
        /// </summary>
        public NetWorkTransactionTask(float netWorkingTimeOut = 10f, bool blockGlobalUIInput = true,
            bool reloginOnNetworkError = false, bool returnToLoginOnNetworkError = false)
            : base(string.Empty)
        {
            m_netWorkingTimeOut = netWorkingTimeOut;
            m_blockGlobalUIInput = blockGlobalUIInput;
            m_reloginOnNetworkError = reloginOnNetworkError;
            m_returnToLoginOnNetworkError = returnToLoginOnNetworkError;
            m_uiBlockName = string.Format("NetWorkTransactionTask{0}", ++m_taskSerial);
        }

        /// <summary>
        /// Raises EventReLoginBySession; onReloginSuccess runs once the session login is back.
        /// </summary>
        public static void ReLoginBySession(Action onReloginSuccess)
        {
            if (EventReLoginBySession != null)
            {
                EventReLoginBySession(onReloginSuccess);
            }
        }

        /// <summary>
        /// Raises EventReturnToLoginUI.
        /// </summary>
        public static void ReturnToLoginUI(bool isDataDirty)
        {
            if (EventReturnToLoginUI != null)
            {
                EventReturnToLoginUI(isDataDirty);
            }
        }

        protected override bool OnStart(object param, Action<bool> onPipelineEnd)
        {
            m_isNetworkError = false;
            m_isTimeOut = false;
            m_timeOutTime = m_netWorkingTimeOut > 0 ? Timer.m_currTime.AddSeconds(m_netWorkingTimeOut) : null;

            RegisterNetworkEvent();
            m_isNetworkEventRegistered = true;

            if (!StartNetWorking())
            {
                // Nothing was sent, so there is nothing to wait for.
                Debug.LogError(string.Format("NetWorkTransactionTask.StartNetWorking fail {0}", GetType().Name));
                m_isNetworkError = true;
                return false;
            }

            // A reply raised while sending (a request answered from the client's own data) has
            // stopped the task already: nothing is left to wait for.
            if (m_blockGlobalUIInput && State != TaskState.Stopped)
            {
                m_isUIBlocked = true;
                UIManager.Instance.GlobalUIInputEnable(m_uiBlockName, false);
                if (EventShowUIWaiting != null)
                {
                    EventShowUIWaiting(true);
                }
            }
            return true;
        }

        protected override void OnStop()
        {
            if (m_isNetworkEventRegistered)
            {
                m_isNetworkEventRegistered = false;
                UnregisterNetworkEvent();
            }
            if (m_isUIBlocked)
            {
                m_isUIBlocked = false;
                UIManager.Instance.GlobalUIInputEnable(m_uiBlockName, true);
                if (EventShowUIWaiting != null)
                {
                    EventShowUIWaiting(false);
                }
            }
        }

        protected override void OnTick()
        {
            if (m_timeOutTime != null && m_timeOutTime.Value <= Timer.m_currTime)
            {
                Debug.LogError(string.Format("NetWorkTransactionTask time out {0}", GetType().Name));
                m_isTimeOut = true;
                OnNetworkError();
            }
        }

        /// <summary>
        /// Hooks the ack of this request; the base hooks the loss of the connection.
        /// </summary>
        protected virtual void RegisterNetworkEvent()
        {
            var playerContext = GameManager.Instance != null ? GameManager.Instance.PlayerContext : null;
            if (playerContext != null)
            {
                playerContext.EventOnGameServerDisconnected += OnGameServerDisconnected;
            }
        }

        protected virtual void UnregisterNetworkEvent()
        {
            var playerContext = GameManager.Instance != null ? GameManager.Instance.PlayerContext : null;
            if (playerContext != null)
            {
                playerContext.EventOnGameServerDisconnected -= OnGameServerDisconnected;
            }
        }

        /// <summary>
        /// Sends the request; false when it could not be sent.
        /// </summary>
        protected virtual bool StartNetWorking()
        {
            return true;
        }

        private void OnGameServerDisconnected()
        {
            Debug.LogError(string.Format("NetWorkTransactionTask game server disconnected {0}", GetType().Name));
            OnNetworkError();
        }

        /// <summary>
        /// Ends the task with IsNetworkError set, then asks for a re-login or the login UI as the
        /// task was made to.
        /// </summary>
        protected void OnNetworkError()
        {
            if (State != TaskState.Running)
            {
                return;
            }
            m_isNetworkError = true;
            Stop();

            if (m_reloginOnNetworkError && EventReLoginBySession != null)
            {
                EventReLoginBySession(() => Start());
            }
            else if (m_returnToLoginOnNetworkError)
            {
                ReturnToLoginUI(false);
            }
        }

        /// <summary>
        /// True when the task ended without an answer: not sent, timed out or disconnected.
        /// </summary>
        public bool IsNetworkError
        {
            get { return m_isNetworkError; }
        }

        public bool IsTimeOut
        {
            get { return m_isTimeOut; }
        }
    }
}
