/*
 * Protobuf-net request naming one solar system by its int id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StarFieldSolarSystemInfectInfoReq
    {
        [ProtoMember(1)]
        public int SolarSystemId { get; set; }
    }
}
