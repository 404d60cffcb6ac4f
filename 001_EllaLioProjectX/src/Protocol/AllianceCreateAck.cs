/*
 * Protobuf message with a Result code, the nested alliance info in field 2, and an integer
 * GuildTradeMoneyCost.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceCreateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProAllianceInfo AllianceInfo { get; set; }

        [ProtoMember(3)]
        public int GuildTradeMoneyCost { get; set; }
    }
}
