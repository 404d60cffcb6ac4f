/*
 * Protobuf acknowledgement returning an integer result and one guild currency info object.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCurrencyInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProGuildCurrencyInfo CurrencyInfo { get; set; }
    }
}
