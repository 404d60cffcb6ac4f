/*
 * Holds one row of signal configuration as a protobuf-net contract: a required integer ID, integer
 * values and string keys, and two lists, one of ShipType values and one of monster drop entries.
 * Reading a row sets scalars by tag number through the property setters and adds list elements to
 * the lists the getters return; writing reads them back through the getters. Tags 1 to 14, each
 * with its DataFormat, are what the bytes carry, so renumbering a tag breaks stored rows while
 * renaming a property does not.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The contract Name labels the type in generated schemas; the encoded bytes hold only tag
    /// numbers and wire types, never member names.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSignalInfo")]
    [Serializable]
    public class ConfigDataSignalInfo
    {
        private int _ID;
        /// <summary>
        /// IsRequired makes protobuf-net write ID even when it is 0, which it would otherwise skip
        /// as the default. With TwosComplement the value is a plain varint, so ID 150 costs the key
        /// byte 0x08 plus 0x96 0x01, while any negative ID costs ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _Exp;
        /// <summary>
        /// Not required, so an Exp of 0 is left out of the bytes and reads back as 0 from the field
        /// default; every other optional int in this class behaves the same way.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Exp
        {
            get { return _Exp; }
            set { _Exp = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private int _SceneId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"SceneId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SceneId
        {
            get { return _SceneId; }
            set { _SceneId = value; }
        }

        private int _ShipCountLimit;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"ShipCountLimit", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShipCountLimit
        {
            get { return _ShipCountLimit; }
            set { _ShipCountLimit = value; }
        }

        /// <summary>
        /// Starts as an empty list rather than null, so a row with no entries reads back as an
        /// empty list. Each ShipType is written as a varint of its numeric value, so renumbering
        /// that enum changes what stored rows mean.
        /// </summary>
        private List<ShipType> _ShipTypeLimit = new List<ShipType>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ShipTypeLimit", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipType> ShipTypeLimit
        {
            get { return _ShipTypeLimit; }
            set { _ShipTypeLimit = value; }
        }

        /// <summary>
        /// Strings are written as UTF-8 with a length prefix. A null key is not written and stays
        /// null after reading, so callers must allow for null.
        /// </summary>
        private string _TargetStrKey;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"TargetStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string TargetStrKey
        {
            get { return _TargetStrKey; }
            set { _TargetStrKey = value; }
        }

        private int _DamageNeedValue;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"DamageNeedValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DamageNeedValue
        {
            get { return _DamageNeedValue; }
            set { _DamageNeedValue = value; }
        }

        private int _ExpiryTime;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"ExpiryTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ExpiryTime
        {
            get { return _ExpiryTime; }
            set { _ExpiryTime = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private int _ItemDropInfoId;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"ItemDropInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ItemDropInfoId
        {
            get { return _ItemDropInfoId; }
            set { _ItemDropInfoId = value; }
        }

        /// <summary>
        /// Each element is written as its own length-delimited entry under tag 12, in list order,
        /// and decoding appends the entries in that same order to the list created here.
        /// </summary>
        private List<SignalInfoMonsterDropInfo> _MonsterDropInfo = new List<SignalInfoMonsterDropInfo>();
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"MonsterDropInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<SignalInfoMonsterDropInfo> MonsterDropInfo
        {
            get { return _MonsterDropInfo; }
            set { _MonsterDropInfo = value; }
        }

        private int _SurvivalNeedValue;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"SurvivalNeedValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SurvivalNeedValue
        {
            get { return _SurvivalNeedValue; }
            set { _SurvivalNeedValue = value; }
        }

        private int _TotalRepaireTime;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"TotalRepaireTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TotalRepaireTime
        {
            get { return _TotalRepaireTime; }
            set { _TotalRepaireTime = value; }
        }
    }
}
