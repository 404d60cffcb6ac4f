/*
 * Asks the player context to start a delegate mission for one signal instance with a list of
 * captains, then waits for the acknowledgement. It overrides the register, unregister and start
 * hooks of NetWorkTransactionTask. The acknowledgement handler stores the server's result code in
 * StartReqResult and stops the task.
 */
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DelegateMissionStrikeReqNetTask : NetWorkTransactionTask
    {
        public DelegateMissionStrikeReqNetTask(ulong signalInstanceId, List<ulong> captainInsIdList)
            : base(10.0f, true)
        {
            m_captainInsIdList = captainInsIdList;
            m_signalInstanceId = signalInstanceId;
            // -1 means no acknowledgement has arrived yet, because OnMissionStartAck is the only
            // code that sets it after construction.
            StartReqResult = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext ProjectXPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ProjectXPlayerCtx.EventOnDelegateMissionStart += OnMissionStartAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext ProjectXPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // This removes the same handler that was added on registration, so the player context
            // stops calling into this task.
            ProjectXPlayerCtx.EventOnDelegateMissionStart -= OnMissionStartAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The return value only reports whether the request was sent; the outcome arrives
            // later through OnMissionStartAck.
            return projectXPlayerCtx.SendDelegateMissionStartReq(m_signalInstanceId, m_captainInsIdList);
        }

        protected void OnMissionStartAck(int result)
        {
            StartReqResult = result;
            // The result is stored before Stop, so StartReqResult already holds the acknowledged
            // value when the task ends.
            Stop();
        }

        public int StartReqResult { get; private set; }

        private ulong m_signalInstanceId;
        private List<ulong> m_captainInsIdList;
    }
}
