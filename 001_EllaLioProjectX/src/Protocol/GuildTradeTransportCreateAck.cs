/*
 * Protobuf-net message returning an int result and a ProGuildTradeTransportInfo that is null
 * unless tag 2 is sent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradeTransportCreateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProGuildTradeTransportInfo GuildTradeTransportInfo { get; set; }
    }
}
