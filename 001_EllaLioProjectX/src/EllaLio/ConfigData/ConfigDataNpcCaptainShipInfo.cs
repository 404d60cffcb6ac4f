/*
 * Holds one NPC captain ship row for protobuf-net: an ID, a level value, several int references
 * and scores, and a string key. Every property is a plain field accessor, so values are stored
 * exactly as read, and any int missing from the data stays 0.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcCaptainShipInfo")]
    [Serializable]
    public class ConfigDataNpcCaptainShipInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _AvailableLevel;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AvailableLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AvailableLevel
        {
            get { return _AvailableLevel; }
            set { _AvailableLevel = value; }
        }

        /// <summary>
        /// Like ShipCompInfoId at tag 7, this is a bare int; nothing here checks that a row with
        /// that ID exists, and an unset value reads as 0.
        /// </summary>
        private int _NpcMonsterConfId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"NpcMonsterConfId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcMonsterConfId
        {
            get { return _NpcMonsterConfId; }
            set { _NpcMonsterConfId = value; }
        }

        /// <summary>
        /// The skill ID and the level at tag 5 are two separate ints with no link enforced between
        /// them, so a level can be set while the ID is 0.
        /// </summary>
        private int _NpcShipInitPassiveSkillId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NpcShipInitPassiveSkillId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcShipInitPassiveSkillId
        {
            get { return _NpcShipInitPassiveSkillId; }
            set { _NpcShipInitPassiveSkillId = value; }
        }

        private int _NpcShipInitPassiveSkillLevel;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NpcShipInitPassiveSkillLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcShipInitPassiveSkillLevel
        {
            get { return _NpcShipInitPassiveSkillLevel; }
            set { _NpcShipInitPassiveSkillLevel = value; }
        }

        /// <summary>
        /// A plain int score with no range applied here; negative values are accepted and cost ten
        /// bytes each under TwosComplement.
        /// </summary>
        private int _NpcShipScore;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"NpcShipScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcShipScore
        {
            get { return _NpcShipScore; }
            set { _NpcShipScore = value; }
        }

        private int _ShipCompInfoId;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"ShipCompInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShipCompInfoId
        {
            get { return _ShipCompInfoId; }
            set { _ShipCompInfoId = value; }
        }

        /// <summary>
        /// A null key is omitted on write and reads back null, so any code that uses it must allow
        /// for null.
        /// </summary>
        private string _ShipUseDescStrKey;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"ShipUseDescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ShipUseDescStrKey
        {
            get { return _ShipUseDescStrKey; }
            set { _ShipUseDescStrKey = value; }
        }
    }
}
