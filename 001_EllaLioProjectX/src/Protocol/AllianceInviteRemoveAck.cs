/*
 * Protobuf message with a Result code and a 64-bit unsigned InstanceId in field 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceInviteRemoveAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }
    }
}
