/*
 * Guild member list component: add or remove members, create one from DC by user id, and look up
 * by UInt16 seq.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildCompMemberListBase : IGuildMemberListBase
    {
        void AddMember(GuildMemberBase member);
        void RemoveMember(string playerGameUserId);
        GuildMemberBase AddNewMemberFromDC(string gameUserId);
        GuildMemberBase GetMemberBySeq(UInt16 seq);
    }
}
