/*
 * Holds an alliance's member list by passing each call to an AllianceMemberListDataSection built
 * in the constructor. Init replaces the whole list, and RemoveMember takes one guild out by id and
 * records the leave reason.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Common.LogicBlock.Alliance.DataContainer;

namespace EllaLio.ProjectX.Common.Client
{
    public class AllianceDCMembersClient : IAllianceDCMembersClient
    {
        private readonly AllianceMemberListDataSection m_ds;

        public AllianceDCMembersClient()
        {
            m_ds = new AllianceMemberListDataSection();
        }

        public void Init(List<AllianceMemberInfo> memberList)
        {
            m_ds.Init(memberList);
        }

        public void RemoveMember(uint guildId, GuildAllianceLeaveReason reason)
        {
            m_ds.RemoveMember(guildId, reason);
        }

        public List<AllianceMemberInfo> GetMemberList()
        {
            return m_ds.GetMemberList();
        }

    }
}
