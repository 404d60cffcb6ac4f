/*
 * Protobuf message with DataVersion, the NPC's ProNpcDNId, and two lists of ProIdValueInfo: one
 * for ship store items and one for store items. Both lists start empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TradeNpcShopSaleItemsReq
    {
        [ProtoMember(1)]
        public uint DataVersion { get; set; }

        [ProtoMember(2)]
        public List<ProIdValueInfo> ShipStoreTradeItemInfos { get; set; } = new List<ProIdValueInfo>();

        [ProtoMember(3)]
        public List<ProIdValueInfo> StoreTradeItemInfos { get; set; } = new List<ProIdValueInfo>();

        [ProtoMember(4)]
        public ProNpcDNId TradeNpcDNId { get; set; }
    }
}
