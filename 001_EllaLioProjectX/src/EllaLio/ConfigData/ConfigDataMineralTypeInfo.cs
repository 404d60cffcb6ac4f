/*
 * One row of the mineral type table as a protobuf-net contract. It holds text keys, an icon path,
 * numeric multipliers and prices, rank, a list of obtain sources and another mineral's ID. Every
 * property is a plain wrapper over its backing field, and the list starts empty rather than null.
 * Tags 1 to 10 identify the fields in stored data, so they must stay as they are.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataMineralTypeInfo")]
    [Serializable]
    public class ConfigDataMineralTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DescStrKey;
        /// <summary>
        /// Keys and paths are plain strings. Null ones are left out when written and remain null
        /// when loaded.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private float _MiningMult;
        /// <summary>
        /// Four-byte float. 1.5 is exact, while 0.1 reads back as about 0.100000001.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"MiningMult", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float MiningMult
        {
            get { return _MiningMult; }
            set { _MiningMult = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        /// <summary>
        /// Repeated enum field: each value is a separate varint entry under tag 6. An empty list
        /// writes nothing and loads back empty.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }

        private float _PackedSize;
        /// <summary>
        /// Here a four-byte float, unlike the integer PackedSize of the normal item row, so
        /// fractional sizes such as 0.25 survive.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"PackedSize", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PackedSize
        {
            get { return _PackedSize; }
            set { _PackedSize = value; }
        }

        private int _SalePrice;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }

        private int _ZipMineralId;
        /// <summary>
        /// Stored as a bare integer. Nothing in this class looks it up or checks it against other
        /// rows.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"ZipMineralId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ZipMineralId
        {
            get { return _ZipMineralId; }
            set { _ZipMineralId = value; }
        }
    }
}
