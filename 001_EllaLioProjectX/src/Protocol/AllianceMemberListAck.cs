/*
 * Protobuf message with a Result code and a member list in field 2, initialised empty rather than
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceMemberListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProAllianceMemberInfo> MemberList { get; set; } = new List<ProAllianceMemberInfo>();
    }
}
