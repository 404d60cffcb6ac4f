/*
 * Declares read access to guild members: the packed GuildMemberListInfo, the member objects as a
 * list, one member by game user id, and the count.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildMemberListBase
    {
        GuildMemberListInfo GetMemberListInfo();
        List<GuildMemberBase> GetMemberList();
        GuildMemberBase GetMember(string gameUserId);
        int GetMemberCount();
    }
}
