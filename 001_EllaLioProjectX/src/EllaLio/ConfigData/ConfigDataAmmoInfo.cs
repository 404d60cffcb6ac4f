/*
 * Describes one ammunition configuration record as a protobuf-net contract with seventeen fields
 * tagged 1 to 17 in declaration order. It holds prices, multipliers, display keys, a flag, several
 * enums and three lists. One list is of fixed-size floats, one of enum values and one of nested
 * CommonPropertyInfo messages. Each list starts empty, so a record read without those fields still
 * has empty lists instead of null. Only ID is required. The class only stores values; it neither
 * checks nor combines them.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataAmmoInfo")]
    [Serializable]
    public class ConfigDataAmmoInfo
    {
        private int _ID;
        /// <summary>
        /// IsRequired makes protobuf-net write ID even when it is zero, so every serialized ammo
        /// record carries tag 1.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _BindMoneyBuyPrice;
        /// <summary>
        /// BindMoneyBuyPrice and SalePrice are plain ints written as varints. A negative price
        /// would take ten bytes, and nothing here rejects it.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BindMoneyBuyPrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BindMoneyBuyPrice
        {
            get { return _BindMoneyBuyPrice; }
            set { _BindMoneyBuyPrice = value; }
        }

        private WeaponCategory _Category;
        /// <summary>
        /// Category, Rank, SizeType and SubRank are enums written as their underlying integers.
        /// Renumbering members of those enums changes what existing data decodes to.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Category", DataFormat = ProtoBuf.DataFormat.Default)]
        public WeaponCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private List<float> _DamageComposeList = new List<float>();
        /// <summary>
        /// Each float is written as a fixed four-byte value. The member is not marked packed, so
        /// every element carries its own tag header. Element order is preserved, and deserializing
        /// into an instance that already has entries appends to them.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DamageComposeList", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public List<float> DamageComposeList
        {
            get { return _DamageComposeList; }
            set { _DamageComposeList = value; }
        }

        private float _DamageMulti;
        /// <summary>
        /// DamageMulti, FireRangeMaxMulti and PackedSize all use FixedSize. A float is always four
        /// bytes on the wire, whatever its value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DamageMulti", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float DamageMulti
        {
            get { return _DamageMulti; }
            set { _DamageMulti = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private float _FireRangeMaxMulti;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"FireRangeMaxMulti", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float FireRangeMaxMulti
        {
            get { return _FireRangeMaxMulti; }
            set { _FireRangeMaxMulti = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private bool _IsBindOnPick;
        /// <summary>
        /// IsBindOnPick is encoded as a varint 0 or 1.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"IsBindOnPick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBindOnPick
        {
            get { return _IsBindOnPick; }
            set { _IsBindOnPick = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        /// <summary>
        /// Each ItemObtainSourceType is written as one tagged integer entry, in list order. List
        /// does not remove repeats, so the same source can appear twice.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }

        private float _PackedSize;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"PackedSize", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PackedSize
        {
            get { return _PackedSize; }
            set { _PackedSize = value; }
        }

        private List<CommonPropertyInfo> _PropertiesList = new List<CommonPropertyInfo>();
        /// <summary>
        /// Each CommonPropertyInfo becomes a length-delimited sub-message holding its Id and Value.
        /// The list is not keyed, so nothing stops two entries from sharing an Id.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"PropertiesList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonPropertyInfo> PropertiesList
        {
            get { return _PropertiesList; }
            set { _PropertiesList = value; }
        }

        private RankType _Rank;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        private int _SalePrice;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        private ShipSizeType _SizeType;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"SizeType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipSizeType SizeType
        {
            get { return _SizeType; }
            set { _SizeType = value; }
        }

        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }
    }
}
