/*
 * Asks the server to start a dialog with an NPC and keeps the reply for the caller. The event
 * hookup, the send and the handler work as in the next-dialog task: the acknowledgement stores the
 * result, the returned NPC id and the dialog info, and then stops the task. NpcTalkerDialogUITask
 * runs this task when it resumes from an option task and reads these properties from its stop
 * handler.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class InStationNpcDialogStartReqNetTask : NetWorkTransactionTask
    {
        private int m_npcId;

        public InStationNpcDialogStartReqNetTask(int npcId) : base(10f)
        {
            m_npcId = npcId;

            // The result is preset to -1, so a task that stops before the acknowledgement arrives,
            // such as on a network error, reports -1 and not the default 0.
            StartNpcDialogReqResult = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // This subscription is paired with the removal in UnregisterNetworkEvent on the same
            // shared player context.
            playerCtx.EventOnNpcDialogStartAck += OnNpcDialogStart;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnNpcDialogStartAck -= OnNpcDialogStart;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The request carries only the NPC id, and its success flag is this method's result.
            return playerCtx.SendNpcDialogStartReq(m_npcId);
        }

        protected void OnNpcDialogStart(int result, int npcId, NpcDialogInfo dlgInfo)
        {
            // ReturnNpcId is the id from the server, which the dialog UI task wraps in a new
            // NpcDNId.
            StartNpcDialogReqResult = result;
            ReturnNpcId = npcId;
            DialogInfo = dlgInfo;

            Stop();
        }


        /// <summary>
        /// 请求的返回结果
        /// </summary>
        public int StartNpcDialogReqResult { get; private set; }

        /// <summary>
        /// 对话的NPC的Id
        /// </summary>
        public int ReturnNpcId { get; private set; }

        /// <summary>
        /// 对话信息
        /// </summary>
        public NpcDialogInfo DialogInfo { get; private set; }
    }
}
