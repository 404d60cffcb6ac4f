using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's alliance part: the invitations alliances have sent to the guild.
    /// </summary>
    [Serializable]
    public class GuildCompAllianceBase : GuildCompBase, IGuildCompAllianceBase
    {
        protected IGuildCompOwnerBase m_owner;

        public GuildCompAllianceBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// A newer invitation from the same alliance replaces the older one.
        /// </summary>
        public void OnReceiveAllianceInvite(GuildAllianceInviteInfo invite)
        {
            if (invite == null)
            {
                return;
            }
            foreach (GuildAllianceInviteInfo old in DC.GetAllianceInviteList().ToArray())
            {
                if (old.m_allianceId == invite.m_allianceId)
                {
                    DC.RemoveAllianceInvite(old.m_instanceId);
                }
            }
            DC.AddAllianceInvite(invite);
        }

        public List<GuildAllianceInviteInfo> GetAllianceInviteList()
        {
            return DC.GetAllianceInviteList();
        }
    }
}
