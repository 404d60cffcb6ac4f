/*
 * Protobuf acknowledgement returning an integer result, the compensation instance id and an
 * integer close reason, under tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationCloseAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        [ProtoMember(3)]
        public int CloseReason { get; set; }
    }
}
