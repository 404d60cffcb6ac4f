/*
 * Holds one protobuf row that pairs a property category with an integer point count, stored under
 * field numbers 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// Points a profession adds to one basic property category on its own.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"CharProfessionInfoAutoAddProperties")]
    [Serializable]
    public class CharProfessionInfoAutoAddProperties
    {
        private PropertyCategory _ProtertyId;
        /// <summary>
        /// The field number and wire name fix where this value sits in saved data, so changing
        /// either stops existing assets from reading it.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"ProtertyId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public PropertyCategory ProtertyId
        {
            get { return _ProtertyId; }
            set { _ProtertyId = value; }
        }

        private int _Point;
        /// <summary>
        /// Written as a plain signed varint, so a negative point value takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Point", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Point
        {
            get { return _Point; }
            set { _Point = value; }
        }
    }
}
