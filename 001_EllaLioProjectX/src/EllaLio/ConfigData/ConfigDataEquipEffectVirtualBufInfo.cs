/*
 * Describes one equipment-effect buff row for protobuf-net: a ShipFightBufType, an IsEnhance flag,
 * name and description string keys, and a list of ParamInfo entries for the description. The class
 * only stores these values and formats nothing itself.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataEquipEffectVirtualBufInfo")]
    [Serializable]
    public class ConfigDataEquipEffectVirtualBufInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// BufDescParams starts empty, so a row without tag 2 yields an empty list rather than
        /// null, and its entries come back in the order they were written.
        /// </summary>
        private List<ParamInfo> _BufDescParams = new List<ParamInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BufDescParams", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ParamInfo> BufDescParams
        {
            get { return _BufDescParams; }
            set { _BufDescParams = value; }
        }

        private string _BufDescStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"BufDescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BufDescStrKey
        {
            get { return _BufDescStrKey; }
            set { _BufDescStrKey = value; }
        }

        private string _BufNameStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"BufNameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BufNameStrKey
        {
            get { return _BufNameStrKey; }
            set { _BufNameStrKey = value; }
        }

        private ShipFightBufType _BufType;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"BufType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipFightBufType BufType
        {
            get { return _BufType; }
            set { _BufType = value; }
        }

        /// <summary>
        /// A false IsEnhance is omitted, so a row that never set it and a row that set it to false
        /// are identical on the wire.
        /// </summary>
        private bool _IsEnhance;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"IsEnhance", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsEnhance
        {
            get { return _IsEnhance; }
            set { _IsEnhance = value; }
        }
    }
}
