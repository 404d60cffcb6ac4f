/*
 * Sends one guild production info request as a network transaction task and captures the server's
 * result code. RegisterNetworkEvent subscribes the ack handler on the player context, and
 * StartNetWorking sends the request with the stored production version. The handler stores the
 * result and stops the task. UnregisterNetworkEvent removes the same handler.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using NetWorkTransactionTask = EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GetGuildProductionInfoReqNetTask : NetWorkTransactionTask
    {
        //入参
        private readonly uint m_productionVersion;

        //出参
        private int m_result;
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }
        public GetGuildProductionInfoReqNetTask(uint productionVersion) : base(10f, true, false, false)
        {
            // int.MinValue means no ack has arrived yet, so a caller reading Result after a
            // timeout or failed send sees int.MinValue rather than a server code.
            m_result = int.MinValue;
            m_productionVersion = productionVersion;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGetGuildProductionInfoAck += OnGetGuildProductionInfoAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGetGuildProductionInfoAck -= OnGetGuildProductionInfoAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // This is false when the player context is not a ProjectXPlayerContext or when the
            // send call fails. The && short-circuit skips the send if there is no context.
            return playerCtx != null 
                 && playerCtx.SendGetGuildProductionInfoReq(m_productionVersion);
        }

        /// <summary>
        /// Any ack raised while subscribed ends this task, because the handler does not check which
        /// request it answers.
        /// </summary>
        void OnGetGuildProductionInfoAck(int result)
        {
            m_result = result;

            Stop();
        }
    }
}
