/*
 * Carries one transport log line: item config id, count and type, log type, solar system and a
 * time.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildTradePurchaseOrderTransportLogInfo
    {
        [ProtoMember(1)]
        public int ItemConfigId { get; set; }

        [ProtoMember(2)]
        public int ItemCount { get; set; }

        [ProtoMember(3)]
        public int ItemType { get; set; }

        /// <summary>
        /// An int code whose values are not set here.
        /// </summary>
        [ProtoMember(4)]
        public int LogType { get; set; }

        [ProtoMember(5)]
        public int SolarSystemId { get; set; }

        [ProtoMember(6)]
        public long Time { get; set; }
    }
}
