/*
 * A smaller player summary than ProPlayerSimpleInfo, with alliance, guild, avatar, level, name,
 * user id and profession under tags 1 to 9. Its tags do not line up with that type's, so bytes of
 * one cannot be read as the other.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProPlayerSimplestInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string AllianceName { get; set; }

        [ProtoMember(3)]
        public int AvatarId { get; set; }

        [ProtoMember(4)]
        public string GuildCodeName { get; set; }

        [ProtoMember(5)]
        public uint GuildId { get; set; }

        [ProtoMember(6)]
        public int Level { get; set; }

        [ProtoMember(7)]
        public string Name { get; set; }

        [ProtoMember(8)]
        public string PlayerGameUserId { get; set; }

        [ProtoMember(9)]
        public int Profession { get; set; }
    }
}
