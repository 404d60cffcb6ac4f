/*
 * One row of the normal item table as a protobuf-net contract. It holds buy and sale prices, text
 * keys, an icon path, a bind flag, item type, rank and sub-rank enums, an integer packed size, one
 * Param integer and a list of obtain sources. Every property is a plain wrapper over its backing
 * field, and the list starts empty rather than null. Tag numbers 1 to 13 fix each field's place in
 * stored data.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNormalItemInfo")]
    [Serializable]
    public class ConfigDataNormalItemInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _BindMoneyBuyPrice;
        /// <summary>
        /// Varint integer. Prices under 128 take one byte, and 1000 takes two (0xE8 0x07).
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BindMoneyBuyPrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BindMoneyBuyPrice
        {
            get { return _BindMoneyBuyPrice; }
            set { _BindMoneyBuyPrice = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private bool _IsBindOnPick;
        /// <summary>
        /// Stored as varint 0 or 1. A row without it loads as false.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IsBindOnPick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBindOnPick
        {
            get { return _IsBindOnPick; }
            set { _IsBindOnPick = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private NormalItemType _NormalItemType;
        /// <summary>
        /// Enum stored by numeric value. Renumbering NormalItemType members changes which type
        /// stored rows load as.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"NormalItemType", DataFormat = ProtoBuf.DataFormat.Default)]
        public NormalItemType NormalItemType
        {
            get { return _NormalItemType; }
            set { _NormalItemType = value; }
        }

        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        /// <summary>
        /// Repeated enum field, one tagged varint per entry. An empty list writes nothing.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }

        private int _PackedSize;
        /// <summary>
        /// An integer varint here, so fractional sizes cannot be stored in this table.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"PackedSize", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PackedSize
        {
            get { return _PackedSize; }
            set { _PackedSize = value; }
        }

        private int _Param;
        /// <summary>
        /// Plain integer with no fixed meaning in this class. Its use depends on whatever code
        /// reads it alongside NormalItemType.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"Param", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Param
        {
            get { return _Param; }
            set { _Param = value; }
        }

        private RankType _Rank;
        /// <summary>
        /// Rank and SubRank are separate enums, each stored by numeric value under tags 11 and 13.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        private int _SalePrice;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }
    }
}
