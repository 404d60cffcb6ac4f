/*
 * Protobuf-net message carrying an int result and an int solar system id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSovereignBattleStartAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }
    }
}
