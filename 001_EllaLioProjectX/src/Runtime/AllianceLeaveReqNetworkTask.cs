/*
 * Takes the local player's guild out of its alliance and reports success as a bool. StartTask
 * requires a ProjectXPlayerContext, a guild, an alliance id other than 0, and the leader job among
 * the guild's jobs. Without these, the callback gets false and no task is created. Otherwise a
 * task carrying only the current alliance id is started; no target guild is involved. The task
 * listens for the member-leave ack, stores its code, and stops, after which the code is reported
 * as a bool.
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

    public class AllianceLeaveReqNetworkTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly uint m_allianceId;

        public AllianceLeaveReqNetworkTask(uint allianceId) : base(10f, true, false, false)
        {
            this.m_allianceId = allianceId;
        }

        public static void StartTask(Action<bool> callBack = null)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Short-circuit order matters: the guild is fetched and checked for null before its
            // alliance id and jobs are read. Alliance id 0 means the check fails.
            if ((playerContext == null) || ((playerContext.GetLBGuild() == null) || ((playerContext.GetLBGuild().GetAllianceId() == 0) || !playerContext.GetLBGuild().GetGuildJob().Contains(GuildJobType.GuildJobType_Leader))))
            {
                if (callBack != null)
                {
                    callBack(false);
                }
            }
            else
            {
                AllianceLeaveReqNetworkTask task = new AllianceLeaveReqNetworkTask(playerContext.GetLBGuild().GetAllianceId());
                // No callback runs after a network error. Otherwise the callback receives true
                // only for result 0; any other code gives false.
                task.EventOnStop += _task => {
                    if ((_task is AllianceLeaveReqNetworkTask req) && !req.IsNetworkError && (callBack != null))
                    {
                        callBack(req.m_result == 0);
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
                // The ack is received through EventOnAllianceMemberLeaveAck; the paired -= in
                // UnregisterNetworkEvent detaches the same instance method.
                playerContext.EventOnAllianceMemberLeaveAck += new Action<int>(this.OnAllianceLeaveAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Sends only the alliance id. The method returns false, with nothing sent, if no
            // ProjectXPlayerContext is available.
            return ((playerContext != null) && playerContext.SendAllianceLeaveReq(this.m_allianceId));
        }

        private void OnAllianceLeaveAck(int result)
        {
            // m_result is set first so the stop handler sees it. A nonzero code additionally shows
            // an error tip.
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
                playerContext.EventOnAllianceMemberLeaveAck -= new Action<int>(this.OnAllianceLeaveAck);
            }
        }

        public int Result =>
            this.m_result;
    }
}
