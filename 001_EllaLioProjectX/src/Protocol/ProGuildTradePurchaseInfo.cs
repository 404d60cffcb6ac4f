/*
 * Describes one guild trade purchase: config id, count, instance id, item type, price, solar
 * system, a version and the buying guild's summary.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildTradePurchaseInfo
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public int Count { get; set; }

        [ProtoMember(3)]
        public ulong InstanceId { get; set; }

        [ProtoMember(4)]
        public int ItemType { get; set; }

        /// <summary>
        /// A long, so prices beyond the int range fit.
        /// </summary>
        [ProtoMember(5)]
        public long Price { get; set; }

        [ProtoMember(6)]
        public int SolarSystemId { get; set; }

        /// <summary>
        /// A ushort, holding 0 to 65535; protobuf has no 16-bit wire type, so it is sent as a
        /// varint.
        /// </summary>
        [ProtoMember(7)]
        public ushort Version { get; set; }

        /// <summary>
        /// Nested ProGuildSimplestInfo; a null value is skipped on encode.
        /// </summary>
        [ProtoMember(8)]
        public ProGuildSimplestInfo GuildInfo { get; set; }
    }
}
