/*
 * Protobuf acknowledgement returning an integer result and a 64-bit Cost value, tags 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBattleDeclareCostAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public long Cost { get; set; }
    }
}
