/*
 * Protobuf message with a uint AllianceId in field 1 and a string Name in field 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceNameSetReq
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }
    }
}
