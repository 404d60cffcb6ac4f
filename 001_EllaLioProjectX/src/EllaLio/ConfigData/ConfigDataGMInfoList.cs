using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGMInfoList")]
    [Serializable]
    public class ConfigDataGMInfoList
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _GMCommand;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"GMCommand", DataFormat = ProtoBuf.DataFormat.Default)]
        public string GMCommand
        {
            get { return _GMCommand; }
            set { _GMCommand = value; }
        }

        private int _GMDescription;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"GMDescription", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int GMDescription
        {
            get { return _GMDescription; }
            set { _GMDescription = value; }
        }

        private string _GMElementText;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"GMElementText", DataFormat = ProtoBuf.DataFormat.Default)]
        public string GMElementText
        {
            get { return _GMElementText; }
            set { _GMElementText = value; }
        }
    }
}
