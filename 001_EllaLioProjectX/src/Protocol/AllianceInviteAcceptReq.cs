/*
 * Protobuf message with a 32-bit AllianceId and a 64-bit unsigned InstanceId as fields 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceInviteAcceptReq
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }
    }
}
