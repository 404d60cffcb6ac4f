/*
 * Requests one guild battle report's info from the server and waits for its acknowledgement.
 * Registering network events subscribes to the player context's ack event. Starting the network
 * work sends the request for the stored report id. The ack handler records the result code and
 * stops the task, so callers read Result after it ends.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildBattleReportInfoReqNetTask : NetWorkTransactionTask
    {
        private ulong m_reportId = 0;
        /// <summary>
        /// int.MinValue means no acknowledgement has arrived yet; Result returns it until
        /// OnGuildBattleReportInfoAck runs.
        /// </summary>
        private int m_result = int.MinValue;

        public GuildBattleReportInfoReqNetTask(ulong reportId)
            :base(10, true, false, false)
        {
            m_reportId = reportId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnGuildBattleReportInfoAck += OnGuildBattleReportInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnGuildBattleReportInfoAck -= OnGuildBattleReportInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send result goes back to the base task; only the ack handler ends the task.
            bool ret = playerCtx.SendGuildBattleReportInfoReq(m_reportId);
            return ret;
        }

        private void OnGuildBattleReportInfoAck(int result)
        {
            m_result = result;
            Stop();
        }

        public int Result
        {
            get { return m_result; }
        }
    }
}
