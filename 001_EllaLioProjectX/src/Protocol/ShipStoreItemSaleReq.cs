/*
 * Protobuf-net request listing store items under tag 1; the list defaults to empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipStoreItemSaleReq
    {
        [ProtoMember(1)]
        public List<ProItemInfo> StoreItemList { get; set; } = new List<ProItemInfo>();
    }
}
