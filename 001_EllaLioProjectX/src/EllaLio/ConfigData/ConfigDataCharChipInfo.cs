/*
 * Defines one protobuf-net record for a chip entry with fourteen tagged members. These are a
 * required ID, int references BufId and ChipSuitId, a CharacterScore and SalePrice, and enums
 * Category, Rank, SubRank and Type. It also holds text keys, an icon path, an IsBindOnPick flag
 * and a list of ItemObtainSourceType values. Every property is a plain pass-through, so no field
 * is derived from another. Nothing checks that BufId or ChipSuitId point at existing records.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCharChipInfo")]
    [Serializable]
    public class ConfigDataCharChipInfo
    {
        private int _ID;
        /// <summary>
        /// ID is the one IsRequired member and is written even when 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _BufId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BufId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BufId
        {
            get { return _BufId; }
            set { _BufId = value; }
        }

        /// <summary>
        /// Category uses the PropertyCategory enum, the same type as ChipCategory in
        /// ConfigDataCharChipSlotInfo. Nothing in either class compares the two.
        /// </summary>
        private PropertyCategory _Category;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Category", DataFormat = ProtoBuf.DataFormat.Default)]
        public PropertyCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private int _CharacterScore;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"CharacterScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CharacterScore
        {
            get { return _CharacterScore; }
            set { _CharacterScore = value; }
        }

        private int _ChipSuitId;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"ChipSuitId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ChipSuitId
        {
            get { return _ChipSuitId; }
            set { _ChipSuitId = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        /// <summary>
        /// IsBindOnPick defaults to false and is left out of the output when false.
        /// </summary>
        private bool _IsBindOnPick;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"IsBindOnPick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBindOnPick
        {
            get { return _IsBindOnPick; }
            set { _IsBindOnPick = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// A list of enum values under tag 10. It starts empty, allows repeats, and keeps the order
        /// of the serialized data.
        /// </summary>
        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }

        /// <summary>
        /// Rank and SubRank are separate enums under tags 11 and 13. No combination of them is
        /// checked here.
        /// </summary>
        private RankType _Rank;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        /// <summary>
        /// SalePrice is a signed int with no bounds check. A negative price would be stored as
        /// given and encoded in ten varint bytes.
        /// </summary>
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

        private ChipType _Type;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public ChipType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
