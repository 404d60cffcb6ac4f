/*
 * Protobuf-net message bundling a uint AllianceId with a nested ProAllianceBasicInfo, a list of
 * ProAllianceInviteInfo and a list of ProAllianceMemberInfo; both lists start empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAllianceInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public ProAllianceBasicInfo BasicInfo { get; set; }

        [ProtoMember(3)]
        public List<ProAllianceInviteInfo> InviteList { get; set; } = new List<ProAllianceInviteInfo>();

        [ProtoMember(4)]
        public List<ProAllianceMemberInfo> MemberList { get; set; } = new List<ProAllianceMemberInfo>();
    }
}
