/*
 * Protobuf request naming a building instance id under tag 1 and a solar system id under tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBuildingBattleStartReq
    {
        [ProtoMember(1)]
        public ulong BuildingInstanceId { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }
    }
}
