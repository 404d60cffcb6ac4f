/*
 * Holds a record that links an int ID to the ContentStrKey string, both read and written by
 * protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataQuestEnvirmentCustomString")]
    [Serializable]
    public class ConfigDataQuestEnvirmentCustomString
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// A null ContentStrKey is left off the wire and reads back as null, not as an empty
        /// string.
        /// </summary>
        private string _ContentStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ContentStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ContentStrKey
        {
            get { return _ContentStrKey; }
            set { _ContentStrKey = value; }
        }
    }
}
