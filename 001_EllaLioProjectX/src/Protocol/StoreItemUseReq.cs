/*
 * Protobuf-net request giving a store item index and an int count.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StoreItemUseReq
    {
        [ProtoMember(1)]
        public int StoreItemIndex { get; set; }

        [ProtoMember(2)]
        public int StoreItemCount { get; set; }
    }
}
