/*
 * Protobuf request naming a building type and solar system id, shaped like the deploy upgrade
 * request.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBuildingRecycleReq
    {
        [ProtoMember(1)]
        public int BuildingType { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }
    }
}
