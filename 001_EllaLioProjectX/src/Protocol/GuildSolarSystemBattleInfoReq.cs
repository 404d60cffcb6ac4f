/*
 * Protobuf-net message whose single field, tag 1, is an int solar system id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSolarSystemBattleInfoReq
    {
        [ProtoMember(1)]
        public int SolarSystemId { get; set; }
    }
}
