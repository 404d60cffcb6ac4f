/*
 * Sends one guild-edit request to the server and waits for its acknowledgement. The constructor
 * stores an action plus loose parameters, and StartNetWorking picks the request from the action.
 * Basic-info edits resend the guild's current language, announcement, manifesto and join policy
 * with only one field replaced. Five acknowledgement events share one handler, which records the
 * result code and stops the task; RegisterNetworkEvent adds and UnregisterNetworkEvent removes
 * them on the player context from GameManager.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildInfoEditNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Each value selects one request in StartNetWorking: ChangeName takes two strings,
        /// ChangeRegion a LanguageType, ChangeAnnouncement and ChangeManifesto a string,
        /// SetJoinRight a bool, and Dismiss, Undismiss and Quit take none.
        /// </summary>
        public enum GuildInfoEditAction
        {
            ChangeName,
            ChangeRegion,
            ChangeAnnouncement,
            ChangeManifesto,
            Dismiss,
            Undismiss,
            SetJoinRight,
            Quit,
        }

        /// <summary>
        /// Holds the code from whichever acknowledgement arrived; it stays 0 until one does.
        /// </summary>
        public int m_result;

        public readonly GuildInfoEditAction m_action;
        readonly object[] m_parameters;

        /// <summary>
        /// The parameters are cast only in StartNetWorking, so a wrong type or too few values
        /// throws there rather than here.
        /// </summary>
        public GuildInfoEditNetTask(GuildInfoEditAction action, params object[] parameters)
                : base(10.0f, true, false, false)
        {
            m_action = action;
            m_parameters = parameters;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GetPlayerContext();
            if (playerCtx != null)
            {
                // All five events go to the same handler, so whichever of these acknowledgements
                // arrives first stops the task, whatever action was sent.
                playerCtx.EventGuildChangeNameAndCodeAck += OnGuildRequestAck;
                playerCtx.EventGuildChangeBasicInfoAck += OnGuildRequestAck;
                playerCtx.EventGuildLeaveAck += OnGuildRequestAck;
                playerCtx.EventGuildDismissAck += OnGuildRequestAck;
                playerCtx.EventGuildUndismissAck += OnGuildRequestAck;
            }
        }
        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GetPlayerContext();
            if (playerCtx != null)
            {
                // Removes each handler added in RegisterNetworkEvent, so the context stops calling
                // into this task.
                playerCtx.EventGuildChangeNameAndCodeAck -= OnGuildRequestAck;
                playerCtx.EventGuildChangeBasicInfoAck -= OnGuildRequestAck;
                playerCtx.EventGuildLeaveAck -= OnGuildRequestAck;
                playerCtx.EventGuildDismissAck -= OnGuildRequestAck;
                playerCtx.EventGuildUndismissAck -= OnGuildRequestAck;
            }
        }
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GetPlayerContext();
            var logicGuild = playerCtx.GetLBGuild();
            // With no guild object, no request is sent and the method returns false.
            if (logicGuild != null)
            {
                var guildInfo = logicGuild.GetGuildBaseInfo();
                switch (m_action)
                {
                    case GuildInfoEditAction.ChangeName:
                        // Only ChangeName checks the count; with any count other than two it
                        // breaks out and returns false.
                        if (m_parameters.Length == 2)
                            return playerCtx.SendGuildChangeNameAndCodeReq(
                                    (string)m_parameters[0], (string)m_parameters[1]);
                        break;
                    case GuildInfoEditAction.ChangeRegion:
                        // The parameter must be a boxed LanguageType; it is unboxed to that enum
                        // before converting to int.
                        return playerCtx.SendGuildChangeBasicInfoReq(
                                (int)(LanguageType)m_parameters[0], guildInfo.m_announcement,
                                guildInfo.m_manifesto, guildInfo.m_joinPllicy);
                    case GuildInfoEditAction.ChangeAnnouncement:
                        return playerCtx.SendGuildChangeBasicInfoReq(
                                (int)guildInfo.m_languageType, (string)m_parameters[0],
                                guildInfo.m_manifesto, guildInfo.m_joinPllicy);
                    case GuildInfoEditAction.ChangeManifesto:
                        return playerCtx.SendGuildChangeBasicInfoReq(
                                (int)guildInfo.m_languageType, guildInfo.m_announcement,
                                (string)m_parameters[0], guildInfo.m_joinPllicy);
                    case GuildInfoEditAction.SetJoinRight:
                        var isAutoJoin = (bool)m_parameters[0];
                        // Passing true selects AutoJoin and false selects NeedConfirm; these are
                        // the only two policies this task can send.
                        var joinRight = isAutoJoin ? GuildJoinPolicy.AutoJoin : GuildJoinPolicy.NeedConfirm;
                        return playerCtx.SendGuildChangeBasicInfoReq(
                                (int)guildInfo.m_languageType, guildInfo.m_announcement,
                                guildInfo.m_manifesto, joinRight);
                    case GuildInfoEditAction.Dismiss:
                        return playerCtx.SendGuildDismissReq();
                    case GuildInfoEditAction.Undismiss:
                        return playerCtx.SendGuildUndismissReq();
                    case GuildInfoEditAction.Quit:
                        return playerCtx.SendGuildLeaveReq();
                }
            }
            // Reached when there is no guild or ChangeName had the wrong number of parameters.
            return false;
        }

        /// <summary>
        /// Stores the server's result for callers to read after the task stops.
        /// </summary>
        void OnGuildRequestAck(int result)
        {
            m_result = result;
            Stop();
        }

        ProjectXPlayerContext GetPlayerContext()
        {
            // The as cast yields null when the context is not a ProjectXPlayerContext, which the
            // register and unregister methods check for.
            return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        }
    }
}
