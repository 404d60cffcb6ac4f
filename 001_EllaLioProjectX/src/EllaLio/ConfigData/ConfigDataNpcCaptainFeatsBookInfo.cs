/*
 * One row of the NPC captain feats book table as a protobuf-net contract. It holds text keys, an
 * icon path, the feats ID and level it refers to, a bind flag, rank, sub-rank and book type enums,
 * a sale price and a list of obtain sources. All properties only wrap their backing fields, and
 * the list starts empty.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcCaptainFeatsBookInfo")]
    [Serializable]
    public class ConfigDataNpcCaptainFeatsBookInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private int _FeatsId;
        /// <summary>
        /// Plain integer reference. Nothing in this class resolves it against the feats table.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"FeatsId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FeatsId
        {
            get { return _FeatsId; }
            set { _FeatsId = value; }
        }

        private int _FeatsLevel;
        /// <summary>
        /// Varint integer. Zero equals the default and loads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"FeatsLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FeatsLevel
        {
            get { return _FeatsLevel; }
            set { _FeatsLevel = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private bool _IsBindOnPick;
        /// <summary>
        /// Stored as varint 0 or 1. Missing means false.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"IsBindOnPick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBindOnPick
        {
            get { return _IsBindOnPick; }
            set { _IsBindOnPick = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        /// <summary>
        /// One tagged varint per enum entry, in stored order. An empty list writes nothing and
        /// loads empty.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }

        private RankType _Rank;
        /// <summary>
        /// Enum stored by numeric value. Renumbering RankType members changes stored rows.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        private int _SalePrice;
        /// <summary>
        /// Varint integer price. Negative values would take ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }

        private FeatsBookType _Type;
        /// <summary>
        /// Enum stored by numeric value under tag 12. A row without it loads as the enum's zero
        /// value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public FeatsBookType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
