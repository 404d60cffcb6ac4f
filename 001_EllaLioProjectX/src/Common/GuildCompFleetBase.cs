using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's fleets and the permission checks for creating them, removing members and
    /// setting positions inside a fleet.
    /// </summary>
    [Serializable]
    public class GuildCompFleetBase : GuildCompBase, IGuildCompFleetBase
    {
        public GuildCompFleetBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        public GuildFleetListInfo GetGuildFleetlist()
        {
            return DC.GetGuildFleetlist();
        }

        public virtual bool CheckForFleetCreating(string gameUserId, out int errCode)
        {
            return GetMemberWithPermission(gameUserId, GuildPermission.GuildPermission_FleetCreate, out errCode) != null;
        }

        /// <summary>
        /// The member to remove must be in the fleet.
        /// </summary>
        public virtual bool CheckForFleetKickOut(string srcGameUserId, ulong fleetId, string destGameUserId, out int errCode)
        {
            errCode = 0;
            if (kfl.GetCompMemberList().GetMember(srcGameUserId) == null)
            {
                errCode = ErrorCode.ErrCodeGuildYourGuildMemberNotFoundInGuild;
                return false;
            }
            if (DC.GetGuildFleetMemberInfo(fleetId, destGameUserId) == null)
            {
                errCode = ErrorCode.ErrCodeGuildTargetMemberNotFound;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The member whose position is set must be in the fleet; when asked, the one setting it
        /// must be allowed to set internal positions.
        /// </summary>
        public virtual bool CheckForGuildFleetSetInternalPositions(string gameUserId, ulong fleetId, GuildFleetMemberInfo member, bool needCheckPermission, out int errCode)
        {
            errCode = 0;
            if (needCheckPermission && GetMemberWithPermission(gameUserId, GuildPermission.GuildPermission_FleetSetInternalPosition, out errCode) == null)
            {
                return false;
            }
            if (member == null || DC.GetGuildFleetMemberInfo(fleetId, member.m_memberGameUserId) == null)
            {
                errCode = ErrorCode.ErrCodeGuildTargetMemberNotFound;
                return false;
            }
            return true;
        }
    }
}
