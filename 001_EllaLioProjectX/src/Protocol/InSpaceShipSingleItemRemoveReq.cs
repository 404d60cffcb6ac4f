/*
 * Protobuf-net contract identifying a store item by count, id, bind and freezing flags, and type,
 * tagged 1–5 in alphabetical order.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceShipSingleItemRemoveReq
    {
        [ProtoMember(1)]
        public int StoreItemCount { get; set; }

        [ProtoMember(2)]
        public int StoreItemId { get; set; }

        [ProtoMember(3)]
        public bool StoreItemIsBind { get; set; }

        [ProtoMember(4)]
        public bool StoreItemIsFreezing { get; set; }

        [ProtoMember(5)]
        public int StoreItemType { get; set; }
    }
}
