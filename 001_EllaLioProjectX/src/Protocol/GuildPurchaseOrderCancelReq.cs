/*
 * Protobuf-net message carrying a list of ulong order instance ids, empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderCancelReq
    {
        [ProtoMember(1)]
        public List<ulong> OrderInstanceId { get; set; } = new List<ulong>();
    }
}
