/*
 * Protobuf-net notice holding one bool flag under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SolarSystemInfectNtf
    {
        [ProtoMember(1)]
        public bool IsInfect { get; set; }
    }
}
