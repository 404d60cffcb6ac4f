/*
 * Requests the solar system player list from a given start index and keeps the ack once it
 * arrives. Subscribing to the ack event, sending and unsubscribing all go through the ProjectX
 * player context, and each step is skipped when that context is missing. The ack handler records
 * the reply and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GetSolarSystemPlayerListReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// -1 means no ack has been handled yet; otherwise it is the Result code copied from the
        /// ack.
        /// </summary>
        public int m_ackResult = -1;
        public SolarSystemPlayerListAck m_playerListAckInfo;
        /// <summary>
        /// Set once at construction and sent unchanged with the request.
        /// </summary>
        readonly int m_startIndex;

        public GetSolarSystemPlayerListReqNetTask(int startIndex)
            : base(10.0f, true, false, false)
        {
            m_startIndex = startIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (playerContext != null)
            {
                playerContext.EventOnGetSolarSystemPlayerListAck += OnGetSolarSystemPlayerListAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (playerContext != null)
            {
                playerContext.EventOnGetSolarSystemPlayerListAck -= OnGetSolarSystemPlayerListAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            return playerContext != null
               && playerContext.SendGetSolarSystemPlayerListReq(m_startIndex);
        }

        /// <summary>
        /// Both fields are written before Stop, so they already hold the ack when the task stops.
        /// </summary>
        void OnGetSolarSystemPlayerListAck(SolarSystemPlayerListAck ack)
        {
            m_ackResult = ack.Result;
            m_playerListAckInfo = ack;
            Stop();
        }
    }
}
