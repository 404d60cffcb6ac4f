/*
 * Pairs an integer ID and a string key with a list of integers and a TechType enum value. All four
 * are read-write properties over private fields, serialized by protobuf-net under tags 1 to 4 with
 * no validation.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataTechUITypeInfo")]
    [Serializable]
    public class ConfigDataTechUITypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// The initializer gives each instance its own empty list, and protobuf-net appends decoded
        /// elements to it. A record without tag 3 therefore still yields an empty list, not null.
        /// Elements are written unpacked, one tag 3 varint per int, in list order.
        /// </summary>
        private List<int> _TechIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"TechIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> TechIdList
        {
            get { return _TechIdList; }
            set { _TechIdList = value; }
        }

        private TechType _TechType;
        /// <summary>
        /// The enum is stored as the varint of its numeric value, so renumbering TechType members
        /// changes what existing data decodes to.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"TechType", DataFormat = ProtoBuf.DataFormat.Default)]
        public TechType TechType
        {
            get { return _TechType; }
            set { _TechType = value; }
        }
    }
}
