/*
 * Protobuf-net message returning three nested objects, port extra info, purchase info and
 * transport info, plus an int result. Each object is null when its tag is missing.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePortTradeInfoAck
    {
        [ProtoMember(1)]
        public ProGuildTradePortExtraInfo GuildTradePortExtraInfo { get; set; }

        [ProtoMember(2)]
        public ProGuildTradePurchaseInfo GuildTradePurchaseInfo { get; set; }

        [ProtoMember(3)]
        public ProGuildTradeTransportInfo GuildTradeTransportInfo { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }
    }
}
