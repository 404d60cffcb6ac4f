/*
 * Ties an NPC to a faction, a FactionCreditLevel, a quest level span, a solar system and a space
 * station, all as plain protobuf-net fields. Every reference is a raw int ID; the class neither
 * resolves these IDs nor checks that they point at existing rows.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFactionCreditNpcInfo")]
    [Serializable]
    public class ConfigDataFactionCreditNpcInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// FactionID, NpcId, SolarSystemId and SpaceStationId are encoded as varints. An ID of 0 is
        /// omitted and reads back as 0, which looks the same as an unset reference.
        /// </summary>
        private int _FactionID;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"FactionID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FactionID
        {
            get { return _FactionID; }
            set { _FactionID = value; }
        }

        /// <summary>
        /// Level uses the same FactionCreditLevel enum as the credit level table and is written by
        /// its value.
        /// </summary>
        private FactionCreditLevel _Level;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Level", DataFormat = ProtoBuf.DataFormat.Default)]
        public FactionCreditLevel Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private int _NpcId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NpcId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcId
        {
            get { return _NpcId; }
            set { _NpcId = value; }
        }

        /// <summary>
        /// QuestMaxLevel comes before QuestMinLevel in tag order (5 and 6). Nothing here checks
        /// that the minimum does not exceed the maximum.
        /// </summary>
        private int _QuestMaxLevel;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"QuestMaxLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int QuestMaxLevel
        {
            get { return _QuestMaxLevel; }
            set { _QuestMaxLevel = value; }
        }

        private int _QuestMinLevel;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"QuestMinLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int QuestMinLevel
        {
            get { return _QuestMinLevel; }
            set { _QuestMinLevel = value; }
        }

        private int _SolarSystemId;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"SolarSystemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SolarSystemId
        {
            get { return _SolarSystemId; }
            set { _SolarSystemId = value; }
        }

        private int _SpaceStationId;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"SpaceStationId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SpaceStationId
        {
            get { return _SpaceStationId; }
            set { _SpaceStationId = value; }
        }
    }
}
