/*
 * Asks the server for one alliance's details and hands them to an optional callback. StartTask
 * creates the task, hooks its stop event and starts it. RegisterNetworkEvent and
 * UnregisterNetworkEvent attach and detach the alliance-info ack handler on the current player
 * context, and StartNetWorking sends the request. OnAllianceInfoAck keeps the reply and stops the
 * task, so the stop handler can pass the data on.
 */
namespace EllaLio.ProjectX.Runtime
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Runtime.UI;
    using PlayerContext;
    using System;
    using System.Runtime.CompilerServices;

    public class AllianceInfoReqNetworkTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly uint m_allianceId;
        /// <summary>
        /// Filled from the ack even when the result code is nonzero, so it is only meaningful
        /// alongside m_result; StartTask reads it that way.
        /// </summary>
        private AllianceInfo m_info;

        public AllianceInfoReqNetworkTask(uint allianceId) : base(10f, true, false, false)
        {
            this.m_allianceId = allianceId;
        }

        public static void StartTask(uint allianceId, Action<AllianceInfo> callBack = null)
        {
            AllianceInfoReqNetworkTask task = new AllianceInfoReqNetworkTask(allianceId);
            // The handler is attached before Start so that a reply is never missed. On a network
            // error the callback is not called at all. Otherwise result 0 passes the info and any
            // other code passes null; for example, result 7 gives null.
            task.EventOnStop += _task => {
                if ((_task is AllianceInfoReqNetworkTask req) && !req.IsNetworkError && (callBack != null))
                {
                    callBack((req.Result == 0) ? req.m_info : null);
                }
            };
            task.Start(null, null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // The matching -= in UnregisterNetworkEvent can remove this handler because
                // delegates bound to the same instance and method compare equal.
                playerContext.EventOnAllianceInfoAck += new Action<int, AllianceInfo>(this.OnAllianceInfoAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false without sending when the current player context is not a
            // ProjectXPlayerContext; otherwise it returns whatever the send call reports.
            return ((playerContext != null) && playerContext.SendAllianceInfoReq(this.m_allianceId));
        }

        private void OnAllianceInfoAck(int result, AllianceInfo info)
        {
            this.m_result = result;
            // Any nonzero code counts as a failure and shows a tip window for that code before the
            // info is stored and the task stops.
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
            this.m_info = info;
            this.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnAllianceInfoAck -= new Action<int, AllianceInfo>(this.OnAllianceInfoAck);
            }
        }

        public int Result =>
            this.m_result;
    }
}
