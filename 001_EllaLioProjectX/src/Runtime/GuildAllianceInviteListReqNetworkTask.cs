/*
 * Requests the list of alliance invitations addressed to the local guild. The only completion
 * signal is a parameterless callback. StartTask only sends the request when a
 * ProjectXPlayerContext and a guild exist, the guild's alliance id is 0, and its jobs include
 * leader. Otherwise the callback runs immediately. When the request is sent, the ack handler
 * stores the result code, shows a tip for a nonzero code and stops the task. No list data passes
 * through this class.
 */
namespace EllaLio.ProjectX.Runtime
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Runtime.UI;
    using PlayerContext;
    using System;
    using System.Runtime.CompilerServices;

    public class GuildAllianceInviteListReqNetworkTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Holds the ack code; StartTask's handler does not consult it, so callers must read Result
        /// to tell success from failure.
        /// </summary>
        private int m_result;

        public GuildAllianceInviteListReqNetworkTask() : base(10f, true, false, false)
        {
        }

        public static void StartTask(Action callBack = null)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // This check is the reverse of the other alliance tasks: a nonzero alliance id rejects
            // the request, so only a leader of a guild outside any alliance can ask for invites.
            if ((playerContext == null) || ((playerContext.GetLBGuild() == null) || ((playerContext.GetLBGuild().GetAllianceId() != 0) || !playerContext.GetLBGuild().GetGuildJob().Contains(GuildJobType.GuildJobType_Leader))))
            {
                if (callBack != null)
                {
                    // The same parameterless callback also runs when the request is skipped, so
                    // the caller cannot tell a skipped request from a finished one.
                    callBack();
                }
            }
            else
            {
                GuildAllianceInviteListReqNetworkTask task = new GuildAllianceInviteListReqNetworkTask();
                task.EventOnStop += _task => {
                    // Runs after any non-network-error stop, including when the ack carried a
                    // nonzero code.
                    if ((_task is GuildAllianceInviteListReqNetworkTask req) && !req.IsNetworkError && (callBack != null))
                    {
                        callBack();
                    }
                };
                task.Start(null, null);
            }
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildAllianceInviteListAck += new Action<int>(this.OnGuildAllianceInviteListAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Takes no arguments. It returns false without sending when the context is absent or
            // not a ProjectXPlayerContext.
            return ((playerContext != null) && playerContext.SendGuildAllianceInviteListReq());
        }

        private void OnGuildAllianceInviteListAck(int result)
        {
            // Stored before Stop; a nonzero code also shows its error tip.
            this.m_result = result;
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
            this.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildAllianceInviteListAck -= new Action<int>(this.OnGuildAllianceInviteListAck);
            }
        }

        public int Result =>
            this.m_result;
    }
}
