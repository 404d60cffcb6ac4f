/*
 * Protobuf notification naming a diplomacy target in two forms, raw ids (AllienceId, GuildId,
 * PlayerGameUserId) and alliance, guild and player info objects, along with an unsigned OptType
 * under tag 5.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildDiplomacyUpdateNtf
    {
        [ProtoMember(1)]
        public ProAllianceBasicInfo AllianceInfo { get; set; }

        [ProtoMember(2)]
        public uint AllienceId { get; set; }

        [ProtoMember(3)]
        public uint GuildId { get; set; }

        [ProtoMember(4)]
        public ProGuildSimplestInfo GuildInfo { get; set; }

        [ProtoMember(5)]
        public uint OptType { get; set; }

        [ProtoMember(6)]
        public string PlayerGameUserId { get; set; }

        [ProtoMember(7)]
        public ProPlayerSimplestInfo PlayerInfo { get; set; }
    }
}
