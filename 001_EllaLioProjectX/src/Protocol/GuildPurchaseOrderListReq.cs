/*
 * Protobuf-net message whose one field, tag 1, is a list of ProGuildPurchaseOrderVersionInfo
 * entries that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderListReq
    {
        [ProtoMember(1)]
        public List<ProGuildPurchaseOrderVersionInfo> Info { get; set; } = new List<ProGuildPurchaseOrderVersionInfo>();
    }
}
