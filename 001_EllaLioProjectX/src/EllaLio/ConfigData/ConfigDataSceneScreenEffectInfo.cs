/*
 * Links a screen effect row's required integer ID to a ResPath string in a protobuf-net contract.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSceneScreenEffectInfo")]
    [Serializable]
    public class ConfigDataSceneScreenEffectInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// ResPath is written as length-prefixed text under tag 2; if it is null, it is omitted and
        /// stays null after loading.
        /// </summary>
        private string _ResPath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ResPath
        {
            get { return _ResPath; }
            set { _ResPath = value; }
        }
    }
}
