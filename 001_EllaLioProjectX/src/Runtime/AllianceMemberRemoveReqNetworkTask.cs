/*
 * Asks the server to remove a given guild from the local guild's alliance and reports success as a
 * bool. StartTask gates the request on local state: there must be a ProjectXPlayerContext and a
 * guild, the alliance id must be nonzero, and the guild's jobs must contain leader. When any of
 * these is missing, the callback gets false and no request is made. Otherwise the task carries the
 * alliance id read from the guild plus the target guild id, sends the removal request, and waits
 * for the removal ack. It then stores the result code and stops so the stop handler can report.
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

    public class AllianceMemberRemoveReqNetworkTask : NetWorkTransactionTask
    {
        private int m_result;
        /// <summary>
        /// The guild to remove, taken from the StartTask argument and sent unchanged with the
        /// alliance id.
        /// </summary>
        private readonly uint m_guildId;
        private readonly uint m_allianceId;

        public AllianceMemberRemoveReqNetworkTask(uint allianceId, uint guildId) : base(10f, true, false, false)
        {
            this.m_allianceId = allianceId;
            this.m_guildId = guildId;
        }

        public static void StartTask(uint guildId, Action<bool> callBack = null)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Because || short-circuits, GetAllianceId and GetGuildJob run only on a non-null
            // guild. The target guild id is not checked here; only the local guild's state is.
            if ((playerContext == null) || ((playerContext.GetLBGuild() == null) || ((playerContext.GetLBGuild().GetAllianceId() == 0) || !playerContext.GetLBGuild().GetGuildJob().Contains(GuildJobType.GuildJobType_Leader))))
            {
                if (callBack != null)
                {
                    callBack(false);
                }
            }
            else
            {
                AllianceMemberRemoveReqNetworkTask task = new AllianceMemberRemoveReqNetworkTask(playerContext.GetLBGuild().GetAllianceId(), guildId);
                task.EventOnStop += _task => {
                    // The callback is skipped if the task ended with a network error. Otherwise
                    // result 0 yields true and any other value yields false, for example 12 gives
                    // false.
                    if ((_task is AllianceMemberRemoveReqNetworkTask req) && !req.IsNetworkError && (callBack != null))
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
                // Subscribed on the context that is current at registration; the unregister step
                // looks the context up again and removes the handler from it.
                playerContext.EventOnAllianceMemberRemoveAck += new Action<int>(this.OnAllianceMemberRemoveAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The request is not sent when the context is missing or of another type, and false is
            // returned instead.
            return ((playerContext != null) && playerContext.SendAllianceMemberRemoveReq(this.m_allianceId, this.m_guildId));
        }

        private void OnAllianceMemberRemoveAck(int result)
        {
            // The code is recorded before stopping, and a nonzero code pops up the matching error
            // tip.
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
                playerContext.EventOnAllianceMemberRemoveAck -= new Action<int>(this.OnAllianceMemberRemoveAck);
            }
        }

        public int Result =>
            this.m_result;
    }
}
