/*
 * Links a scene type row's required integer ID to an IconResPath string in a protobuf-net
 * contract.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSceneTypeInfo")]
    [Serializable]
    public class ConfigDataSceneTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The path is length-prefixed text under tag 2; a null path is omitted and loads back as
        /// null.
        /// </summary>
        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }
    }
}
