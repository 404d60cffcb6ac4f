/*
 * Wraps an order in a list entry keyed by an order instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildPurchaseOrderListItemInfo
    {
        /// <summary>
        /// ProGuildPurchaseOrderInfo also has its own InstanceId; nothing here keeps the two equal.
        /// </summary>
        [ProtoMember(1)]
        public ulong OrderInstanceId { get; set; }

        [ProtoMember(2)]
        public ProGuildPurchaseOrderInfo OrderInfo { get; set; }
    }
}
