/*
 * Describes one dialog row for protobuf-net: flags, durations, string keys, two format-parameter
 * lists and two IDs, each property a plain wrapper over its private field. Tags 2 to 12 follow the
 * alphabetical order of the property names after ID. The tag numbers, not the names, identify
 * fields on the wire, so renumbering a tag breaks reading of data already written.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataDialogInfo")]
    [Serializable]
    public class ConfigDataDialogInfo
    {
        private int _ID;
        /// <summary>
        /// Only ID is marked IsRequired. Every other member that holds its default value (0, false,
        /// null) is left out of the output and keeps that default when it is read back.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Strings default to null, not empty, so a missing AudioRsePath or string key is still
        /// null after deserialization and callers see null.
        /// </summary>
        private string _AudioRsePath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AudioRsePath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string AudioRsePath
        {
            get { return _AudioRsePath; }
            set { _AudioRsePath = value; }
        }

        private bool _CanbeInterrupte;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CanbeInterrupte", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool CanbeInterrupte
        {
            get { return _CanbeInterrupte; }
            set { _CanbeInterrupte = value; }
        }

        private string _ContentStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ContentStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ContentStrKey
        {
            get { return _ContentStrKey; }
            set { _ContentStrKey = value; }
        }

        /// <summary>
        /// Both format-parameter lists start as empty lists, so a row without them never yields
        /// null from the getter, though the setter still accepts null. protobuf-net adds each
        /// decoded element to the list already present rather than replacing the list.
        /// </summary>
        private List<FormatStringParamInfo> _DescFormatStringParamInfoList = new List<FormatStringParamInfo>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DescFormatStringParamInfoList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<FormatStringParamInfo> DescFormatStringParamInfoList
        {
            get { return _DescFormatStringParamInfoList; }
            set { _DescFormatStringParamInfoList = value; }
        }

        private List<CommonFormatStringParamType> _DescFormatStringParamTypeList = new List<CommonFormatStringParamType>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DescFormatStringParamTypeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonFormatStringParamType> DescFormatStringParamTypeList
        {
            get { return _DescFormatStringParamTypeList; }
            set { _DescFormatStringParamTypeList = value; }
        }

        /// <summary>
        /// TwosComplement stores DuringTime as a plain varint: 0 is omitted, 300 takes two bytes,
        /// and any negative value takes ten.
        /// </summary>
        private int _DuringTime;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"DuringTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DuringTime
        {
            get { return _DuringTime; }
            set { _DuringTime = value; }
        }

        /// <summary>
        /// Enums are written by their underlying integer value, and the zero member is omitted like
        /// any other default.
        /// </summary>
        private NpcEmotionType _Emotion;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"Emotion", DataFormat = ProtoBuf.DataFormat.Default)]
        public NpcEmotionType Emotion
        {
            get { return _Emotion; }
            set { _Emotion = value; }
        }

        private bool _IsRemoteNpc;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"IsRemoteNpc", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsRemoteNpc
        {
            get { return _IsRemoteNpc; }
            set { _IsRemoteNpc = value; }
        }

        private string _NextButtonStrKey;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"NextButtonStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NextButtonStrKey
        {
            get { return _NextButtonStrKey; }
            set { _NextButtonStrKey = value; }
        }

        /// <summary>
        /// The two ReplaceNpcNDId fields are separate tags, 11 and 12. Nothing in this class ties
        /// them together, so a row may set one without the other.
        /// </summary>
        private int _ReplaceNpcNDIdNpcId;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"ReplaceNpcNDIdNpcId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ReplaceNpcNDIdNpcId
        {
            get { return _ReplaceNpcNDIdNpcId; }
            set { _ReplaceNpcNDIdNpcId = value; }
        }

        private int _ReplaceNpcNDIdSolarSystemId;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"ReplaceNpcNDIdSolarSystemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ReplaceNpcNDIdSolarSystemId
        {
            get { return _ReplaceNpcNDIdSolarSystemId; }
            set { _ReplaceNpcNDIdSolarSystemId = value; }
        }
    }
}
