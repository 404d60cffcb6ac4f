/*
 * Describes one guild purchase order with a version, an item id, counts, an instance id and its
 * log entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildPurchaseOrderInfo
    {
        /// <summary>
        /// An int version travels with the order; ProGuildPurchaseOrderVersionInfo pairs the same
        /// kind of value with an order instance id.
        /// </summary>
        [ProtoMember(1)]
        public int Version { get; set; }

        [ProtoMember(2)]
        public int AuctionItemId { get; set; }

        [ProtoMember(3)]
        public long RestItemCount { get; set; }

        [ProtoMember(4)]
        public ulong InstanceId { get; set; }

        [ProtoMember(5)]
        public long AddUpCount { get; set; }

        /// <summary>
        /// Starts empty; each decoded ProGuildPurchaseLogInfo is added in wire order.
        /// </summary>
        [ProtoMember(6)]
        public List<ProGuildPurchaseLogInfo> LogList { get; set; } = new List<ProGuildPurchaseLogInfo>();
    }
}
