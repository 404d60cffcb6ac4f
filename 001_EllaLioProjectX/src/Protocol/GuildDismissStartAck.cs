/*
 * Protobuf acknowledgement returning the 64-bit GuildDismissEndTime and an integer result, tags 1
 * and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildDismissStartAck
    {
        [ProtoMember(1)]
        public long GuildDismissEndTime { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
