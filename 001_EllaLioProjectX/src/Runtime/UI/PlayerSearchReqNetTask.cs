/*
 * Looks up a single player by name. StartNetWorking sends the name through the player context, and
 * the acknowledgement handler attached in RegisterNetworkEvent stores the returned
 * PlayerSimplestInfo and stops the task. PlayerSimplestInfo then exposes that result.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class PlayerSearchReqNetTask : NetWorkTransactionTask
    {
        private string m_playerName;
        /// <summary>
        /// Stays unassigned until the acknowledgement arrives, so a task that stops for any other
        /// reason leaves this at its default.
        /// </summary>
        private PlayerSimplestInfo m_playerSimplestInfo;

        public PlayerSearchReqNetTask(string playerName) : base(10f, true, false, false)
        {
            m_playerName = playerName;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnPlayerSearchAck += OnPlayerSearchAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnPlayerSearchAck -= OnPlayerSearchAck;
            }
        }
        
        protected override bool StartNetWorking()
        {
             base.StartNetWorking();
             ProjectXPlayerContext playerCtx =
                 GameManager.Instance.PlayerContext as ProjectXPlayerContext;
             // Returns false without sending when the player context is not a
             // ProjectXPlayerContext.
             return playerCtx != null && playerCtx.SendPlayerSearchReq(m_playerName);
        }

        private void OnPlayerSearchAck(PlayerSimplestInfo playerSimplestInfo)
        {
            // Whatever the event delivers is stored as is, and the task ends after the first
            // acknowledgement.
            m_playerSimplestInfo = playerSimplestInfo;
            Stop();
        }

        public PlayerSimplestInfo PlayerSimplestInfo
        {
            get { return m_playerSimplestInfo; }
        }
    }
}
