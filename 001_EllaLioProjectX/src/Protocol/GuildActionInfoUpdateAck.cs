/*
 * Protobuf acknowledgement returning one guild action info, an unsigned instance id and an integer
 * result, under tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildActionInfoUpdateAck
    {
        [ProtoMember(1)]
        public ProGuildActionInfo GuildActionInfo { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
