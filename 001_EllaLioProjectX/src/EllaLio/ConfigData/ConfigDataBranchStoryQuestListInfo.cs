/*
 * Defines a protobuf-net record for a story list entry: a required ID, an int Category, three
 * strings for name, description and background path, a list of int entries in QuestList, and a
 * list of QuestAcceptCondInfo objects in VisibleCondList. All properties are plain pass-throughs.
 * Nothing here evaluates the conditions or checks the QuestList values.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataBranchStoryQuestListInfo")]
    [Serializable]
    public class ConfigDataBranchStoryQuestListInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _BgResPath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BgResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BgResPath
        {
            get { return _BgResPath; }
            set { _BgResPath = value; }
        }

        /// <summary>
        /// Category is a plain int here, not an enum. Any value is accepted and stored as a varint.
        /// </summary>
        private int _Category;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Category", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Starts empty. Each int is read back in the order it appears in the data, one tag 6 entry
        /// per element.
        /// </summary>
        private List<int> _QuestList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"QuestList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> QuestList
        {
            get { return _QuestList; }
            set { _QuestList = value; }
        }

        /// <summary>
        /// The conditions are nested QuestAcceptCondInfo messages under tag 7. An entry with none
        /// gets an empty list, not null.
        /// </summary>
        private List<QuestAcceptCondInfo> _VisibleCondList = new List<QuestAcceptCondInfo>();
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"VisibleCondList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestAcceptCondInfo> VisibleCondList
        {
            get { return _VisibleCondList; }
            set { _VisibleCondList = value; }
        }
    }
}
