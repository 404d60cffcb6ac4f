/*
 * Maps a required integer ID to an AssetPath string in a two-field protobuf-net contract. ID is
 * always written. A null AssetPath is left out when serializing and reads back as null.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataAllianceIconBGList")]
    [Serializable]
    public class ConfigDataAllianceIconBGList
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _AssetPath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AssetPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string AssetPath
        {
            get { return _AssetPath; }
            set { _AssetPath = value; }
        }
    }
}
