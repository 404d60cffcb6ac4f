/*
 * Describes one ship equipment configuration row through 40 protobuf-net members. They cover
 * prices, CPU and power costs, charge and launch timing and energy, buff ID lists, tech
 * references, classification enums, and string keys for text, effects and icons. Only ID is marked
 * required; every other member is optional and reads back as its default when absent. Every member
 * is a plain property over a backing field, so no value is checked, clamped or derived in this
 * class. Wire tags, not declaration order or names, identify each member in serialized data.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataShipEquipInfo")]
    [Serializable]
    public class ConfigDataShipEquipInfo
    {
        /// <summary>
        /// IsRequired forces tag 1 onto the wire even for 0; without it, an ID of 0 would be left
        /// out like any other default-valued member.
        /// </summary>
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Signed varint encoding: a negative price fits this type but costs 10 bytes on the wire,
        /// while small positive values take one or two.
        /// </summary>
        private int _BindMoneyBuyPrice;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BindMoneyBuyPrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BindMoneyBuyPrice
        {
            get { return _BindMoneyBuyPrice; }
            set { _BindMoneyBuyPrice = value; }
        }

        /// <summary>
        /// Starts as an empty list, so callers can Add without a null check; protobuf-net appends
        /// decoded items to this instance, and because IsPacked is not set, each element is written
        /// as its own tagged varint in list order.
        /// </summary>
        private List<int> _BufIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"BufIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> BufIdList
        {
            get { return _BufIdList; }
            set { _BufIdList = value; }
        }

        /// <summary>
        /// Unsigned, so negative costs cannot be represented; for uint, TwosComplement is a plain
        /// varint, and for example 300 encodes in two bytes.
        /// </summary>
        private uint _CPUCost;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"CPUCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint CPUCost
        {
            get { return _CPUCost; }
            set { _CPUCost = value; }
        }

        private EquipCategory _Category;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Category", DataFormat = ProtoBuf.DataFormat.Default)]
        public EquipCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private string _ChargeEffect;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ChargeEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ChargeEffect
        {
            get { return _ChargeEffect; }
            set { _ChargeEffect = value; }
        }

        /// <summary>
        /// An unsigned integer, whereas LaunchCD below is a float; the two timings use different
        /// types and encodings and are not converted into each other here.
        /// </summary>
        private uint _ChargeTime;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"ChargeTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint ChargeTime
        {
            get { return _ChargeTime; }
            set { _ChargeTime = value; }
        }

        /// <summary>
        /// Each ConfIdLevelInfo is written as a nested length-prefixed message under tag 8;
        /// duplicates and order are kept exactly as supplied.
        /// </summary>
        private List<ConfIdLevelInfo> _DependTechList = new List<ConfIdLevelInfo>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"DependTechList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ConfIdLevelInfo> DependTechList
        {
            get { return _DependTechList; }
            set { _DependTechList = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        /// <summary>
        /// Paired by name with DestEffectBufDescStrKey at tag 11, but nothing in this class checks
        /// this list's length against that key or against BufIdList.
        /// </summary>
        private List<int> _DestEffectBufDescPropertiesList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"DestEffectBufDescPropertiesList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> DestEffectBufDescPropertiesList
        {
            get { return _DestEffectBufDescPropertiesList; }
            set { _DestEffectBufDescPropertiesList = value; }
        }

        private string _DestEffectBufDescStrKey;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"DestEffectBufDescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DestEffectBufDescStrKey
        {
            get { return _DestEffectBufDescStrKey; }
            set { _DestEffectBufDescStrKey = value; }
        }

        /// <summary>
        /// EquipLimitId and ShipLimitId at tag 36 are independent ints; 0 is left off the wire and
        /// reads back as 0, so a 0 cannot be told apart from an unset value.
        /// </summary>
        private int _EquipLimitId;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"EquipLimitId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int EquipLimitId
        {
            get { return _EquipLimitId; }
            set { _EquipLimitId = value; }
        }

        private int _FlagShipEquipRelativeId;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"FlagShipEquipRelativeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FlagShipEquipRelativeId
        {
            get { return _FlagShipEquipRelativeId; }
            set { _FlagShipEquipRelativeId = value; }
        }

        private EquipFunctionType _FunctionType;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"FunctionType", DataFormat = ProtoBuf.DataFormat.Default)]
        public EquipFunctionType FunctionType
        {
            get { return _FunctionType; }
            set { _FunctionType = value; }
        }

        private GrandFaction _GrandFaction;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"GrandFaction", DataFormat = ProtoBuf.DataFormat.Default)]
        public GrandFaction GrandFaction
        {
            get { return _GrandFaction; }
            set { _GrandFaction = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        /// <summary>
        /// Booleans go out as a varint 0 or 1; false equals the default and is not written.
        /// </summary>
        private bool _IsBindOnPick;
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"IsBindOnPick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBindOnPick
        {
            get { return _IsBindOnPick; }
            set { _IsBindOnPick = value; }
        }

        /// <summary>
        /// FixedSize stores the float in 4 bytes whatever its value, so a fractional cooldown such
        /// as 1.5 comes back exactly as a single-precision float.
        /// </summary>
        private float _LaunchCD;
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"LaunchCD", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float LaunchCD
        {
            get { return _LaunchCD; }
            set { _LaunchCD = value; }
        }

        private string _LaunchEffect;
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"LaunchEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LaunchEffect
        {
            get { return _LaunchEffect; }
            set { _LaunchEffect = value; }
        }

        /// <summary>
        /// A flat unsigned cost held next to LaunchEnergyPercentCost at tag 21; the two are stored
        /// independently, and this class neither chooses between them nor combines them.
        /// </summary>
        private uint _LaunchEnergyCost;
        [ProtoBuf.ProtoMemberAttribute(20, Name = @"LaunchEnergyCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint LaunchEnergyCost
        {
            get { return _LaunchEnergyCost; }
            set { _LaunchEnergyCost = value; }
        }

        private float _LaunchEnergyPercentCost;
        [ProtoBuf.ProtoMemberAttribute(21, Name = @"LaunchEnergyPercentCost", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float LaunchEnergyPercentCost
        {
            get { return _LaunchEnergyPercentCost; }
            set { _LaunchEnergyPercentCost = value; }
        }

        /// <summary>
        /// A plain int with no link in this class to PropertiesList; its value is not derived from
        /// that list's Count or checked against it.
        /// </summary>
        private int _LocalPropertiesCount;
        [ProtoBuf.ProtoMemberAttribute(22, Name = @"LocalPropertiesCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LocalPropertiesCount
        {
            get { return _LocalPropertiesCount; }
            set { _LocalPropertiesCount = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(23, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Enum list written element by element as varints of each value's underlying number; an
        /// empty list writes nothing and reads back as the empty list made by the initializer.
        /// </summary>
        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        [ProtoBuf.ProtoMemberAttribute(24, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }

        /// <summary>
        /// A single-precision float in 4 fixed bytes; no unit or range is enforced.
        /// </summary>
        private float _PackedSize;
        [ProtoBuf.ProtoMemberAttribute(25, Name = @"PackedSize", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PackedSize
        {
            get { return _PackedSize; }
            set { _PackedSize = value; }
        }

        private int _Param;
        [ProtoBuf.ProtoMemberAttribute(26, Name = @"Param", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Param
        {
            get { return _Param; }
            set { _Param = value; }
        }

        /// <summary>
        /// Like CPUCost, this is a uint varint; a value of 0 is left out of the serialized form.
        /// </summary>
        private uint _PowerCost;
        [ProtoBuf.ProtoMemberAttribute(27, Name = @"PowerCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint PowerCost
        {
            get { return _PowerCost; }
            set { _PowerCost = value; }
        }

        /// <summary>
        /// Each CommonPropertyInfo is a nested message; replacing the list through the setter swaps
        /// the reference, so any other holder of the old list keeps the old contents.
        /// </summary>
        private List<CommonPropertyInfo> _PropertiesList = new List<CommonPropertyInfo>();
        [ProtoBuf.ProtoMemberAttribute(28, Name = @"PropertiesList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonPropertyInfo> PropertiesList
        {
            get { return _PropertiesList; }
            set { _PropertiesList = value; }
        }

        private float _RangeMax;
        [ProtoBuf.ProtoMemberAttribute(29, Name = @"RangeMax", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float RangeMax
        {
            get { return _RangeMax; }
            set { _RangeMax = value; }
        }

        /// <summary>
        /// Rank and SubRank at tag 39 are separate enums serialized as varints; no combination of
        /// the two is validated here.
        /// </summary>
        private RankType _Rank;
        [ProtoBuf.ProtoMemberAttribute(30, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        /// <summary>
        /// A bare int list, while DependTechList at tag 8 holds ConfIdLevelInfo objects; the two
        /// lists are not cross-checked.
        /// </summary>
        private List<int> _RelativeTechList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(31, Name = @"RelativeTechList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> RelativeTechList
        {
            get { return _RelativeTechList; }
            set { _RelativeTechList = value; }
        }

        /// <summary>
        /// Signed like BindMoneyBuyPrice; nothing here relates the two values.
        /// </summary>
        private int _SalePrice;
        [ProtoBuf.ProtoMemberAttribute(32, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        /// <summary>
        /// Kept separate from BufIdList at tag 3; the two lists may hold the same IDs, and no
        /// deduplication happens here.
        /// </summary>
        private List<int> _SelfBufIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(33, Name = @"SelfBufIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> SelfBufIdList
        {
            get { return _SelfBufIdList; }
            set { _SelfBufIdList = value; }
        }

        private List<int> _SelfEffectBufDescPropertiesList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(34, Name = @"SelfEffectBufDescPropertiesList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> SelfEffectBufDescPropertiesList
        {
            get { return _SelfEffectBufDescPropertiesList; }
            set { _SelfEffectBufDescPropertiesList = value; }
        }

        private string _SelfEffectBufDescStrKey;
        [ProtoBuf.ProtoMemberAttribute(35, Name = @"SelfEffectBufDescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string SelfEffectBufDescStrKey
        {
            get { return _SelfEffectBufDescStrKey; }
            set { _SelfEffectBufDescStrKey = value; }
        }

        private int _ShipLimitId;
        [ProtoBuf.ProtoMemberAttribute(36, Name = @"ShipLimitId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShipLimitId
        {
            get { return _ShipLimitId; }
            set { _ShipLimitId = value; }
        }

        /// <summary>
        /// SizeType, SlotType and Type are independent enums; the class does not check that a given
        /// combination is consistent.
        /// </summary>
        private ShipSizeType _SizeType;
        [ProtoBuf.ProtoMemberAttribute(37, Name = @"SizeType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipSizeType SizeType
        {
            get { return _SizeType; }
            set { _SizeType = value; }
        }

        private ShipEquipSlotType _SlotType;
        [ProtoBuf.ProtoMemberAttribute(38, Name = @"SlotType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipEquipSlotType SlotType
        {
            get { return _SlotType; }
            set { _SlotType = value; }
        }

        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(39, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }

        private EquipType _Type;
        [ProtoBuf.ProtoMemberAttribute(40, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public EquipType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
