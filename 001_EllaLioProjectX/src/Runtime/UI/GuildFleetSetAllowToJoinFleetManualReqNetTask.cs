/*
 * Sends one request that turns manual joining on or off for a guild fleet, then waits for the
 * answer. The constructor fixes the fleet id and the flag. RegisterNetworkEvent and
 * UnregisterNetworkEvent hook the ack handler on the player context, and StartNetWorking sends the
 * request. The ack handler stores the server's result code and stops the task, after which Result
 * can be read.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildFleetSetAllowToJoinFleetManualReqNetTask : NetWorkTransactionTask
    {
        private readonly ulong m_fleetId;
        private readonly bool m_allowToJoinFleetManual;
        /// <summary>
        /// Not initialised, so Result reads 0 until an ack arrives.
        /// </summary>
        private int m_result;

        /// <summary>
        /// blockGlobalUIInput false leaves the UI input to the caller, which blocks its own.
        /// </summary>
        public GuildFleetSetAllowToJoinFleetManualReqNetTask(ulong fleetId, bool allowToJoinFleetManual, bool blockGlobalUIInput = true)
            : base(10f, blockGlobalUIInput, false, false)
        {
            m_fleetId = fleetId;
            m_allowToJoinFleetManual = allowToJoinFleetManual;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var projectContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // If the player context is not a ProjectXPlayerContext, no handler is added and no ack
            // can finish the task.
            if (projectContext != null)
            {
                projectContext.EventOnGuildFleetSetAllowToJoinFleetManualAck += OnGuildFleetSetAllowToJoinFleetManualAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var projectContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectContext != null)
            {
                projectContext.EventOnGuildFleetSetAllowToJoinFleetManualAck -= OnGuildFleetSetAllowToJoinFleetManualAck;
            }
        }

        protected override bool StartNetWorking()
        {
            // The base return value is ignored, so success depends only on the cast and the send
            // call.
            base.StartNetWorking();
            var projectContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The short-circuit means nothing is sent without the context, and false then reports
            // that the request could not start.
            return projectContext != null && projectContext.SendGuildFleetSetAllowToJoinFleetManualReq(m_fleetId, m_allowToJoinFleetManual);
        }

        /// <summary>
        /// Any ack of this kind that arrives while the handler is registered completes the task,
        /// because the handler compares no fleet id.
        /// </summary>
        private void OnGuildFleetSetAllowToJoinFleetManualAck(int result)
        {
            m_result = result;
            Stop();
        }

        public int Result { get { return m_result; } }
    }
}
