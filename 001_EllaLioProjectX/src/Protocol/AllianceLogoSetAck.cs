/*
 * Protobuf message with a Result code and the nested logo info in field 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceLogoSetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProAllianceLogoInfo Logo { get; set; }
    }
}
