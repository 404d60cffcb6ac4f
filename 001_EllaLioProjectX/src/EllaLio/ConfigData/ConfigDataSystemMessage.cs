/*
 * Holds one message entry: a content string key, integer Count and SortOrder, float Speed and
 * Time, a NotShowOnScreen flag, a SystemMessageType value and a list of
 * CommonFormatStringParamType values, under protobuf-net tags 1 to 9. Only the ID is required. The
 * class does no formatting itself; it only carries these values.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSystemMessage")]
    [Serializable]
    public class ConfigDataSystemMessage
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _ContentStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ContentStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ContentStrKey
        {
            get { return _ContentStrKey; }
            set { _ContentStrKey = value; }
        }

        private int _Count;
        /// <summary>
        /// Count and SortOrder are plain signed ints with no range check here; a value of 0 is
        /// simply not written.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        /// <summary>
        /// The list is initialized empty, so absent tag-4 data gives an empty list; decoded entries
        /// are appended in wire order, which is the order the list then holds.
        /// </summary>
        private List<CommonFormatStringParamType> _FormatStringParamTypeList = new List<CommonFormatStringParamType>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"FormatStringParamTypeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonFormatStringParamType> FormatStringParamTypeList
        {
            get { return _FormatStringParamTypeList; }
            set { _FormatStringParamTypeList = value; }
        }

        private bool _NotShowOnScreen;
        /// <summary>
        /// A bool is written as a one-byte varint when true; false is the default, so it is left
        /// out and reads back as false.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NotShowOnScreen", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool NotShowOnScreen
        {
            get { return _NotShowOnScreen; }
            set { _NotShowOnScreen = value; }
        }

        private int _SortOrder;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"SortOrder", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

        private float _Speed;
        /// <summary>
        /// Speed and Time are four-byte fixed floats that round-trip exactly.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"Speed", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Speed
        {
            get { return _Speed; }
            set { _Speed = value; }
        }

        private float _Time;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"Time", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Time
        {
            get { return _Time; }
            set { _Time = value; }
        }

        private SystemMessageType _Type;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public SystemMessageType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
