/*
 * Protobuf-net reply holding only an int result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForGuildSentrySignalAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
