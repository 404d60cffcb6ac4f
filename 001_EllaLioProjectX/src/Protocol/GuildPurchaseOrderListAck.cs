/*
 * Protobuf-net message returning an int result and a ProGuildPurchaseOrderListItemInfo list. The
 * list starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProGuildPurchaseOrderListItemInfo> OrderList { get; set; } = new List<ProGuildPurchaseOrderListItemInfo>();
    }
}
