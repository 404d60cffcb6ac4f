/*
 * Protobuf-net message holding a list of ProIdValueInfo pairs under tag 1, empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class NpcShopBuyItemReq
    {
        [ProtoMember(1)]
        public List<ProIdValueInfo> ItemList { get; set; } = new List<ProIdValueInfo>();
    }
}
