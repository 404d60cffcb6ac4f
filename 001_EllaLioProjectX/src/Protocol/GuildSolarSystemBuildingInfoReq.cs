/*
 * Protobuf-net message sending an int building data version and an int solar system id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSolarSystemBuildingInfoReq
    {
        [ProtoMember(1)]
        public int BuildingDataVersion { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }
    }
}
