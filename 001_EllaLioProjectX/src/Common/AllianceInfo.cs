using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An alliance with its basic info, its member guilds and the invitations it has sent.
    /// </summary>
    [Serializable]
    public class AllianceInfo
    {
        public uint m_allianceId;
        public AllianceBasicInfo m_basicInfo;
        public List<AllianceMemberInfo> m_memberList = new List<AllianceMemberInfo>();
        public List<AllianceInviteInfo> m_inviteList = new List<AllianceInviteInfo>();
    }
}
