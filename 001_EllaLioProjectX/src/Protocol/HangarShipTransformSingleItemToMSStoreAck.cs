/*
 * Protobuf-net contract with the same six fields and tags as the FromMSStore single-item ack:
 * source index and count, destination index and instance id, ship index and result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipTransformSingleItemToMSStoreAck
    {
        [ProtoMember(1)]
        public int DestStoreItemIndex { get; set; }

        [ProtoMember(2)]
        public ulong DestStoreItemInstanceId { get; set; }

        [ProtoMember(3)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }

        [ProtoMember(5)]
        public int StoreItemCount { get; set; }

        [ProtoMember(6)]
        public int StoreItemIndex { get; set; }
    }
}
