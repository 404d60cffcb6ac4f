/*
 * Client guild fleet component that adds local permission and limit checks in front of the base
 * class's fleet checks, using fleet member info looked up through DC. Each override returns false
 * with its own error code when its local check fails. Otherwise it returns whatever the base check
 * decides.
 */
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class GuildCompFleetClient : GuildCompFleetBase, IGuildCompFleetClient, IGuildCompFleetBase, IGuildFleetClient, IGuildFleetBase
    {
        protected IGuildClientCompOwner m_owner;

        public GuildCompFleetClient(IGuildClientCompOwner owner) : base(owner)
        {
            this.m_owner = owner;
        }

        public GuildFleetMemberInfo GetGuildFleetMemberInfo(ulong fleetInsId, string gameUserId)
        {
            return this.DC.GetGuildFleetMemberInfo(fleetInsId, gameUserId);
        }

        public override bool CheckForFleetCreating(string gameUserId, out int errCode)
        {
            int guildFleetCount = this.DC.GetGuildFleetCount();
            // Creation is refused only when the count equals exactly 10; any other count goes on
            // to the base check.
            if (guildFleetCount == 10)
            {
                errCode = -2100;
                return false;
            }
            return base.CheckForFleetCreating(gameUserId, out errCode);
        }

        public override bool CheckForFleetKickOut(string srcGameUserId, ulong fleetId, string destGameUserId, out int errCode)
        {
            GuildFleetMemberInfo guildFleetMemberInfo = this.DC.GetGuildFleetMemberInfo(fleetId, srcGameUserId);
            // The requesting user, not the target, must hold the commander position in that fleet.
            if (!guildFleetMemberInfo.CheckFleetPosition(FleetPosition.FleetPosition_Commander))
            {
                errCode = -2119;
                return false;
            }
            return base.CheckForFleetKickOut(srcGameUserId, fleetId, destGameUserId, out errCode);
        }

        public override bool CheckForGuildFleetSetInternalPositions(string gameUserId, ulong fleetId, GuildFleetMemberInfo member, bool needCheckPermission, out int errCode)
        {
            // The commander check is skipped when needCheckPermission is false, and the flag is
            // still passed on to the base check.
            if (needCheckPermission)
            {
                GuildFleetMemberInfo guildFleetMemberInfo = this.DC.GetGuildFleetMemberInfo(fleetId, gameUserId);
                if (!guildFleetMemberInfo.CheckFleetPosition(FleetPosition.FleetPosition_Commander))
                {
                    errCode = -2119;
                    return false;
                }
            }
            return base.CheckForGuildFleetSetInternalPositions(gameUserId, fleetId, member, needCheckPermission, out errCode);
        }
    }
}
