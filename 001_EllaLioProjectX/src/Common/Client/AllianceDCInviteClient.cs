/*
 * Wraps one AllianceInviteListDataSection created in the constructor and passes every call
 * straight through to it. The invite list lives in that section, along with the null and duplicate
 * filtering on add and the lookup by instance id.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common.LogicBlock.Alliance.DataContainer;

namespace EllaLio.ProjectX.Common.Client
{
    public class AllianceDCInviteClient : IAllianceDCInviteClient
    {
        private readonly AllianceInviteListDataSection m_ds;

        public void Init(List<AllianceInviteInfo> inviteList)
        {
            m_ds.Init(inviteList);
        }
        
        public AllianceDCInviteClient()
        {
            m_ds = new AllianceInviteListDataSection();
        }

        public void AddInvite(AllianceInviteInfo invite)
        {
            m_ds.AddInvite(invite);
        }

        public void RemoveInvite(UInt64 instanceId)
        {
            m_ds.RemoveInvite(instanceId);
        }

        public List<AllianceInviteInfo> GetInviteList()
        {
            return m_ds.GetInviteList();
        }

        public AllianceInviteInfo GetInvite(ulong instanceId)
        {
            return m_ds.GetInvite(instanceId);
        }
    }
}
