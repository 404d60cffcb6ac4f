/*
 * Holds one row pairing a VideoSubPath string with a BundleName string under an integer ID, stored
 * by protobuf-net as tags 1 to 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataVideoSubPathToBundleTable")]
    [Serializable]
    public class ConfigDataVideoSubPathToBundleTable
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _BundleName;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BundleName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BundleName
        {
            get { return _BundleName; }
            set { _BundleName = value; }
        }

        /// <summary>
        /// Nothing here enforces unique VideoSubPath values. A null path or bundle name is simply
        /// not written and reads back as null.
        /// </summary>
        private string _VideoSubPath;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"VideoSubPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string VideoSubPath
        {
            get { return _VideoSubPath; }
            set { _VideoSubPath = value; }
        }
    }
}
