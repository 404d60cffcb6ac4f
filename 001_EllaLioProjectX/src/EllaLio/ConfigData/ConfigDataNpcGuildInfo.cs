/*
 * Holds one NPC guild row for protobuf-net: an ID and three strings under tags 2 to 4.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcGuildInfo")]
    [Serializable]
    public class ConfigDataNpcGuildInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// CodeName, LogoIconAssetPath and Name are separate plain strings with no format or
        /// uniqueness check here; any of them comes back null when the data omits it.
        /// </summary>
        private string _CodeName;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CodeName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string CodeName
        {
            get { return _CodeName; }
            set { _CodeName = value; }
        }

        private string _LogoIconAssetPath;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LogoIconAssetPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LogoIconAssetPath
        {
            get { return _LogoIconAssetPath; }
            set { _LogoIconAssetPath = value; }
        }

        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
    }
}
