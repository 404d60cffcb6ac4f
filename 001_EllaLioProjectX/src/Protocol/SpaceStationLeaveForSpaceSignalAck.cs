/*
 * Protobuf-net reply with an int result and the 64-bit signal instance id it concerns.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForSpaceSignalAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong SignalInstanceId { get; set; }
    }
}
