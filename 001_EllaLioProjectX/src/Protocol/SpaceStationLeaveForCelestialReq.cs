/*
 * Protobuf-net request naming the departing ship and a destination by type, id, solar system and
 * scene instance. It also carries a 64-bit guild action instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForCelestialReq
    {
        [ProtoMember(1)]
        public int DestId { get; set; }

        [ProtoMember(2)]
        public uint DestSceneInstanceId { get; set; }

        [ProtoMember(3)]
        public int DestSolarSystemId { get; set; }

        [ProtoMember(4)]
        public int DestType { get; set; }

        [ProtoMember(5)]
        public ulong GuildActionInstanceId { get; set; }

        [ProtoMember(6)]
        public ulong ShipInstanceId { get; set; }
    }
}
