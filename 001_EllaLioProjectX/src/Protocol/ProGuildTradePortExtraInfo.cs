/*
 * Carries a trade port's transport log list with purchase and transport instance ids and a solar
 * system.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildTradePortExtraInfo
    {
        /// <summary>
        /// Starts empty; each entry is a ProGuildTradePurchaseOrderTransportLogInfo.
        /// </summary>
        [ProtoMember(1)]
        public List<ProGuildTradePurchaseOrderTransportLogInfo> LogList { get; set; } = new List<ProGuildTradePurchaseOrderTransportLogInfo>();

        /// <summary>
        /// PurchaseInstanceId and TransportInstanceId are separate ulong ids.
        /// </summary>
        [ProtoMember(2)]
        public ulong PurchaseInstanceId { get; set; }

        [ProtoMember(3)]
        public int SolarSystemId { get; set; }

        [ProtoMember(4)]
        public ulong TransportInstanceId { get; set; }
    }
}
