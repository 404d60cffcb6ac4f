/*
 * Client-side alliance component of a guild: it passes alliance notifications and invite lists on
 * to the guild data container reached through DC. After an alliance id, name or logo change, it
 * also asks the owner's simple-runtime component to update its simplest info.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class GuildCompAllianceClient : GuildCompAllianceBase, IGuildCompAllianceClient
    {
        public GuildCompAllianceClient(IGuildClientCompOwner owner) : base(owner)
        {
            m_owner = owner;
        }

        public void OnAllianceInfoChange(uint allianceId, string allianceName, AllianceLogoInfo allianceInfo)
        {
            DC.UpdateGuildBasicInfo(allianceId, allianceName, allianceInfo);
            // Called after the container update, so the simplest info is refreshed once the new
            // alliance values are stored.
            m_owner.GetCompSimpleRuntime().UpdateSimplestInfo();
        }

        public void RefreshAllianceInviteList(List<GuildAllianceInviteInfo> inviteList)
        {
            (DC as IGuildDataContainerClient).RefreshAllianceInviteList(inviteList);
        }

        public void AllianceInviteRemove(ulong instanceId)
        {
            DC.RemoveAllianceInvite(instanceId);
        }
    }
}
