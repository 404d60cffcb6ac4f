/*
 * Defines a protobuf-net record with a required int ID, two strings, BgResPath and DescStrKey, and
 * an IsPuzzle flag. Every property passes its field through unchanged.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataBranchStoryQuestExInfo")]
    [Serializable]
    public class ConfigDataBranchStoryQuestExInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Both strings start null and stay null when their tag is absent from the data.
        /// </summary>
        private string _BgResPath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BgResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BgResPath
        {
            get { return _BgResPath; }
            set { _BgResPath = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        /// <summary>
        /// IsPuzzle defaults to false, and a false value is omitted on write. Data that never sets
        /// tag 4 therefore reads back as false.
        /// </summary>
        private bool _IsPuzzle;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IsPuzzle", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsPuzzle
        {
            get { return _IsPuzzle; }
            set { _IsPuzzle = value; }
        }
    }
}
