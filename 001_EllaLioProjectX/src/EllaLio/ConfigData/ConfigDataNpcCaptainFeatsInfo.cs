/*
 * One row of the NPC captain feats table as a protobuf-net contract. It holds text keys, an icon
 * path, a feats type enum, a static flag and a list of integer IDs. The list starts empty and is
 * filled from stored data in order. Properties only wrap their backing fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcCaptainFeatsInfo")]
    [Serializable]
    public class ConfigDataNpcCaptainFeatsInfo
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

        private NpcCaptainFeatsType _FeatsType;
        /// <summary>
        /// Enum stored by numeric value. Renumbering NpcCaptainFeatsType members changes stored
        /// rows.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"FeatsType", DataFormat = ProtoBuf.DataFormat.Default)]
        public NpcCaptainFeatsType FeatsType
        {
            get { return _FeatsType; }
            set { _FeatsType = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private bool _IsStatic;
        /// <summary>
        /// Stored as varint 0 or 1. A row without it loads as false.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IsStatic", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsStatic
        {
            get { return _IsStatic; }
            set { _IsStatic = value; }
        }

        private List<int> _LevelInfoIdList = new List<int>();
        /// <summary>
        /// Not packed: each ID is its own tagged varint, kept in list order, so the first stored ID
        /// stays at index 0 after loading.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"LevelInfoIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> LevelInfoIdList
        {
            get { return _LevelInfoIdList; }
            set { _LevelInfoIdList = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
