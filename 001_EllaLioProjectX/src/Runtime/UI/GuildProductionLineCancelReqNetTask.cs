/*
 * Asks the server to cancel one guild production line, identified by its ulong id, and keeps the
 * returned result code. The task subscribes to the cancel ack on the player context, sends the
 * request in StartNetWorking, and stops when the ack handler runs. The unregister step detaches
 * the handler again.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using NetWorkTransactionTask = EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildProductionLineCancelReqNetTask : NetWorkTransactionTask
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
        public GuildProductionLineCancelReqNetTask(ulong lineId) : base(10f, true, false, false)
        {
            // This sentinel stays in Result until OnGuildProductionLineCancelAck runs, which
            // separates "no reply" from every value the server sends.
            m_result = int.MinValue;
            m_lineId = lineId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildProductionLineCancelAck += OnGuildProductionLineCancelAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildProductionLineCancelAck -= OnGuildProductionLineCancelAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send is only attempted when the current player context casts to
            // ProjectXPlayerContext. Otherwise StartNetWorking returns false.
            return playerCtx != null 
                 && playerCtx.SendGuildProductionLineCancelReq(m_lineId);
        }

        /// <summary>
        /// The result is stored before Stop() is called, so anything reacting to the task ending
        /// can already read it.
        /// </summary>
        void OnGuildProductionLineCancelAck(int result)
        {
            m_result = result;

            Stop();
        }
    }
}
