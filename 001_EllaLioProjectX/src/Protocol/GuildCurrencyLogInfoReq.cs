/*
 * Protobuf request carrying an integer FilterFlag and a StartIndex for the currency log.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCurrencyLogInfoReq
    {
        [ProtoMember(1)]
        public int FilterFlag { get; set; }

        [ProtoMember(2)]
        public int StartIndex { get; set; }
    }
}
