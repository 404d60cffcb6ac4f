/*
 * Sends the guild battle simple report info request through the player context and waits for its
 * acknowledgement, keeping the result code it carries. RegisterNetworkEvent attaches the
 * acknowledgement handler, StartNetWorking sends the request, and the handler stores the code and
 * stops the task, so callers read Result once the task has ended. If the player context is not a
 * ProjectXPlayerContext, no handler is attached and StartNetWorking returns false.
 */
using UnityEngine;

using EllaLio.ZendaNex.Runtime.TaskNs;

using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildBattleSimpleReportInfoReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Stays at 0 until OnGuildBattleSimpleReportInfoAck runs.
        /// </summary>
        private int m_result;
        public GuildBattleSimpleReportInfoReqNetTask():
            base(10, true, false, false)
        {


        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var logic = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (logic != null)
            {
                logic.EventOnGuildBattleSimpleReportInfoAck += OnGuildBattleSimpleReportInfoAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var logic = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (logic != null)
            {
                logic.EventOnGuildBattleSimpleReportInfoAck -= OnGuildBattleSimpleReportInfoAck;
            }

        }

        /// <summary>
        /// The value returned by base.StartNetWorking is ignored; only the outcome of the send
        /// decides the result.
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var logic = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (logic != null)
            {
                return logic.SendGuildBattleSimpleReportInfoReq();
            }
            return false;
        }

        /// <summary>
        /// The code is stored before Stop is called, so anything that reacts to the task stopping
        /// can already read Result.
        /// </summary>
        void OnGuildBattleSimpleReportInfoAck(int result)
        {
            m_result = result;
            this.Stop();
        }

        public int Result
        {
            get
            {
                return m_result;
            }
        }

    }
}
