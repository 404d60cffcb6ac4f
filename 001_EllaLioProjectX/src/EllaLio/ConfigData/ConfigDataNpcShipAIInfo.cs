/*
 * Pairs a required ID with one integer Flag in a config record. Protobuf-net encodes both as
 * two's-complement varints, so a negative value costs ten bytes on the wire.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcShipAIInfo")]
    [Serializable]
    public class ConfigDataNpcShipAIInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Not required, so a Flag of 0 is left out when written and reads back as 0; absent and
        /// zero look the same.
        /// </summary>
        private int _Flag;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Flag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }
    }
}
