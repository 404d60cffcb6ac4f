/*
 * Describes one guild building as a protobuf-net row. It holds a required ID, string keys for the
 * name, the short description and the detailed description, and two integer lists,
 * LevelDetailInfoList and SceneIdList. The lists are plain ints that the class never looks up or
 * checks.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildBuildingInfo")]
    [Serializable]
    public class ConfigDataGuildBuildingInfo
    {
        private int _ID;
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

        private string _DetailDescStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DetailDescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DetailDescStrKey
        {
            get { return _DetailDescStrKey; }
            set { _DetailDescStrKey = value; }
        }

        /// <summary>
        /// Serialized one varint per element and read back in the same order, so any position-based
        /// use of the entries depends on the order in which they were written.
        /// </summary>
        private List<int> _LevelDetailInfoList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LevelDetailInfoList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> LevelDetailInfoList
        {
            get { return _LevelDetailInfoList; }
            set { _LevelDetailInfoList = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Like LevelDetailInfoList, this starts empty, so a building with no scenes exposes Count
        /// 0 rather than null.
        /// </summary>
        private List<int> _SceneIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"SceneIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> SceneIdList
        {
            get { return _SceneIdList; }
            set { _SceneIdList = value; }
        }
    }
}
