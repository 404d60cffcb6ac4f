/*
 * Sends a request through the player context to take a ship out of the station toward another user
 * given by id, and waits for the result. The handlers subscribed at registration are removed at
 * unregistration using the same method groups, so the context no longer calls into this task once
 * it is unregistered. A nonzero ack code calls Stop immediately. After a zero code, the task stays
 * subscribed until the space-enter notification calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationLeaveForGuildMemberNetTask : NetWorkTransactionTask
    {
        public  ulong m_shipInstanceId;
        public string m_targetGameUserId;
        public int m_result;

        public SpaceStationLeaveForGuildMemberNetTask(ulong shipInstanceId, string targetGameUserId) : base(10, true)
        {
            m_shipInstanceId = shipInstanceId;
            m_targetGameUserId = targetGameUserId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForGuildMemberAck += OnSpaceStationLeaveForGuildMemberAck;
            playerCtx.EventOnSpaceEnterNtf += OnSpaceEnterNtf;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForGuildMemberAck-= OnSpaceStationLeaveForGuildMemberAck;
            playerCtx.EventOnSpaceEnterNtf -= OnSpaceEnterNtf;
        }


        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendSpaceStationLeaveForGuildMemberReq(m_shipInstanceId, m_targetGameUserId);
        }

        private void OnSpaceStationLeaveForGuildMemberAck(int result)
        {
            m_result = result;

            if (m_result != 0)
            {
                Stop();
            }
        }

        /// <summary>
        /// The isLeaveStation flag is ignored; any space-enter notification received while
        /// registered calls Stop.
        /// </summary>
        private void OnSpaceEnterNtf(bool isLeaveStation)
        {
            Stop();
        }
    }
}
