/*
 * Protobuf contract pairing a guild's AllianceId and GuildId with its CodeName and Name strings
 * and a nested ProGuildLogoInfo; a null LogoInfo is left off the wire.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProStarMapGuildSimpleInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string CodeName { get; set; }

        [ProtoMember(3)]
        public uint GuildId { get; set; }

        [ProtoMember(4)]
        public string Name { get; set; }

        [ProtoMember(5)]
        public ProGuildLogoInfo LogoInfo { get; set; }
    }
}
