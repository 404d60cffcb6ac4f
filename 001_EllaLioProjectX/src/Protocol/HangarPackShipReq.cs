/*
 * Protobuf-net contract holding one int, the hangar index, as field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarPackShipReq
    {
        [ProtoMember(1)]
        public int HangarIndex { get; set; }
    }
}
