/*
 * Protobuf-net reply with an int result and the 64-bit signal instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForPVPSignalAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong SignalInstanceId { get; set; }
    }
}
