/*
 * Holds one quest item's configuration row as a protobuf-net contract: a required integer ID plus
 * text keys, an icon path, a bind flag, a float size and an integer price. Each value lives in a
 * private field behind a get/set property, and the serializer reads and writes through those
 * properties by the tag numbers in the attributes.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataQuestItemInfo")]
    [Serializable]
    public class ConfigDataQuestItemInfo
    {
        private int _ID;
        /// <summary>
        /// IsRequired makes protobuf-net write tag 1 even when ID is 0; TwosComplement stores it as
        /// a plain varint, so a negative ID takes ten bytes.
        /// </summary>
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

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private bool _IsBindOnPick;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IsBindOnPick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBindOnPick
        {
            get { return _IsBindOnPick; }
            set { _IsBindOnPick = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private float _PackedSize;
        /// <summary>
        /// FixedSize writes the float as four raw bytes under tag 6, so a different data format
        /// here would not read data already written.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"PackedSize", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PackedSize
        {
            get { return _PackedSize; }
            set { _PackedSize = value; }
        }

        private int _SalePrice;
        /// <summary>
        /// SalePrice is not range-checked, so a negative price is accepted.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }
    }
}
