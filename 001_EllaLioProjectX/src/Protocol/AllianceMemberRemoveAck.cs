/*
 * Protobuf message with a Result code and a uint RemovedGuildId in field 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceMemberRemoveAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public uint RemovedGuildId { get; set; }
    }
}
