/*
 * Holds the configuration of one weapon as decoded from protobuf data: a required ID plus
 * forty-two further fields under tags 2 to 43. The fields are ints, uints, floats, strings, bools,
 * enums and lists. Every member is a plain get/set over a private field with no validation, so
 * zero sizes, negative prices or empty lists reach consumers unchanged. The tag numbers, not the
 * property names or declaration order, identify each field on the wire, so they must stay fixed
 * for stored data to keep decoding.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataWeaponInfo")]
    [Serializable]
    public class ConfigDataWeaponInfo
    {
        /// <summary>
        /// Tag 1 is required, so an ID of 0 is still written. Every other scalar here is omitted
        /// when it holds its default.
        /// </summary>
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Every float in this class uses FixedSize, so each costs four bytes on the wire whatever
        /// its value. Values are single precision, so a decimal such as 0.1 is held only
        /// approximately.
        /// </summary>
        private float _AmmoClipReloadTime;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AmmoClipReloadTime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float AmmoClipReloadTime
        {
            get { return _AmmoClipReloadTime; }
            set { _AmmoClipReloadTime = value; }
        }

        /// <summary>
        /// AmmoClipSize is a signed int with no lower bound here, so 0 or a negative clip size is
        /// stored as given.
        /// </summary>
        private int _AmmoClipSize;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"AmmoClipSize", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AmmoClipSize
        {
            get { return _AmmoClipSize; }
            set { _AmmoClipSize = value; }
        }

        /// <summary>
        /// Like the other strings in this class, a null ArtResString is not written and decodes
        /// back as null.
        /// </summary>
        private string _ArtResString;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ArtResString", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ArtResString
        {
            get { return _ArtResString; }
            set { _ArtResString = value; }
        }

        /// <summary>
        /// Each weapon starts with its own empty list, and decoded ints are appended in wire order.
        /// Nothing here ties this list to DefaultAmmoId, so the default need not appear in it.
        /// </summary>
        private List<int> _AvailableAmmoType = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"AvailableAmmoType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> AvailableAmmoType
        {
            get { return _AvailableAmmoType; }
            set { _AvailableAmmoType = value; }
        }

        /// <summary>
        /// BindMoneyBuyPrice and SalePrice are separate signed ints with no relation enforced
        /// between them. A negative price such as -1 takes ten bytes on the wire.
        /// </summary>
        private int _BindMoneyBuyPrice;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"BindMoneyBuyPrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BindMoneyBuyPrice
        {
            get { return _BindMoneyBuyPrice; }
            set { _BindMoneyBuyPrice = value; }
        }

        private float _CD4NextWave;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"CD4NextWave", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float CD4NextWave
        {
            get { return _CD4NextWave; }
            set { _CD4NextWave = value; }
        }

        private int _CD4NextWaveGroup;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"CD4NextWaveGroup", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CD4NextWaveGroup
        {
            get { return _CD4NextWaveGroup; }
            set { _CD4NextWaveGroup = value; }
        }

        /// <summary>
        /// CPUCost is a uint encoded as a varint, so it cannot be negative. It can reach
        /// 4294967295, which takes five bytes.
        /// </summary>
        private uint _CPUCost;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"CPUCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint CPUCost
        {
            get { return _CPUCost; }
            set { _CPUCost = value; }
        }

        /// <summary>
        /// Category, GrandFaction, Rank, SizeType, SubRank and Type are each stored as the numeric
        /// value of their enum member. Renumbering any of those enums changes how stored weapons
        /// decode.
        /// </summary>
        private WeaponCategory _Category;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"Category", DataFormat = ProtoBuf.DataFormat.Default)]
        public WeaponCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private int _DefaultAmmoId;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"DefaultAmmoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DefaultAmmoId
        {
            get { return _DefaultAmmoId; }
            set { _DefaultAmmoId = value; }
        }

        /// <summary>
        /// Each ConfIdLevelInfo entry is written as its own tag 12 field in list order and appended
        /// on reading. An absent tag leaves the list empty.
        /// </summary>
        private List<ConfIdLevelInfo> _DependTechList = new List<ConfIdLevelInfo>();
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"DependTechList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ConfIdLevelInfo> DependTechList
        {
            get { return _DependTechList; }
            set { _DependTechList = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        /// <summary>
        /// This multiplier is stored as given. A value of 0 is not written and reads back as 0, not
        /// as 1.
        /// </summary>
        private float _DroneFightTimeMulti;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"DroneFightTimeMulti", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float DroneFightTimeMulti
        {
            get { return _DroneFightTimeMulti; }
            set { _DroneFightTimeMulti = value; }
        }

        private float _FireCtrlAccuracy;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"FireCtrlAccuracy", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float FireCtrlAccuracy
        {
            get { return _FireCtrlAccuracy; }
            set { _FireCtrlAccuracy = value; }
        }

        private float _FireRangeMax;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"FireRangeMax", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float FireRangeMax
        {
            get { return _FireRangeMax; }
            set { _FireRangeMax = value; }
        }

        /// <summary>
        /// A value of 0 is not written, so an absent tag 17 reads back as 0.
        /// </summary>
        private int _FlagShipWeaponRelativeId;
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"FlagShipWeaponRelativeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FlagShipWeaponRelativeId
        {
            get { return _FlagShipWeaponRelativeId; }
            set { _FlagShipWeaponRelativeId = value; }
        }

        private GrandFaction _GrandFaction;
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"GrandFaction", DataFormat = ProtoBuf.DataFormat.Default)]
        public GrandFaction GrandFaction
        {
            get { return _GrandFaction; }
            set { _GrandFaction = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        /// <summary>
        /// IsBindOnPick defaults to false, which is not written, so only true values appear on the
        /// wire.
        /// </summary>
        private bool _IsBindOnPick;
        [ProtoBuf.ProtoMemberAttribute(20, Name = @"IsBindOnPick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBindOnPick
        {
            get { return _IsBindOnPick; }
            set { _IsBindOnPick = value; }
        }

        private int _LaserDamageInfoId;
        [ProtoBuf.ProtoMemberAttribute(21, Name = @"LaserDamageInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LaserDamageInfoId
        {
            get { return _LaserDamageInfoId; }
            set { _LaserDamageInfoId = value; }
        }

        private float _LaunchCostEnergy;
        [ProtoBuf.ProtoMemberAttribute(22, Name = @"LaunchCostEnergy", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float LaunchCostEnergy
        {
            get { return _LaunchCostEnergy; }
            set { _LaunchCostEnergy = value; }
        }

        /// <summary>
        /// LocalPropertiesCount is a separately stored number. Nothing here keeps it equal to
        /// PropertiesList.Count.
        /// </summary>
        private int _LocalPropertiesCount;
        [ProtoBuf.ProtoMemberAttribute(23, Name = @"LocalPropertiesCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LocalPropertiesCount
        {
            get { return _LocalPropertiesCount; }
            set { _LocalPropertiesCount = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(24, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// A list of enum values, each written as its numeric value under tag 25 and kept in list
        /// order, including duplicates.
        /// </summary>
        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        [ProtoBuf.ProtoMemberAttribute(25, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }

        private float _PackedSize;
        [ProtoBuf.ProtoMemberAttribute(26, Name = @"PackedSize", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PackedSize
        {
            get { return _PackedSize; }
            set { _PackedSize = value; }
        }

        /// <summary>
        /// PowerCost is a uint like CPUCost, so it cannot hold a negative value, and 0 is not
        /// written.
        /// </summary>
        private uint _PowerCost;
        [ProtoBuf.ProtoMemberAttribute(27, Name = @"PowerCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint PowerCost
        {
            get { return _PowerCost; }
            set { _PowerCost = value; }
        }

        /// <summary>
        /// Entries are appended to the initial empty list in wire order. The list is not sorted or
        /// deduplicated here.
        /// </summary>
        private List<CommonPropertyInfo> _PropertiesList = new List<CommonPropertyInfo>();
        [ProtoBuf.ProtoMemberAttribute(28, Name = @"PropertiesList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonPropertyInfo> PropertiesList
        {
            get { return _PropertiesList; }
            set { _PropertiesList = value; }
        }

        private float _PropertyCriticalBasic;
        [ProtoBuf.ProtoMemberAttribute(29, Name = @"PropertyCriticalBasic", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PropertyCriticalBasic
        {
            get { return _PropertyCriticalBasic; }
            set { _PropertyCriticalBasic = value; }
        }

        private float _PropertyCriticalDamageMulti;
        [ProtoBuf.ProtoMemberAttribute(30, Name = @"PropertyCriticalDamageMulti", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PropertyCriticalDamageMulti
        {
            get { return _PropertyCriticalDamageMulti; }
            set { _PropertyCriticalDamageMulti = value; }
        }

        /// <summary>
        /// Unlike the float Property fields around it, PropertyDamageBasic is an int, so a
        /// fractional base damage cannot be stored.
        /// </summary>
        private int _PropertyDamageBasic;
        [ProtoBuf.ProtoMemberAttribute(31, Name = @"PropertyDamageBasic", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PropertyDamageBasic
        {
            get { return _PropertyDamageBasic; }
            set { _PropertyDamageBasic = value; }
        }

        private float _PropertyHitBasic;
        [ProtoBuf.ProtoMemberAttribute(32, Name = @"PropertyHitBasic", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PropertyHitBasic
        {
            get { return _PropertyHitBasic; }
            set { _PropertyHitBasic = value; }
        }

        private RankType _Rank;
        [ProtoBuf.ProtoMemberAttribute(33, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        /// <summary>
        /// Each int is written as its own unpacked tag 34 varint, so order and duplicates are kept.
        /// </summary>
        private List<int> _RelativeTechList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(34, Name = @"RelativeTechList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> RelativeTechList
        {
            get { return _RelativeTechList; }
            set { _RelativeTechList = value; }
        }

        private int _SalePrice;
        [ProtoBuf.ProtoMemberAttribute(35, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        private ShipSizeType _SizeType;
        [ProtoBuf.ProtoMemberAttribute(36, Name = @"SizeType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipSizeType SizeType
        {
            get { return _SizeType; }
            set { _SizeType = value; }
        }

        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(37, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }

        private float _TransverseVelocity;
        [ProtoBuf.ProtoMemberAttribute(38, Name = @"TransverseVelocity", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float TransverseVelocity
        {
            get { return _TransverseVelocity; }
            set { _TransverseVelocity = value; }
        }

        /// <summary>
        /// TurretCount, UnitCount and WaveCountInWaveGroup are uints, so none can hold a negative
        /// count. A 0 is omitted on the wire and reads back as 0.
        /// </summary>
        private uint _TurretCount;
        [ProtoBuf.ProtoMemberAttribute(39, Name = @"TurretCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint TurretCount
        {
            get { return _TurretCount; }
            set { _TurretCount = value; }
        }

        private WeaponType _Type;
        [ProtoBuf.ProtoMemberAttribute(40, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public WeaponType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private uint _UnitCount;
        [ProtoBuf.ProtoMemberAttribute(41, Name = @"UnitCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint UnitCount
        {
            get { return _UnitCount; }
            set { _UnitCount = value; }
        }

        private uint _WaveCountInWaveGroup;
        [ProtoBuf.ProtoMemberAttribute(42, Name = @"WaveCountInWaveGroup", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint WaveCountInWaveGroup
        {
            get { return _WaveCountInWaveGroup; }
            set { _WaveCountInWaveGroup = value; }
        }

        /// <summary>
        /// BulletFlySpeed carries tag 43, the highest here. A new field needs an unused tag, since
        /// reusing a number would make existing data decode into the wrong property.
        /// </summary>
        private float _BulletFlySpeed;
        [ProtoBuf.ProtoMemberAttribute(43, Name = @"BulletFlySpeed", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float BulletFlySpeed
        {
            get { return _BulletFlySpeed; }
            set { _BulletFlySpeed = value; }
        }
    }
}
