/*
 * Sends a character observe request for the given game user id and waits for the matching ack from
 * the ProjectX player context. RegisterNetworkEvent subscribes the ack handler, StartNetWorking
 * sends the request, and the handler stores the ack and stops the task. UnregisterNetworkEvent
 * removes the subscription.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharactorObserveReqNetTas : NetWorkTransactionTask
    {
        /// <summary>
        /// Stays -1 until an ack is handled, so -1 after the task ends means no ack came.
        /// </summary>
        public int m_ackResult = -1;
        public CharactorObserverAck m_charactorObserverAckInfo;
        readonly string m_destGameUserId;


        public CharactorObserveReqNetTas(string destGameUserId)
            : base(10.0f, true, false, false)
        {
            m_destGameUserId = destGameUserId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (playerContext != null)
            {
                playerContext.EventOnCharactorObserverAck += OnCharactorObserverAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (playerContext != null)
            {
                playerContext.EventOnCharactorObserverAck -= OnCharactorObserverAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // With no ProjectX context nothing is sent and false is returned; otherwise the send
            // call's own result is returned.
            return playerContext != null
               && playerContext.SendCharactorObserveReq(m_destGameUserId);
        }

        void OnCharactorObserverAck(CharactorObserverAck ack)
        {
            m_ackResult = ack.Result;
            m_charactorObserverAckInfo = ack;
            Stop();
        }
    }
}
