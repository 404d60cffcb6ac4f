/*
 * Alliance contracts split by concern: basic info, invites and members each expose one getter, and
 * an owner interface hands out the chat, basic, mail, invite and members components.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IAllianceBasicBase
    {
        AllianceBasicInfo GetAllianceBasicInfo();
    }

    public interface IAllianceInviteBase
    {
        List<AllianceInviteInfo> GetAllianceInviteList();
    }

    public interface IAllianceMembersBase
    {
        List<AllianceMemberInfo> GetAllianceMemberList();
    }

    public interface IAllianceCompBasicBase : IAllianceBasicBase
    {
        /// <summary>
        /// Adds to the basic-info read a leader update keyed by guild id, code and name.
        /// </summary>
        void AllianceLeaderSet(UInt32 guildId, string guildCode, string guildName);
    }

    public interface IAllianceCompOwnerBase
    {
        IAllianceCompChatBase GetChatComp();
        IAllianceCompBasicBase GetBasicComp();
        IAllianceCompMailBase GetMailComp();
        IAllianceCompInviteBase GetInviteComp();
        IAllianceCompMembersBase GetMembersComp();
    }
}
