/*
 * Protobuf-net contract with a hangar ship index, a store item index and an item count, all ints.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipTransformSingleItemToMSStoreReq
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public int StoreItemCount { get; set; }

        [ProtoMember(3)]
        public int StoreItemIndex { get; set; }
    }
}
