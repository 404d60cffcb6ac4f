/*
 * A protobuf-net contract for a crack box row with thirteen tagged members: an ID, four strings,
 * three ints, a float, two enum values, a bool and a list. Tags after ID run in ordinal
 * alphabetical order of the names, which puts lowercase capacity last at 13. The object only
 * carries data; nothing here validates or relates its fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCrackBoxInfo")]
    [Serializable]
    public class ConfigDataCrackBoxInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _ArtResource;
        /// <summary>
        /// Strings without initializers stay null when their tag is absent, so readers of
        /// ArtResource and the other strings here must allow null.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ArtResource", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ArtResource
        {
            get { return _ArtResource; }
            set { _ArtResource = value; }
        }

        private int _CrackTimeCost;
        /// <summary>
        /// A plain int with no unit fixed here. Under varint encoding a negative value takes ten
        /// bytes on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CrackTimeCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CrackTimeCost
        {
            get { return _CrackTimeCost; }
            set { _CrackTimeCost = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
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
        /// A bool absent from the data reads back as false.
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

        /// <summary>
        /// Starts empty, so a box with no listed sources reads as an empty list rather than null.
        /// </summary>
        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }

        private float _PackedSize;
        /// <summary>
        /// FixedSize writes the float as four bytes. A value of 0 can be left out and still reads
        /// back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"PackedSize", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PackedSize
        {
            get { return _PackedSize; }
            set { _PackedSize = value; }
        }

        private int _SalePrice;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        private ShipSizeType _SizeType;
        /// <summary>
        /// A row without tag 11 keeps the enum's zero value, even if no named member has that
        /// value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"SizeType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipSizeType SizeType
        {
            get { return _SizeType; }
            set { _SizeType = value; }
        }

        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }

        private int _capacity;
        /// <summary>
        /// Tag 13 follows SubRank because ordinal string order puts lowercase after every uppercase
        /// letter.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"capacity", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int capacity
        {
            get { return _capacity; }
            set { _capacity = value; }
        }
    }
}
