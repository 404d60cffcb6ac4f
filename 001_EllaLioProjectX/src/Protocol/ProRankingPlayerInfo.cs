/*
 * One player entry of a ranking with identity, avatar, profession, level, name and guild, plus
 * UpdateTime and Score.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProRankingPlayerInfo
    {
        [ProtoMember(1)]
        public string GameUserId { get; set; }

        [ProtoMember(2)]
        public int AvatarId { get; set; }

        [ProtoMember(3)]
        public int Profession { get; set; }

        [ProtoMember(4)]
        public int Level { get; set; }

        [ProtoMember(5)]
        public string PlayerName { get; set; }

        [ProtoMember(6)]
        public string GuildCodeName { get; set; }

        [ProtoMember(7)]
        public uint GuildId { get; set; }

        /// <summary>
        /// UpdateTime is a 64-bit value and Score a 32-bit int; both read back as 0 when the sender
        /// leaves them unset.
        /// </summary>
        [ProtoMember(8)]
        public long UpdateTime { get; set; }

        [ProtoMember(9)]
        public int Score { get; set; }
    }
}
