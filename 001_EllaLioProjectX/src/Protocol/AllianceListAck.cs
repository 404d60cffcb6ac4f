/*
 * Protobuf message with a Result code and a list of basic alliance records, initialised empty
 * rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProAllianceBasicInfo> AllianceList { get; set; } = new List<ProAllianceBasicInfo>();
    }
}
