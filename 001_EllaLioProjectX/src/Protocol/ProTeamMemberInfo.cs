/*
 * Protobuf contract describing one team member in fourteen fields: identity (name, user id,
 * session), character level, avatar and profession, ship, guild, and current position.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProTeamMemberInfo
    {
        [ProtoMember(1)]
        public string PlayerName { get; set; }

        [ProtoMember(2)]
        public int CharLevel { get; set; }

        [ProtoMember(3)]
        public int CharAvatarId { get; set; }

        [ProtoMember(4)]
        public string PlayerGameUserId { get; set; }

        [ProtoMember(5)]
        public ulong SessionId { get; set; }

        [ProtoMember(6)]
        public int CurrSolarSystemId { get; set; }

        /// <summary>
        /// A null Location is omitted when written and reads back as null, so readers should check
        /// it.
        /// </summary>
        [ProtoMember(7)]
        public ProVectorDouble Location { get; set; }

        /// <summary>
        /// IsInSpace, Location and CurrSpaceStationId are independent fields; nothing in this
        /// contract ties one to the others.
        /// </summary>
        [ProtoMember(8)]
        public bool IsInSpace { get; set; }

        [ProtoMember(9)]
        public int CurrSpaceStationId { get; set; }

        [ProtoMember(10)]
        public int CurrShipConfigId { get; set; }

        [ProtoMember(11)]
        public string ShipName { get; set; }

        [ProtoMember(12)]
        public int Profession { get; set; }

        [ProtoMember(13)]
        public uint GuildId { get; set; }

        [ProtoMember(14)]
        public string GuildCodeName { get; set; }
    }
}
