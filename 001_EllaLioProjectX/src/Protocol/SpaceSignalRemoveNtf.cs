/*
 * Protobuf-net notice naming a signal by solar system id, int signal type and 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceSignalRemoveNtf
    {
        [ProtoMember(1)]
        public int SolarSystemId { get; set; }

        [ProtoMember(2)]
        public int SignalType { get; set; }

        [ProtoMember(3)]
        public ulong SignalInstanceId { get; set; }
    }
}
