/*
 * Holds one ship's configuration row as a protobuf-net contract with 49 tagged members. These are
 * a required ID, integer stats and ids into other tables, enum classifications, string keys and
 * resource paths, floats plus one double, and lists of ints, floats, enum values and nested
 * entries. Deserialization sets scalars through the property setters and appends list elements to
 * the lists created in the field initializers, so rows with no entries come back with empty lists.
 * Tags 16 and above need two-byte keys, and each tag number with its DataFormat is what keeps
 * stored rows readable.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The [Serializable] attribute lets formatter-based .NET serialization copy the private
    /// underscore fields directly, so on that path the field names matter, while protobuf-net goes
    /// only by tag numbers.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSpaceShipInfo")]
    [Serializable]
    public class ConfigDataSpaceShipInfo
    {
        private int _ID;
        /// <summary>
        /// Required, so the ID is written even when it is 0. All other members are skipped on write
        /// when they hold their default.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _ArmorDamageResistInfoId;
        /// <summary>
        /// Ids that point into other tables are plain ints here. The class does not check that the
        /// target row exists, and an id of 0 is simply left out on write and read back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ArmorDamageResistInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ArmorDamageResistInfoId
        {
            get { return _ArmorDamageResistInfoId; }
            set { _ArmorDamageResistInfoId = value; }
        }

        private int _ArmorMax;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ArmorMax", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ArmorMax
        {
            get { return _ArmorMax; }
            set { _ArmorMax = value; }
        }

        private string _ArtResource;
        /// <summary>
        /// A null path is not written and reads back as null; the same holds for every string
        /// member below.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ArtResource", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ArtResource
        {
            get { return _ArtResource; }
            set { _ArtResource = value; }
        }

        private int _CPUMax;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"CPUMax", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CPUMax
        {
            get { return _CPUMax; }
            set { _CPUMax = value; }
        }

        private double _CruiseSpeedMax;
        /// <summary>
        /// This is the only double in the contract. FixedSize gives it wire type 1, so the key is
        /// (6 &lt;&lt; 3) | 1 = 49, followed by eight bytes, against four bytes for each FixedSize
        /// float elsewhere in the class.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"CruiseSpeedMax", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double CruiseSpeedMax
        {
            get { return _CruiseSpeedMax; }
            set { _CruiseSpeedMax = value; }
        }

        private int _DefaultBoosterEquipConfId;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"DefaultBoosterEquipConfId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DefaultBoosterEquipConfId
        {
            get { return _DefaultBoosterEquipConfId; }
            set { _DefaultBoosterEquipConfId = value; }
        }

        private int _DefaultRepairerEquipConfId;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"DefaultRepairerEquipConfId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DefaultRepairerEquipConfId
        {
            get { return _DefaultRepairerEquipConfId; }
            set { _DefaultRepairerEquipConfId = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private float _EnergyGrow;
        /// <summary>
        /// Stored as a four-byte float, while EnergyMax below and ShieldGrow further down are
        /// TwosComplement ints, so the growth and maximum values do not share a type.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"EnergyGrow", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float EnergyGrow
        {
            get { return _EnergyGrow; }
            set { _EnergyGrow = value; }
        }

        private int _EnergyMax;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"EnergyMax", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int EnergyMax
        {
            get { return _EnergyMax; }
            set { _EnergyMax = value; }
        }

        private int _FightSizeParam;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"FightSizeParam", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FightSizeParam
        {
            get { return _FightSizeParam; }
            set { _FightSizeParam = value; }
        }

        private int _Flag;
        /// <summary>
        /// Kept as a single int; nothing in this class splits it into bits or names its values.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"Flag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }

        private GrandFaction _GrandFaction;
        /// <summary>
        /// The enum is written as a varint of its numeric value, so renumbering GrandFaction
        /// members would change the meaning of stored rows. A value of 0 is omitted and read back
        /// as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"GrandFaction", DataFormat = ProtoBuf.DataFormat.Default)]
        public GrandFaction GrandFaction
        {
            get { return _GrandFaction; }
            set { _GrandFaction = value; }
        }

        private List<int> _HighSlotDesc = new List<int>();
        /// <summary>
        /// Not packed, so a three-id list costs three separate tag-15 keys plus their varints. Tag
        /// 15 is the last tag that fits in a one-byte key: (15 &lt;&lt; 3) = 120 before the wire
        /// type is added.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"HighSlotDesc", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> HighSlotDesc
        {
            get { return _HighSlotDesc; }
            set { _HighSlotDesc = value; }
        }

        private string _IconResPath;
        /// <summary>
        /// From tag 16 on, keys take two bytes. For this string the key is (16 &lt;&lt; 3) | 2 =
        /// 130, written as the varint 0x82 0x01.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private bool _IsBindOnPick;
        /// <summary>
        /// False is omitted on write, so a missing tag 17 and an explicit false read back the same.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"IsBindOnPick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBindOnPick
        {
            get { return _IsBindOnPick; }
            set { _IsBindOnPick = value; }
        }

        private float _JumpSteady;
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"JumpSteady", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float JumpSteady
        {
            get { return _JumpSteady; }
            set { _JumpSteady = value; }
        }

        private int _LowSlotCount;
        /// <summary>
        /// Slot counts arrive as ints with no range applied here, so a negative count in the data
        /// reaches callers unchanged.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"LowSlotCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LowSlotCount
        {
            get { return _LowSlotCount; }
            set { _LowSlotCount = value; }
        }

        private int _Mass;
        [ProtoBuf.ProtoMemberAttribute(20, Name = @"Mass", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Mass
        {
            get { return _Mass; }
            set { _Mass = value; }
        }

        private int _MassInertiaParam;
        [ProtoBuf.ProtoMemberAttribute(21, Name = @"MassInertiaParam", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MassInertiaParam
        {
            get { return _MassInertiaParam; }
            set { _MassInertiaParam = value; }
        }

        private int _MiddleSlotCount;
        [ProtoBuf.ProtoMemberAttribute(22, Name = @"MiddleSlotCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MiddleSlotCount
        {
            get { return _MiddleSlotCount; }
            set { _MiddleSlotCount = value; }
        }

        private float _MinAroundRadius;
        [ProtoBuf.ProtoMemberAttribute(23, Name = @"MinAroundRadius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float MinAroundRadius
        {
            get { return _MinAroundRadius; }
            set { _MinAroundRadius = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(24, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private int _NormalAttackWeaponConfId;
        [ProtoBuf.ProtoMemberAttribute(25, Name = @"NormalAttackWeaponConfId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NormalAttackWeaponConfId
        {
            get { return _NormalAttackWeaponConfId; }
            set { _NormalAttackWeaponConfId = value; }
        }

        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        /// <summary>
        /// Each ItemObtainSourceType is written as its own varint entry under tag 26 in list order,
        /// and read entries are appended to the empty list created here.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(26, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }

        private int _PackedSize;
        /// <summary>
        /// PackedSize, Size and StoreSize are three independent ints, and the class derives none of
        /// them from another.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(27, Name = @"PackedSize", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PackedSize
        {
            get { return _PackedSize; }
            set { _PackedSize = value; }
        }

        private int _PowerMax;
        [ProtoBuf.ProtoMemberAttribute(28, Name = @"PowerMax", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PowerMax
        {
            get { return _PowerMax; }
            set { _PowerMax = value; }
        }

        private RankType _Rank;
        /// <summary>
        /// Rank and SubRank are separate enums under separate tags (29 and 41). Each is written and
        /// read on its own, and no combined value is stored.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(29, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        private int _RelativeFlagShipDataId;
        [ProtoBuf.ProtoMemberAttribute(30, Name = @"RelativeFlagShipDataId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RelativeFlagShipDataId
        {
            get { return _RelativeFlagShipDataId; }
            set { _RelativeFlagShipDataId = value; }
        }

        private List<int> _RelativeTechList = new List<int>();
        /// <summary>
        /// An unpacked int list like HighSlotDesc: one key per element, and an empty list writes
        /// nothing and reads back as empty.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(31, Name = @"RelativeTechList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> RelativeTechList
        {
            get { return _RelativeTechList; }
            set { _RelativeTechList = value; }
        }

        private int _SalePrice;
        [ProtoBuf.ProtoMemberAttribute(32, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        private int _ShieldDamageResistInfoId;
        [ProtoBuf.ProtoMemberAttribute(33, Name = @"ShieldDamageResistInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShieldDamageResistInfoId
        {
            get { return _ShieldDamageResistInfoId; }
            set { _ShieldDamageResistInfoId = value; }
        }

        private int _ShieldGrow;
        [ProtoBuf.ProtoMemberAttribute(34, Name = @"ShieldGrow", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShieldGrow
        {
            get { return _ShieldGrow; }
            set { _ShieldGrow = value; }
        }

        private int _ShieldMax;
        [ProtoBuf.ProtoMemberAttribute(35, Name = @"ShieldMax", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShieldMax
        {
            get { return _ShieldMax; }
            set { _ShieldMax = value; }
        }

        private List<float> _ShipGeneralInfoList = new List<float>();
        /// <summary>
        /// Each element costs a two-byte key plus four bytes. The key is (36 &lt;&lt; 3) | 5 = 293,
        /// written as 0xA5 0x02, so a list of five floats takes 30 bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(36, Name = @"ShipGeneralInfoList", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public List<float> ShipGeneralInfoList
        {
            get { return _ShipGeneralInfoList; }
            set { _ShipGeneralInfoList = value; }
        }

        private string _ShipUseDescStrKey;
        [ProtoBuf.ProtoMemberAttribute(37, Name = @"ShipUseDescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ShipUseDescStrKey
        {
            get { return _ShipUseDescStrKey; }
            set { _ShipUseDescStrKey = value; }
        }

        private string _SimpleDescStrKey;
        [ProtoBuf.ProtoMemberAttribute(38, Name = @"SimpleDescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string SimpleDescStrKey
        {
            get { return _SimpleDescStrKey; }
            set { _SimpleDescStrKey = value; }
        }

        private int _Size;
        [ProtoBuf.ProtoMemberAttribute(39, Name = @"Size", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Size
        {
            get { return _Size; }
            set { _Size = value; }
        }

        private int _StoreSize;
        [ProtoBuf.ProtoMemberAttribute(40, Name = @"StoreSize", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int StoreSize
        {
            get { return _StoreSize; }
            set { _StoreSize = value; }
        }

        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(41, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }

        private int _SuperEquipId;
        [ProtoBuf.ProtoMemberAttribute(42, Name = @"SuperEquipId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SuperEquipId
        {
            get { return _SuperEquipId; }
            set { _SuperEquipId = value; }
        }

        private int _SuperWeaponId;
        [ProtoBuf.ProtoMemberAttribute(43, Name = @"SuperWeaponId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SuperWeaponId
        {
            get { return _SuperWeaponId; }
            set { _SuperWeaponId = value; }
        }

        private int _TacticalEquipId;
        [ProtoBuf.ProtoMemberAttribute(44, Name = @"TacticalEquipId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TacticalEquipId
        {
            get { return _TacticalEquipId; }
            set { _TacticalEquipId = value; }
        }

        private ShipType _Type;
        /// <summary>
        /// ConfigDataSignalInfo.ShipTypeLimit uses the same ShipType enum, so both tables store its
        /// numeric values and both depend on those numbers staying fixed.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(45, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        // The two columns below are chosen (no row gives them yet): the ship's bonus for each
        // level of its driving licence, and the buffs it carries whatever the licence level.
        private List<CommonPropertyInfo> _DrivingLicensePropertiesList = new List<CommonPropertyInfo>();
        /// <summary>
        /// Elements are written under tag 46 in list order and appended in that order on read, so
        /// the order of entries in the data is the order callers see.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(46, Name = @"DrivingLicensePropertiesList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonPropertyInfo> DrivingLicensePropertiesList
        {
            get { return _DrivingLicensePropertiesList; }
            set { _DrivingLicensePropertiesList = value; }
        }

        private List<int> _SpecialBufIdList = new List<int>();
        /// <summary>
        /// Like the other int lists, this one is not packed: each buff id gets its own tag-47 key,
        /// and a row without entries reads back with the empty list from the initializer.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(47, Name = @"SpecialBufIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> SpecialBufIdList
        {
            get { return _SpecialBufIdList; }
            set { _SpecialBufIdList = value; }
        }

        // The jump's base values (the properties calculator's ship jump acceleration and max
        // speed), which the ship's simulation jumps with.
        private float _JumpAccelerateParam;
        /// <summary>
        /// As FixedSize floats, both jump values use four bytes each after a two-byte key; for tag
        /// 48 the key is (48 &lt;&lt; 3) | 5 = 389, written as 0x85 0x03. A row that leaves both at
        /// 0 writes nothing for them and reads back 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(48, Name = @"JumpAccelerateParam", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float JumpAccelerateParam
        {
            get { return _JumpAccelerateParam; }
            set { _JumpAccelerateParam = value; }
        }

        private float _JumpMaxSpeed;
        [ProtoBuf.ProtoMemberAttribute(49, Name = @"JumpMaxSpeed", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float JumpMaxSpeed
        {
            get { return _JumpMaxSpeed; }
            set { _JumpMaxSpeed = value; }
        }
    }
}
