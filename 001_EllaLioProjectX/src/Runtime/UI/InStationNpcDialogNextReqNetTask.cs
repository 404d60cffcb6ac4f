/*
 * Asks the server to advance an NPC dialog and holds the reply for whoever started the task.
 * RegisterNetworkEvent hooks the player context's next-dialog acknowledgement to OnNextNpcDialog,
 * and StartNetWorking sends the request for the stored dialog id. When the acknowledgement
 * arrives, the handler copies the result, the NPC id and the dialog info into read-only properties
 * and then stops the task, so code that waits for the stop can read them.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class InStationNpcDialogNextReqNetTask : NetWorkTransactionTask
    {
        private int m_dialogId;

        /// <summary>
        /// dialogId is kept until StartNetWorking sends it.
        /// </summary>
        public InStationNpcDialogNextReqNetTask(int dialogId) : base(10f)
        {
            m_dialogId = dialogId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // This handler sits on the shared player context, so it must be removed by
            // UnregisterNetworkEvent with the same method or it would outlive the task.
            playerCtx.EventOnNpcDialogNextAck += OnNextNpcDialog;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnNpcDialogNextAck -= OnNextNpcDialog;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send's return value becomes this method's result, and the base call's result is
            // not used.
            return playerCtx.SendNpcDialogNextReq(m_dialogId);
        }

        protected void OnNextNpcDialog(int result, int npcId, NpcDialogInfo dlgInfo)
        {
            // The fields are filled before Stop so that stop listeners see them; if no
            // acknowledgement arrives, NextNpcDialogReqResult keeps its default of 0.
            NextNpcDialogReqResult = result;
            NpcId = npcId;
            DialogInfo = dlgInfo;

            Stop();
        }

        /// <summary>
        /// 请求的返回结果
        /// </summary>
        public int NextNpcDialogReqResult { get; private set; }

        /// <summary>
        /// 对话的NPC的Id
        /// </summary>
        public int NpcId { get; private set; }

        /// <summary>
        /// 对话信息
        /// </summary>
        public NpcDialogInfo DialogInfo { get; private set; }
    }
}
