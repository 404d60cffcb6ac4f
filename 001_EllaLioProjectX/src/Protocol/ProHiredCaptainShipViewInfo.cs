/*
 * Describes a hired captain's ship as shown in a scene: effect type, ship id and name, armor,
 * shield and energy, static and dynamic buff lists, owner and guild data, the nested captain
 * record and its base properties.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProHiredCaptainShipViewInfo
    {
        [ProtoMember(1)]
        public int CreateEffectType { get; set; }

        [ProtoMember(2)]
        public int NpcCaptainShipId { get; set; }

        [ProtoMember(3)]
        public string ShipName { get; set; }

        /// <summary>
        /// Armor, Shield and Energy are floats, unlike the uint armor and shield in
        /// ProGuildFlagShipDetailInfo.
        /// </summary>
        [ProtoMember(4)]
        public float Armor { get; set; }

        [ProtoMember(5)]
        public float Shield { get; set; }

        [ProtoMember(6)]
        public float Energy { get; set; }

        /// <summary>
        /// StaticBufList holds plain ints, while DynamicBufList holds full ProBufInfo entries; both
        /// start empty.
        /// </summary>
        [ProtoMember(7)]
        public List<int> StaticBufList { get; set; } = new List<int>();

        [ProtoMember(8)]
        public List<ProBufInfo> DynamicBufList { get; set; } = new List<ProBufInfo>();

        /// <summary>
        /// The player ship the captain flies with.
        /// </summary>
        [ProtoMember(9)]
        public uint MasterShipObjId { get; set; }

        /// <summary>
        /// Nested full captain record, with its static and dynamic parts.
        /// </summary>
        [ProtoMember(10)]
        public ProHiredCaptainInfo HiredCaptain { get; set; }

        [ProtoMember(11)]
        public string OwnerGameUserId { get; set; }

        [ProtoMember(12)]
        public string OwnerPlayerName { get; set; }

        /// <summary>
        /// GuildId, GuildCodeName and AllianceId are sent flat rather than as a nested guild
        /// summary.
        /// </summary>
        [ProtoMember(13)]
        public uint GuildId { get; set; }

        [ProtoMember(14)]
        public string GuildCodeName { get; set; }

        [ProtoMember(15)]
        public uint AllianceId { get; set; }

        /// <summary>
        /// Nested message; a null value is skipped on encode.
        /// </summary>
        [ProtoMember(16)]
        public ProCaptainBasicPropertiesInfo CaptainProperties { get; set; }
    }
}
