/*
 * Protobuf-net reply giving an int result and an item list that starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipStoreItemSaleAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProItemInfo> StoreItemList { get; set; } = new List<ProItemInfo>();
    }
}
