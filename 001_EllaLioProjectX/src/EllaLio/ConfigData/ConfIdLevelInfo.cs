/*
 * Pairs an integer Id with a Level in a two-field protobuf-net message. Both fields use
 * TwosComplement, so they are varints, and a negative value costs ten bytes.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfIdLevelInfo")]
    [Serializable]
    public class ConfIdLevelInfo
    {
        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _Level;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
    }
}
