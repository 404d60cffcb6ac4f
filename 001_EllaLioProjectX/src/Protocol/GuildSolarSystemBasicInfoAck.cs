/*
 * Protobuf-net message describing one solar system's occupying guild. It carries a ushort data
 * version, a flourish value, a HasStaticData flag, a next battle time, and the guild's id, code
 * name, name, manifesto and logo, keyed by an int solar system id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSolarSystemBasicInfoAck
    {
        [ProtoMember(1)]
        public ushort CurrDynamicDataVersion { get; set; }

        [ProtoMember(2)]
        public int FlourishValue { get; set; }

        [ProtoMember(3)]
        public bool HasStaticData { get; set; }

        [ProtoMember(4)]
        public long NextSovereignBattleStartMinTime { get; set; }

        [ProtoMember(5)]
        public string OccupiedGuildCodeName { get; set; }

        [ProtoMember(6)]
        public uint OccupiedGuildId { get; set; }

        [ProtoMember(7)]
        public string OccupiedGuildManifesto { get; set; }

        [ProtoMember(8)]
        public string OccupiedGuildName { get; set; }

        [ProtoMember(9)]
        public int SolarSystemId { get; set; }

        /// <summary>
        /// A nested ProGuildLogoInfo, left null when tag 10 is missing from the input.
        /// </summary>
        [ProtoMember(10)]
        public ProGuildLogoInfo OccupiedGuildLogoInfo { get; set; }

        /// <summary>
        /// The result sits at tag 11, after the data fields. Tags, not declaration order or names,
        /// identify fields on the wire.
        /// </summary>
        [ProtoMember(11)]
        public int Result { get; set; }
    }
}
