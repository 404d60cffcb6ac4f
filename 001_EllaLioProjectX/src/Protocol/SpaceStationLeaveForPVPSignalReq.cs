/*
 * Protobuf-net request pairing a 64-bit ship instance id with a 64-bit signal instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForPVPSignalReq
    {
        [ProtoMember(1)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(2)]
        public ulong SignalInstanceId { get; set; }
    }
}
