/*
 * Holds one sensitive-word entry as a protobuf-net row: a required integer ID and the Text string.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSensitiveWords")]
    [Serializable]
    public class ConfigDataSensitiveWords
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Text is length-prefixed text under tag 2; it is not checked here, and a null value is
        /// omitted on save.
        /// </summary>
        private string _Text;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Text", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }
}
