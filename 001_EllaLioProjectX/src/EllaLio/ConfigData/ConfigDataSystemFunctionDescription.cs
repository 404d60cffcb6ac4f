/*
 * Holds an ID, a CustomLayerAssetPath string and a StaticCopyPathList of strings as a protobuf-net
 * contract under tags 1, 2 and 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSystemFunctionDescription")]
    [Serializable]
    public class ConfigDataSystemFunctionDescription
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _CustomLayerAssetPath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CustomLayerAssetPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string CustomLayerAssetPath
        {
            get { return _CustomLayerAssetPath; }
            set { _CustomLayerAssetPath = value; }
        }

        /// <summary>
        /// The list starts empty, so an entry with no tag-3 data yields an empty list rather than
        /// null; protobuf-net appends each decoded string in wire order.
        /// </summary>
        private List<string> _StaticCopyPathList = new List<string>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"StaticCopyPathList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<string> StaticCopyPathList
        {
            get { return _StaticCopyPathList; }
            set { _StaticCopyPathList = value; }
        }
    }
}
