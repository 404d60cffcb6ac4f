/*
 * One row of the language table, stored and loaded through protobuf-net. Each property only gets
 * or sets its private backing field. The serializer matches fields by the tag numbers in the
 * attributes, not by the property names. A new instance starts with an empty list and null
 * strings, so a row whose data leaves those fields out keeps those values.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataLanguageInfo")]
    [Serializable]
    public class ConfigDataLanguageInfo
    {
        private int _ID;
        /// <summary>
        /// Marked required, so the ID is written even when it is 0. Varint encoding makes a
        /// negative ID cost ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private float _CharLengthRatio;
        /// <summary>
        /// Stored as a four-byte float, so values round to single precision: 1.1 reads back as
        /// about 1.10000002.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CharLengthRatio", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float CharLengthRatio
        {
            get { return _CharLengthRatio; }
            set { _CharLengthRatio = value; }
        }

        private List<int> _CharRangeList = new List<int>();
        /// <summary>
        /// Not packed: each entry is written as its own tagged varint, in list order, and loading
        /// appends them in that same order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CharRangeList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> CharRangeList
        {
            get { return _CharRangeList; }
            set { _CharRangeList = value; }
        }

        private bool _Enable;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Enable", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool Enable
        {
            get { return _Enable; }
            set { _Enable = value; }
        }

        private LanguageType _LanguageType;
        /// <summary>
        /// The enum is stored as its numeric value, so renumbering LanguageType members changes the
        /// meaning of stored rows.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"LanguageType", DataFormat = ProtoBuf.DataFormat.Default)]
        public LanguageType LanguageType
        {
            get { return _LanguageType; }
            set { _LanguageType = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private string _SimpleName;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"SimpleName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string SimpleName
        {
            get { return _SimpleName; }
            set { _SimpleName = value; }
        }

        private string _StandardSimpleName;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"StandardSimpleName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string StandardSimpleName
        {
            get { return _StandardSimpleName; }
            set { _StandardSimpleName = value; }
        }
    }
}
