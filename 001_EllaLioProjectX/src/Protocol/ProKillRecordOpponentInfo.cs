/*
 * Carries one side of a kill record as a protobuf-net message: alliance and guild names, guild id,
 * captain name ids, level, avatar, game user id, player name, profession and ship id.
 * ProLossCompensation uses it for both its loser and its winner.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProKillRecordOpponentInfo
    {
        [ProtoMember(1)]
        public string AllianceName { get; set; }

        [ProtoMember(2)]
        public int CaptainFirstNameId { get; set; }

        [ProtoMember(3)]
        public int CaptainLastNameId { get; set; }

        [ProtoMember(4)]
        public string GuildCodeName { get; set; }

        [ProtoMember(5)]
        public uint GuildId { get; set; }

        [ProtoMember(6)]
        public int Level { get; set; }

        [ProtoMember(7)]
        public int PlayerAvatarId { get; set; }

        [ProtoMember(8)]
        public string PlayerGameUserId { get; set; }

        [ProtoMember(9)]
        public string PlayerName { get; set; }

        [ProtoMember(10)]
        public int Profession { get; set; }

        [ProtoMember(11)]
        public int ShipId { get; set; }
    }
}
