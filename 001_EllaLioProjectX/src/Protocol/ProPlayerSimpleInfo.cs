/*
 * Summarizes a player for protobuf-net: alliance and guild membership, character attributes,
 * current ship and solar system, and whether the player is in space. Char-prefixed fields (tags 3
 * to 6) and unprefixed fields (tags 15, 17, 19) both exist for avatar, level and profession.
 * PlayerGameUserId (13) and GameUserId (16), and PlayerName (14) and Name (18), are also separate
 * tags, and each is set and read on its own.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProPlayerSimpleInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string AllianceName { get; set; }

        [ProtoMember(3)]
        public int CharAvatarId { get; set; }

        [ProtoMember(4)]
        public int CharGender { get; set; }

        [ProtoMember(5)]
        public int CharLevel { get; set; }

        [ProtoMember(6)]
        public int CharProfession { get; set; }

        [ProtoMember(7)]
        public int CurrShipId { get; set; }

        [ProtoMember(8)]
        public int CurrSolarSystemId { get; set; }

        [ProtoMember(9)]
        public int GrandFaction { get; set; }

        [ProtoMember(10)]
        public string GuildCodeName { get; set; }

        [ProtoMember(11)]
        public uint GuildId { get; set; }

        [ProtoMember(12)]
        public bool IsInSpace { get; set; }

        [ProtoMember(13)]
        public string PlayerGameUserId { get; set; }

        [ProtoMember(14)]
        public string PlayerName { get; set; }

        [ProtoMember(15)]
        public int AvatarId { get; set; }

        [ProtoMember(16)]
        public string GameUserId { get; set; }

        [ProtoMember(17)]
        public int Level { get; set; }

        [ProtoMember(18)]
        public string Name { get; set; }

        [ProtoMember(19)]
        public int Profession { get; set; }
    }
}
