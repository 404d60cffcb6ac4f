/*
 * Guild alliance-invite contracts: a data container that adds, removes, lists and fetches invites
 * by instance id, and a logic interface that receives incoming invites and lists them.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildAllianceInviteDataContainer
    {
        void RemoveAllianceInvite(UInt64 instanceId);
        void AddAllianceInvite(GuildAllianceInviteInfo invite);
        List<GuildAllianceInviteInfo> GetAllianceInviteList();
        GuildAllianceInviteInfo GetAllianceInvite(ulong instanceId);
    }

    public interface IGuildAllianceBase
    {
        void OnReceiveAllianceInvite(GuildAllianceInviteInfo invite);
        List<GuildAllianceInviteInfo> GetAllianceInviteList();
    }
}
