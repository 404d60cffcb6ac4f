/*
 * Invites another guild into the alliance of the local player's guild and reports success as a
 * bool. StartTask first checks locally that the player has a ProjectXPlayerContext and a guild,
 * that the guild's alliance id is not 0, and that its jobs include leader. If any check fails, the
 * callback receives false and nothing is sent. Otherwise the task is created with the guild's
 * current alliance id and the target guild id. It sends the invite, waits for the invite ack,
 * records the code and stops.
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

    public class AllianceInviteReqNetworkTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly uint m_guildId;
        private readonly uint m_allianceId;

        public AllianceInviteReqNetworkTask(uint allianceId, uint guildId) : base(10f, true, false, false)
        {
            this.m_allianceId = allianceId;
            this.m_guildId = guildId;
        }

        public static void StartTask(uint guildId, Action<bool> callBack = null)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The || chain short-circuits, so later calls never run on a null context or guild. An
            // alliance id of 0 fails the check, as does a job list without GuildJobType_Leader.
            if ((playerContext == null) || ((playerContext.GetLBGuild() == null) || ((playerContext.GetLBGuild().GetAllianceId() == 0) || !playerContext.GetLBGuild().GetGuildJob().Contains(GuildJobType.GuildJobType_Leader))))
            {
                if (callBack != null)
                {
                    callBack(false);
                }
            }
            else
            {
                // The alliance id comes from the local guild at call time, not from the caller, so
                // the invite always targets the guild's current alliance.
                AllianceInviteReqNetworkTask task = new AllianceInviteReqNetworkTask(playerContext.GetLBGuild().GetAllianceId(), guildId);
                task.EventOnStop += _task => {
                    // A network error skips the callback, so the caller gets neither true nor
                    // false in that case. Otherwise code 0 maps to true and any other code, such
                    // as 3, maps to false.
                    if ((_task is AllianceInviteReqNetworkTask req) && !req.IsNetworkError && (callBack != null))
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
                playerContext.EventOnAllianceInviteAck += new Action<int>(this.OnAllianceInviteAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // No request is sent if the player context is missing or is not a
            // ProjectXPlayerContext; the send call's own return value is passed back otherwise.
            return ((playerContext != null) && playerContext.SendAllianceInviteReq(this.m_allianceId, this.m_guildId));
        }

        private void OnAllianceInviteAck(int result)
        {
            this.m_result = result;
            // A nonzero code shows its error tip before Stop. m_result was already set, so the
            // stop handler sees the failure.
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
                // Removes the same handler that RegisterNetworkEvent added, so a later ack cannot
                // reach this stopped task.
                playerContext.EventOnAllianceInviteAck -= new Action<int>(this.OnAllianceInviteAck);
            }
        }

        public int Result =>
            this.m_result;
    }
}
