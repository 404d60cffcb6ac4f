/*
 * Protobuf-net contract carrying one int, the hangar ship index.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipTransformItemToForStationEnterReq
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }
    }
}
