/*
 * Sends a request for the guild's available teleport tunnel info and ends when the player context
 * raises the matching ack event. StartTask builds the task, hooks its stop event and starts it.
 * The task framework then subscribes the ack handler and sends the request. StartNetWorking
 * returns whether the send succeeded, and false when there is no ProjectX player context. The ack
 * stores the result code and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildAvailableTeleportTunnelInfoReqNetworkTask : NetWorkTransactionTask
    {
        private int m_result;

        public GuildAvailableTeleportTunnelInfoReqNetworkTask() : base(10f, true, false, false)
        {
        }

        public static void StartTask(Action callBack = null)
        {
            GuildAvailableTeleportTunnelInfoReqNetworkTask reqTask = new GuildAvailableTeleportTunnelInfoReqNetworkTask();
            // Only a network error blocks the callback. An ack with a nonzero error code still
            // stops the task normally, so the callback runs then too.
            reqTask.EventOnStop += delegate (Task task) {
                GuildAvailableTeleportTunnelInfoReqNetworkTask stoppedTask = task as GuildAvailableTeleportTunnelInfoReqNetworkTask;
                if (stoppedTask == null || stoppedTask.IsNetworkError)
                {
                    return;
                }
                if (callBack != null)
                {
                    callBack();
                }
            };
            reqTask.Start(null, null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildAvailableTeleportTunnelInfoAck += new Action<int>(this.OnGuildAvailableTeleportTunnelInfoAck);
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // A freshly built delegate for the same method and instance is equal to the one
                // added in RegisterNetworkEvent, so this line removes that subscription.
                playerContext.EventOnGuildAvailableTeleportTunnelInfoAck -= new Action<int>(this.OnGuildAvailableTeleportTunnelInfoAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                return playerContext.SendGuildAvailableTeleportTunnelInfoReq();
            }
            return false;
        }

        /// <summary>
        /// A nonzero code shows a tip window before the stop. The task stops in both cases, so
        /// Result already holds the code when stop handlers run.
        /// </summary>
        private void OnGuildAvailableTeleportTunnelInfoAck(int result)
        {
            this.m_result = result;
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
            base.Stop();
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
        }
    }
}
