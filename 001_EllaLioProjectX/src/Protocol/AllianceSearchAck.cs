/*
 * Protobuf message whose only field is a list of basic alliance records, initialised empty rather
 * than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceSearchAck
    {
        [ProtoMember(1)]
        public List<ProAllianceBasicInfo> AllianceList { get; set; } = new List<ProAllianceBasicInfo>();
    }
}
