/*
 * Protobuf-net reply echoing a store item index and count alongside an int result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StoreItemSingleRemoveAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int StoreItemCount { get; set; }

        [ProtoMember(3)]
        public int StoreItemIndex { get; set; }
    }
}
