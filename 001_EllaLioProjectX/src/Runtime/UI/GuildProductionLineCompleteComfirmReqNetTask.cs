/*
 * Sends a completion confirmation for one guild production line and records the server's result
 * code. The flow is subscribe to the confirm ack in RegisterNetworkEvent, send in StartNetWorking,
 * then store the result and stop inside the ack handler. UnregisterNetworkEvent detaches the
 * handler, using the event and send-method names exactly as the player context declares them.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using NetWorkTransactionTask = EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildProductionLineCompleteComfirmReqNetTask : NetWorkTransactionTask
    {
        //入参
        private readonly ulong m_lineId;

        //出参
        private int m_result;
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }
        public GuildProductionLineCompleteComfirmReqNetTask(ulong lineId) : base(10f, true, false, false)
        {
            // int.MinValue stays in m_result until an ack arrives, so it marks an unanswered
            // request.
            m_result = int.MinValue;
            m_lineId = lineId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildProductionLineCompleteComfirmAck += OnGuildProductionLineCompleteComfirmAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildProductionLineCompleteComfirmAck -= OnGuildProductionLineCompleteComfirmAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // If the context cast fails, the request is never sent and the task reports a failed
            // start. The send method's own return value is passed on unchanged.
            return playerCtx != null 
                 && playerCtx.SendGuildProductionLineCompleteConfirmReq(m_lineId);
        }

        /// <summary>
        /// Any confirm ack raised while this task is subscribed completes it, whatever line the ack
        /// refers to.
        /// </summary>
        void OnGuildProductionLineCompleteComfirmAck(int result)
        {
            m_result = result;

            Stop();
        }
    }
}
