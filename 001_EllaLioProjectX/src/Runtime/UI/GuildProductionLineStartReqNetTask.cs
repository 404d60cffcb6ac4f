/*
 * Starts production on one guild production line with a chosen template id and records the
 * server's result code. Both values are fixed at construction and sent together by StartNetWorking
 * through the player context. The start ack handler is hooked in RegisterNetworkEvent and unhooked
 * in UnregisterNetworkEvent, and when it fires it stores the result and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using NetWorkTransactionTask = EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildProductionLineStartReqNetTask : NetWorkTransactionTask
    {
        //入参
        private readonly ulong m_lineId;
        /// <summary>
        /// The template id goes to the server as given, alongside the line id.
        /// </summary>
        private readonly int m_templeteId;

        //出参
        private int m_result;
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }
        public GuildProductionLineStartReqNetTask(ulong lineId, int templeteId) : base(10f, true, false, false)
        {
            // int.MinValue is the "no ack yet" marker. It survives in Result if the task ends by
            // any path other than the ack handler.
            m_result = int.MinValue;
            m_lineId = lineId;
            m_templeteId = templeteId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildProductionLineStartAck += OnGuildProductionLineStartAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildProductionLineStartAck -= OnGuildProductionLineStartAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // A missing or differently typed player context makes this false before any send. A
            // successful cast returns the send method's result directly.
            return playerCtx != null 
                 && playerCtx.SendGuildProductionLineStartReq(m_lineId, m_templeteId);
        }

        /// <summary>
        /// Unlike the handlers in the other production tasks, this one is protected. It still just
        /// stores the result and stops the task.
        /// </summary>
        protected void OnGuildProductionLineStartAck(int result)
        {
            m_result = result;

            Stop();
        }
    }
}
