/*
 * Holds an ID and two resource path strings under protobuf-net tags 1 to 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGEStarfieldColorBlockTemplateInfo")]
    [Serializable]
    public class ConfigDataGEStarfieldColorBlockTemplateInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _BorderLineMeshResPath;
        /// <summary>
        /// Either path may be null independently of the other. A null string is skipped on write
        /// and reads back as null, so a consumer can receive a row that sets only one of them.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BorderLineMeshResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BorderLineMeshResPath
        {
            get { return _BorderLineMeshResPath; }
            set { _BorderLineMeshResPath = value; }
        }

        private string _ColorBlockMeshResPath;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ColorBlockMeshResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ColorBlockMeshResPath
        {
            get { return _ColorBlockMeshResPath; }
            set { _ColorBlockMeshResPath = value; }
        }
    }
}
