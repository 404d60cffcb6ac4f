/*
 * Space state of the player: an in-space flag, the ship instance id, the station, solar system and
 * wormhole gate solar system ids, and a Version.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerSpaceBasicNtf
    {
        [ProtoMember(1)]
        public int BasedSpaceStationId { get; set; }

        [ProtoMember(2)]
        public bool IsInSpace { get; set; }

        [ProtoMember(3)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(4)]
        public int SolarSystemId { get; set; }

        [ProtoMember(5)]
        public int Version { get; set; }

        [ProtoMember(6)]
        public int WormholeGateSolarSystemId { get; set; }
    }
}
