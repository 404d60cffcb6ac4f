/*
 * Describes one tactical-equipment configuration row for protobuf-net with 19 members. It holds
 * buff IDs, charge and launch timing, effect strings, function and grouping enums, icon paths for
 * station and space, string keys, parameter lists and properties. Only ID is required. Members are
 * plain accessors, so nothing is validated or derived, and the nested parameter and
 * description-parameter lists pass through as supplied.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataShipTacticalEquipInfo")]
    [Serializable]
    public class ConfigDataShipTacticalEquipInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Initialized empty and appended to on deserialization; IDs are written one varint per
        /// element in list order, with duplicates kept.
        /// </summary>
        private List<int> _BufIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BufIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> BufIdList
        {
            get { return _BufIdList; }
            set { _BufIdList = value; }
        }

        private string _ChargeEffect;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ChargeEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ChargeEffect
        {
            get { return _ChargeEffect; }
            set { _ChargeEffect = value; }
        }

        /// <summary>
        /// Unsigned, like ChargeTime on the equip row and unlike the signed ChargeTime on the
        /// super-equip row.
        /// </summary>
        private uint _ChargeTime;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ChargeTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint ChargeTime
        {
            get { return _ChargeTime; }
            set { _ChargeTime = value; }
        }

        /// <summary>
        /// Nested ShipTacticalEquipInfoEffectDescParamList messages, paired by name with
        /// EffectDescStrKey; the class does not check that their count matches anything in that
        /// string.
        /// </summary>
        private List<ShipTacticalEquipInfoEffectDescParamList> _EffectDescParamList = new List<ShipTacticalEquipInfoEffectDescParamList>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"EffectDescParamList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipTacticalEquipInfoEffectDescParamList> EffectDescParamList
        {
            get { return _EffectDescParamList; }
            set { _EffectDescParamList = value; }
        }

        private string _EffectDescStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"EffectDescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string EffectDescStrKey
        {
            get { return _EffectDescStrKey; }
            set { _EffectDescStrKey = value; }
        }

        private string _ExtraEffect;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"ExtraEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ExtraEffect
        {
            get { return _ExtraEffect; }
            set { _ExtraEffect = value; }
        }

        /// <summary>
        /// A single int ID, separate from BufIdList; 0 is the default and is left off the wire.
        /// </summary>
        private int _FakeBufInfoId;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"FakeBufInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FakeBufInfoId
        {
            get { return _FakeBufInfoId; }
            set { _FakeBufInfoId = value; }
        }

        private TacticalEquipFunctionType _FunctionType;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"FunctionType", DataFormat = ProtoBuf.DataFormat.Default)]
        public TacticalEquipFunctionType FunctionType
        {
            get { return _FunctionType; }
            set { _FunctionType = value; }
        }

        /// <summary>
        /// The same EquipType enum as ConfigDataShipSuperEquipInfo.GroupByEquipType and
        /// ConfigDataShipEquipInfo.Type.
        /// </summary>
        private EquipType _GroupByEquipType;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"GroupByEquipType", DataFormat = ProtoBuf.DataFormat.Default)]
        public EquipType GroupByEquipType
        {
            get { return _GroupByEquipType; }
            set { _GroupByEquipType = value; }
        }

        /// <summary>
        /// One string path for the station, while the space icons at tag 12 are a list of strings
        /// whose order is kept.
        /// </summary>
        private string _IconResPathInStation;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"IconResPathInStation", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPathInStation
        {
            get { return _IconResPathInStation; }
            set { _IconResPathInStation = value; }
        }

        /// <summary>
        /// Strings are written in list order as separate length-prefixed fields, so a reader can
        /// index them by position.
        /// </summary>
        private List<string> _IconResPathListInSpace = new List<string>();
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"IconResPathListInSpace", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<string> IconResPathListInSpace
        {
            get { return _IconResPathListInSpace; }
            set { _IconResPathListInSpace = value; }
        }

        /// <summary>
        /// A signed int, whereas LaunchCD on ConfigDataShipEquipInfo is a float; copying between
        /// them needs an explicit conversion, and fractions cannot be held here.
        /// </summary>
        private int _LaunchCD;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"LaunchCD", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LaunchCD
        {
            get { return _LaunchCD; }
            set { _LaunchCD = value; }
        }

        private string _LaunchEffect;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"LaunchEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LaunchEffect
        {
            get { return _LaunchEffect; }
            set { _LaunchEffect = value; }
        }

        /// <summary>
        /// A plain int with no link in this class to PropertiesList at tag 18.
        /// </summary>
        private int _LocalPropertiesCount;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"LocalPropertiesCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LocalPropertiesCount
        {
            get { return _LocalPropertiesCount; }
            set { _LocalPropertiesCount = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Nested ShipTacticalEquipInfoParams messages under tag 17; replacing the list through the
        /// setter drops the instance made by the initializer.
        /// </summary>
        private List<ShipTacticalEquipInfoParams> _Params = new List<ShipTacticalEquipInfoParams>();
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"Params", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipTacticalEquipInfoParams> Params
        {
            get { return _Params; }
            set { _Params = value; }
        }

        /// <summary>
        /// CommonPropertyInfo messages, the same element type the equip and super-equip rows use.
        /// </summary>
        private List<CommonPropertyInfo> _PropertiesList = new List<CommonPropertyInfo>();
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"PropertiesList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonPropertyInfo> PropertiesList
        {
            get { return _PropertiesList; }
            set { _PropertiesList = value; }
        }

        /// <summary>
        /// Spelled RangMax like the super-equip row; stored as a fixed 4-byte float.
        /// </summary>
        private float _RangMax;
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"RangMax", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float RangMax
        {
            get { return _RangMax; }
            set { _RangMax = value; }
        }
    }
}
