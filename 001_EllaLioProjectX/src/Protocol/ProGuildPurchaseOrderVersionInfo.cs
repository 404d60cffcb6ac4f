/*
 * Pairs an order instance id with an int version, with no order data.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildPurchaseOrderVersionInfo
    {
        /// <summary>
        /// The name keeps its capital D as written.
        /// </summary>
        [ProtoMember(1)]
        public ulong OrderInstanceID { get; set; }

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}
