/*
 * Holds a configuration record that joins an ID with a MailDeleteType value, both serialized by
 * protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataPredefineMailInfo")]
    [Serializable]
    public class ConfigDataPredefineMailInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The enum is stored as its number, so renumbering MailDeleteType members changes how
        /// saved records load.
        /// </summary>
        private MailDeleteType _DeleteType;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DeleteType", DataFormat = ProtoBuf.DataFormat.Default)]
        public MailDeleteType DeleteType
        {
            get { return _DeleteType; }
            set { _DeleteType = value; }
        }
    }
}
