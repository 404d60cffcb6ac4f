/*
 * Protobuf-net contract describing one store item by id, type, count, bind flag and freezing flag,
 * with a result code; these item fields share names with InSpaceShipSingleItemRemoveReq but use
 * different tags.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceShipSingleItemRemoveAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int StoreItemCount { get; set; }

        [ProtoMember(3)]
        public int StoreItemId { get; set; }

        [ProtoMember(4)]
        public int StoreItemType { get; set; }

        [ProtoMember(5)]
        public bool StoreItemIsBind { get; set; }

        [ProtoMember(6)]
        public bool StoreItemIsFreezing { get; set; }
    }
}
