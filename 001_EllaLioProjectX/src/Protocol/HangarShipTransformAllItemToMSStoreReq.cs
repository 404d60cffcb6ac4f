/*
 * Protobuf-net contract holding only a hangar ship index, field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipTransformAllItemToMSStoreReq
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }
    }
}
