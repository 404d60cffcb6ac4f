/*
 * Sends a request that sets whether a guild fleet's formation is active, then waits for the ack.
 * RegisterNetworkEvent hooks the handler on the ProjectXPlayerContext and UnregisterNetworkEvent
 * unhooks it. StartNetWorking sends the fleet id and the flag, and the ack's code is stored before
 * Stop ends the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildFleetSetFormationActiveReqNetTask : NetWorkTransactionTask
    {
        private readonly ulong m_fleetId;
        private readonly bool m_isFormationActive;
        private int m_result;

        public GuildFleetSetFormationActiveReqNetTask(ulong fleetId, bool isFormationActive) : base(10f)
        {
            // -1 remains the Result if the task ends without an ack.
            m_result = -1;
            m_fleetId = fleetId;
            m_isFormationActive = isFormationActive;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var projectContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectContext != null)
            {
                projectContext.EventOnGuildFleetSetFormationActiveAck += OnGuildFleetSetFormationActiveAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var projectContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectContext != null)
            {
                projectContext.EventOnGuildFleetSetFormationActiveAck -= OnGuildFleetSetFormationActiveAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var projectContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false without sending when the player context cannot be cast, and otherwise
            // passes on whatever the send call returns.
            return projectContext != null && projectContext.SendGuildFleetSetFormationActiveReq(m_fleetId, m_isFormationActive);
        }

        private void OnGuildFleetSetFormationActiveAck(int result)
        {
            // The code is stored before Stop so it is already set when the task finishes.
            m_result = result;
            Stop();
        }

        public int Result { get { return m_result; } }
    }
}
