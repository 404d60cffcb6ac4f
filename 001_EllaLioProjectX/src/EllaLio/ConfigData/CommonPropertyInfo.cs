/*
 * Holds one Id/Value pair as a protobuf-net message, and ConfigDataAmmoInfo keeps a list of these.
 * Id is tag 1, written as a varint. Value is tag 2, written as a fixed four-byte float, so every
 * value costs the same space on the wire.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CommonPropertyInfo")]
    [Serializable]
    public class CommonPropertyInfo
    {
        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private float _Value;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Value", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
