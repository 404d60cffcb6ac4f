/*
 * Protobuf-net request carrying one int solar system id under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StarFieldSolarSystemPoolCountInfoReq
    {
        [ProtoMember(1)]
        public int SolarSystemId { get; set; }
    }
}
