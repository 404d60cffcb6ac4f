/*
 * Holds one row of a protobuf-net table: a required ID under tag 1 and a ColorIndex string under
 * tag 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildIconBGColorList")]
    [Serializable]
    public class ConfigDataGuildIconBGColorList
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// ColorIndex is a string rather than a number, so any numeric use must parse it. A null
        /// value is not written and reads back as null.
        /// </summary>
        private string _ColorIndex;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ColorIndex", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ColorIndex
        {
            get { return _ColorIndex; }
            set { _ColorIndex = value; }
        }
    }
}
