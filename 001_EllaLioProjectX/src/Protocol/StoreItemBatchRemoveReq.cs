/*
 * Protobuf-net request listing int store item indexes; the list is never null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StoreItemBatchRemoveReq
    {
        [ProtoMember(1)]
        public List<int> StoreItemIndex { get; set; } = new List<int>();
    }
}
