/*
 * Protobuf-net reply carrying a single int player count under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SolarSystemPlayerCountAck
    {
        [ProtoMember(1)]
        public int PlayerCount { get; set; }
    }
}
