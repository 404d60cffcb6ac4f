/*
 * Describes one character: alliance and guild membership with logo, avatar, level and experience,
 * name, criminal level, profession, chip slots and a Result code, and it repeats the
 * DestGameUserId string from CharactorObserveReq. Tags run from 1 to 23 without gaps, so a new
 * member needs tag 24 or higher; changing an existing number breaks decoding of messages written
 * with the old one.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharactorObserverAck
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public int AvatarId { get; set; }

        [ProtoMember(3)]
        public int CharacterEvaluateScore { get; set; }

        [ProtoMember(4)]
        public int CharacterExp { get; set; }

        [ProtoMember(5)]
        public int CharacterLevel { get; set; }

        [ProtoMember(6)]
        public string CharacterName { get; set; }

        [ProtoMember(7)]
        public int CriminalLevel { get; set; }

        [ProtoMember(8)]
        public string DestGameUserId { get; set; }

        [ProtoMember(9)]
        public string GuildCodeName { get; set; }

        [ProtoMember(10)]
        public uint GuildId { get; set; }

        [ProtoMember(11)]
        public ProGuildLogoInfo GuildLogo { get; set; }

        [ProtoMember(12)]
        public string GuildName { get; set; }

        /// <summary>
        /// Tags 13 to 16 hold four float properties, each paired with a Total float of the same
        /// name at tags 17 to 20.
        /// </summary>
        [ProtoMember(13)]
        public float PropertiesCharactorAttack { get; set; }

        [ProtoMember(14)]
        public float PropertiesCharactorDefence { get; set; }

        [ProtoMember(15)]
        public float PropertiesCharactorDrive { get; set; }

        [ProtoMember(16)]
        public float PropertiesCharactorElectron { get; set; }

        [ProtoMember(17)]
        public float PropertiesTotalCharactorAttack { get; set; }

        [ProtoMember(18)]
        public float PropertiesTotalCharactorDefence { get; set; }

        [ProtoMember(19)]
        public float PropertiesTotalCharactorDrive { get; set; }

        [ProtoMember(20)]
        public float PropertiesTotalCharactorElectron { get; set; }

        [ProtoMember(21)]
        public int Result { get; set; }

        [ProtoMember(22)]
        public int Profession { get; set; }

        [ProtoMember(23)]
        public List<ProCharChipSlotInfo> ChipSlotList { get; set; } = new List<ProCharChipSlotInfo>();
    }
}
