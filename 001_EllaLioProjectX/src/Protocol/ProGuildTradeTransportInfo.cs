/*
 * Describes one guild trade transport: item, count, price, instance ids, current and total jump
 * distance, current, purchase and target solar systems, trade port level, a ushort version and two
 * guild summaries.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildTradeTransportInfo
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public int Count { get; set; }

        /// <summary>
        /// CurrJumpDist and TotalJumpDist are independent ints; nothing here keeps the current
        /// distance at or below the total.
        /// </summary>
        [ProtoMember(3)]
        public int CurrJumpDist { get; set; }

        /// <summary>
        /// CurrSolarSystem, PurchaseSolarSystemId and SolarSystemId are three separate ints.
        /// </summary>
        [ProtoMember(4)]
        public int CurrSolarSystem { get; set; }

        [ProtoMember(5)]
        public ulong InstanceId { get; set; }

        [ProtoMember(6)]
        public int ItemType { get; set; }

        [ProtoMember(7)]
        public long Price { get; set; }

        [ProtoMember(8)]
        public ulong PurchaseInstanceId { get; set; }

        [ProtoMember(9)]
        public int PurchaseSolarSystemId { get; set; }

        [ProtoMember(10)]
        public int SolarSystemId { get; set; }

        [ProtoMember(11)]
        public int TotalJumpDist { get; set; }

        [ProtoMember(12)]
        public int TradePortLevel { get; set; }

        /// <summary>
        /// A ushort, holding 0 to 65535, sent as a varint.
        /// </summary>
        [ProtoMember(13)]
        public ushort Version { get; set; }

        /// <summary>
        /// GuildInfo and PurchaseGuildInfo are both ProGuildSimplestInfo, in fields 14 and 15.
        /// </summary>
        [ProtoMember(14)]
        public ProGuildSimplestInfo GuildInfo { get; set; }

        [ProtoMember(15)]
        public ProGuildSimplestInfo PurchaseGuildInfo { get; set; }
    }
}
