/*
 * Sends the player login activity open request and waits for an int result in the ack. Handler
 * subscription, the send and unsubscription all go through the ProjectX player context and are
 * skipped when it is missing. The handler records the result and then stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class PlayerLoginActivityOpenReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// -1 until the ack handler runs, so Result reads -1 if the task ended without an ack.
        /// </summary>
        int m_result = -1;

        public PlayerLoginActivityOpenReqNetTask()
            : base(10.0f, true, false, false)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (playerContext != null)
            {
                playerContext.EventOnPlayerLoginActivityOpenAck += OnPlayerLoginActivityOpenAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (playerContext != null)
            {
                playerContext.EventOnPlayerLoginActivityOpenAck -= OnPlayerLoginActivityOpenAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // Returns false without sending when there is no ProjectX context; otherwise returns
            // what the send call reports.
            return playerContext != null
                && playerContext.SendPlayerLoginActivityOpenReq();
        }

        protected void OnPlayerLoginActivityOpenAck(int result)
        {
            m_result = result;
            Stop();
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
