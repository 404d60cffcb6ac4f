/*
 * Sends the server a report that one condition of a quest instance is complete, and keeps the
 * result from the acknowledgement in QuestCompleteResult. RegisterNetworkEvent and
 * UnregisterNetworkEvent add and remove the ack handler, StartNetWorking sends the request, and
 * OnAcceptComplete stores the result and calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    // 提交任务条件完成请求网络请求任务
    public class NpcDialogQuestCondCompleteReqNetTask : NetWorkTransactionTask
    {
        private int m_questInstanceId;
        private int m_questCondIndex;
        public int QuestCompleteResult { get; private set; }

        public NpcDialogQuestCondCompleteReqNetTask(
                    int questInstanceId, int condIdx)
            : base(10f, true, false, false)
        {
            m_questInstanceId = questInstanceId;
            m_questCondIndex = condIdx;
            // -1 means no ack has arrived, and it stays -1 if the task stops before
            // OnAcceptComplete runs.
            QuestCompleteResult = -1;
        }

        override protected bool OnStart(
                    object param, Action<bool> onPipelineEnd)
        {
            return base.OnStart(param, onPipelineEnd);
        }

        override protected void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext
                                as ProjectXPlayerContext;
            playerCtx.EventOnNpcDialogQuestCondCompleteAck += OnAcceptComplete;
        }

        override protected void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext
                                as ProjectXPlayerContext;
            // This must remove the same handler that RegisterNetworkEvent added, or the handler
            // stays attached to the player context.
            playerCtx.EventOnNpcDialogQuestCondCompleteAck -= OnAcceptComplete;
        }

        override protected bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext
                                as ProjectXPlayerContext;
            // The task's start result is the return value of this send call; the return value of
            // the base call is not used.
            return playerCtx.SendNpcDialogQuestCondCompleteReq(
                        m_questInstanceId,
                        m_questCondIndex);
        }

        /// <summary>
        /// The result is stored before Stop, so it is already set when the task ends.
        /// </summary>
        protected void OnAcceptComplete(int result)
        {
            QuestCompleteResult = result;
            Stop();
        }
    }
}
