/*
 * Client callbacks for the guild member list: the member list ack, the player leaving, removal of
 * a member by game user id, job appointment updates, and an aborted leader transfer. It also has a
 * lookup of one member.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildMemberListClient : IGuildMemberListBase
    {
        void OnGuildMemberListInfoAck(GuildMemberListInfoAck ack);

        void OnSelfLeaveGuild(string gameUserId);

        void OnRemoveMember(string gameUserId);

        void OnGuildMemberJobUpdateAck(GuildJobType job, string playerGameUserId, bool isAppoint, DateTime serverTime);

        GuildMemberInfo GetMemberInfo(string gameUserId);

        void OnGuildLeaderTransferAbortAck();
    }
}
