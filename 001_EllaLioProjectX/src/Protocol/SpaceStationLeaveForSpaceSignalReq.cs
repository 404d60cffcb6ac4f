/*
 * Protobuf-net request naming a ship, a solar system and a signal; unlike the PVP signal request,
 * it includes the solar system id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForSpaceSignalReq
    {
        [ProtoMember(1)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public ulong SignalInstanceId { get; set; }
    }
}
