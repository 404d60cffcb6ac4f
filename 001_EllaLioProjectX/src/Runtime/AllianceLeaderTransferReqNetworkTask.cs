/*
 * Hands leadership of the local guild's alliance to another guild and reports success as a bool.
 * StartTask accepts the call only when a ProjectXPlayerContext and a guild exist, the guild's
 * alliance id is not 0, and its jobs include leader. In any other case the callback receives false
 * immediately and no request goes out. On success the task holds the current alliance id and the
 * target guild id and sends the transfer request. It then waits for the transfer ack, keeps its
 * result code and stops, and the stop handler turns that code into the bool.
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

    public class AllianceLeaderTransferReqNetworkTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly uint m_guildId;
        /// <summary>
        /// Copied from the local guild in StartTask, so it always matches the alliance the guild
        /// belonged to when the task was created.
        /// </summary>
        private readonly uint m_allianceId;

        public AllianceLeaderTransferReqNetworkTask(uint allianceId, uint guildId) : base(10f, true, false, false)
        {
            this.m_allianceId = allianceId;
            this.m_guildId = guildId;
        }

        public static void StartTask(uint guildId, Action<bool> callBack = null)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Each condition is only evaluated if the ones before it passed, which keeps
            // GetLBGuild results from being dereferenced when null.
            if ((playerContext == null) || ((playerContext.GetLBGuild() == null) || ((playerContext.GetLBGuild().GetAllianceId() == 0) || !playerContext.GetLBGuild().GetGuildJob().Contains(GuildJobType.GuildJobType_Leader))))
            {
                if (callBack != null)
                {
                    callBack(false);
                }
            }
            else
            {
                AllianceLeaderTransferReqNetworkTask task = new AllianceLeaderTransferReqNetworkTask(playerContext.GetLBGuild().GetAllianceId(), guildId);
                // The handler is subscribed before Start so it is in place whenever the task
                // stops. When IsNetworkError is set, no callback runs. Otherwise result 0 gives
                // true and any nonzero code gives false.
                task.EventOnStop += _task => {
                    if ((_task is AllianceLeaderTransferReqNetworkTask req) && !req.IsNetworkError && (callBack != null))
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
                // Subscribing only when the context cast succeeds means a missing context leaves
                // no handler to remove later; the unregister path applies the same null check.
                playerContext.EventOnAllianceLeaderTransferAck += new Action<int>(this.OnAllianceLeaderTransferAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The && short-circuit returns false without sending when no ProjectXPlayerContext is
            // available.
            return ((playerContext != null) && playerContext.SendAllianceLeaderTransferReq(this.m_allianceId, this.m_guildId));
        }

        private void OnAllianceLeaderTransferAck(int result)
        {
            // The code is stored before Stop so the stop handler can read it. A nonzero value also
            // raises an error tip window.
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
                playerContext.EventOnAllianceLeaderTransferAck -= new Action<int>(this.OnAllianceLeaderTransferAck);
            }
        }

        public int Result =>
            this.m_result;
    }
}
