/*
 * Protobuf notification carrying a single ResultStr string under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GMClientSolarSystemInfectStateNtf
    {
        [ProtoMember(1)]
        public string ResultStr { get; set; }
    }
}
