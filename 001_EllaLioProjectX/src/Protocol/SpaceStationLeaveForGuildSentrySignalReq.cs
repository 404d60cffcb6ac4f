/*
 * Protobuf-net request naming a ship and a signal, both by 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForGuildSentrySignalReq
    {
        [ProtoMember(1)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(2)]
        public ulong SignalInstanceId { get; set; }
    }
}
