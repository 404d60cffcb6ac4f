/*
 * Protobuf-net request giving a store item index and the int count to act on.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StoreItemSingleRemoveReq
    {
        [ProtoMember(1)]
        public int StoreItemCount { get; set; }

        [ProtoMember(2)]
        public int StoreItemIndex { get; set; }
    }
}
