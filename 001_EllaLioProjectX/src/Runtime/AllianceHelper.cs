/*
 * Answers alliance permission questions from the local player's guild as held by the current
 * ProjectXPlayerContext. Every method fetches the context afresh through GetPlayerContext and
 * treats a missing context or a missing guild as denial or as the safe default. Most management
 * rights require both that the player's guild is the alliance's leader guild and that the player
 * holds the Leader job. Mail sending is broader, and join/leave checks only the job.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime
{
    public class AllianceHelper
    {
        public AllianceHelper()
        {
        }

        /// <summary>
        /// Requires a guild with alliance id 0 and the Leader job; a guild already in an alliance
        /// is refused.
        /// </summary>
        public static bool HasAllianceCreationPermission()
        {
            if (GetPlayerContext() == null || GetPlayerContext().GetLBGuild() == null)
            {
                return false;
            }

            if (NoGuildOrIsInAnyAlliance())
            {
                return false;
            }

            return GetPlayerContext().GetLBGuild().GetGuildJob().Contains(GuildJobType.GuildJobType_Leader);
        }

        /// <summary>
        /// True with no context, no guild, or a guild whose alliance id is nonzero.
        /// </summary>
        public static bool NoGuildOrIsInAnyAlliance()
        {
            return GetPlayerContext() == null ||
                   GetPlayerContext().GetLBGuild() == null ||
                   GetPlayerContext().GetLBGuild().GetAllianceId() != 0;
        }

        /// <summary>
        /// Also true when there is no context or guild, so it is not the negation of
        /// NoGuildOrIsInAnyAlliance: both return true for a player without a guild.
        /// </summary>
        public static bool NotInAnyAlliance()
        {
            return GetPlayerContext() == null ||
                   GetPlayerContext().GetLBGuild() == null ||
                   GetPlayerContext().GetLBGuild().GetAllianceId() == 0;
        }

        public static bool CanOperateLeaderTransfer(AllianceInfo allianceInfo)
        {
            if (GetPlayerContext() == null || GetPlayerContext().GetLBGuild() == null)
            {
                return false;
            }

            var myGuild = GetPlayerContext().GetLBGuild();
            return allianceInfo.m_basicInfo.m_leaderGuildId == myGuild.GetGuildId() &&
                   myGuild.GetGuildJob().Contains(GuildJobType.GuildJobType_Leader);
        }

        public static bool CanOperateMemberRemove(AllianceInfo allianceInfo)
        {
            if (GetPlayerContext() == null || GetPlayerContext().GetLBGuild() == null)
            {
                return false;
            }

            var myGuild = GetPlayerContext().GetLBGuild();
            return allianceInfo.m_basicInfo.m_leaderGuildId == myGuild.GetGuildId() &&
                   myGuild.GetGuildJob().Contains(GuildJobType.GuildJobType_Leader);
        }

        public static bool CanOperateMemberInvite(AllianceInfo allianceInfo)
        {
            if (GetPlayerContext() == null || GetPlayerContext().GetLBGuild() == null)
            {
                return false;
            }

            var myGuild = GetPlayerContext().GetLBGuild();
            return allianceInfo.m_basicInfo.m_leaderGuildId == myGuild.GetGuildId() &&
                   myGuild.GetGuildJob().Contains(GuildJobType.GuildJobType_Leader);
        }

        public static bool CanOperateDismiss(AllianceInfo allianceInfo)
        {
            if (GetPlayerContext() == null || GetPlayerContext().GetLBGuild() == null)
            {
                return false;
            }

            var myGuild = GetPlayerContext().GetLBGuild();
            return allianceInfo.m_basicInfo.m_leaderGuildId == myGuild.GetGuildId() &&
                   myGuild.GetGuildJob().Contains(GuildJobType.GuildJobType_Leader);
        }

        /// <summary>
        /// Matches on the alliance id rather than the leader guild, so any member guild qualifies,
        /// and accepts either the Leader or the Manager job.
        /// </summary>
        public static bool CanOperateMailSend(AllianceInfo allianceInfo)
        {
            if (GetPlayerContext() == null || GetPlayerContext().GetLBGuild() == null)
            {
                return false;
            }

            var myGuild = GetPlayerContext().GetLBGuild();
            return allianceInfo.m_allianceId == myGuild.GetAllianceId() &&
                   (myGuild.GetGuildJob().Contains(GuildJobType.GuildJobType_Leader) ||
                    myGuild.GetGuildJob().Contains(GuildJobType.GuildJobType_Manager));
        }

        public static bool CanOperateInfoEdit(AllianceInfo allianceInfo)
        {
            if (GetPlayerContext() == null || GetPlayerContext().GetLBGuild() == null)
            {
                return false;
            }

            var myGuild = GetPlayerContext().GetLBGuild();
            return allianceInfo.m_basicInfo.m_leaderGuildId == myGuild.GetGuildId() &&
                   myGuild.GetGuildJob().Contains(GuildJobType.GuildJobType_Leader);
        }

        /// <summary>
        /// Depends only on holding the Leader job, not on any alliance.
        /// </summary>
        public static bool CanOperateJoinLeaveAlliance()
        {
            if (GetPlayerContext() == null || GetPlayerContext().GetLBGuild() == null)
            {
                return false;
            }

            var myGuild = GetPlayerContext().GetLBGuild();
            return myGuild.GetGuildJob().Contains(GuildJobType.GuildJobType_Leader);
        }

        /// <summary>
        /// Null when there is no player context or it is not a ProjectXPlayerContext.
        /// </summary>
        private static ProjectXPlayerContext GetPlayerContext()
        {
            return EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        }
    }
}
