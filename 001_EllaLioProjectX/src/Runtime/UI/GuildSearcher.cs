/*
 * Searches for guilds to join. GuildSearcher.SendGetGuildListNetTask builds a
 * GuildSearch4JoinReqNetworkTask from the key, the language and the isSearchGuildName flag, hooks
 * its stop event and starts it. The task sends the search through the player context, records the
 * server result code when the acknowledgement comes, and stops. The stop handler then reports
 * success to the caller as a bool.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildSearcher
    {
        public static void SendGetGuildListNetTask(string key, GuildAllianceLanguageType languageType, bool isSearchGuildName, Action<bool> callBackEvent)
        {
            // The language enum is passed to the request as its int value.
            var task = new GuildSearch4JoinReqNetworkTask(key, (int)languageType, isSearchGuildName);
            // The callback runs only when the stopped task is a GuildSearch4JoinReqNetworkTask and
            // stopped without a network error, and it receives true when the result is 0.
            // Otherwise it is not called.
            task.EventOnStop += (Task task1) =>
            {
                var searchCurrTask = task1 as GuildSearch4JoinReqNetworkTask;
                if (searchCurrTask != null && !searchCurrTask.IsNetworkError)
                {
                    if (searchCurrTask.Result != 0)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(searchCurrTask.Result, true);
                    }
                    if (callBackEvent != null)
                    {
                        callBackEvent(searchCurrTask.Result == 0);
                    }
                }
            };
            task.Start(null, null);
        }
    }

    public class GuildSearch4JoinReqNetworkTask : NetWorkTransactionTask
    {

        /// <summary>
        /// Is 0 both before the acknowledgement and on success, which is why the stop handler
        /// checks IsNetworkError first.
        /// </summary>
        private int m_result;
        private readonly string m_key;
        private readonly int m_languageType;
        private readonly bool m_isSearchGuildName;

        public GuildSearch4JoinReqNetworkTask(string key, int languageType, bool isSearchGuildName)
            : base(10f, true)
        {
            m_key = key;
            m_languageType = languageType;
            m_isSearchGuildName = isSearchGuildName;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildSearch4JoinAck += OnGuildSearch4JoinAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildSearch4JoinAck -= OnGuildSearch4JoinAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null)
            {
                // Returns false when the player context is not a ProjectXPlayerContext.
                return playerCtx.SendGuildSearch4JoinReq(m_key, m_languageType, m_isSearchGuildName);
            }
            else
            {
                return false;
            }
        }

        void OnGuildSearch4JoinAck(int result)
        {
            m_result = result;
            if (m_result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(m_result, true);
            }
            this.Stop();
        }

        public int Result
        {
            get
            {
                return m_result;
            }
        }
    }
}
