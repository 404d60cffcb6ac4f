/*
 * Holds a faction id and a float factor as two optional protobuf-net fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// A faction whose credit moves along, and the share of the change it gets.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"FactionCreditModifyRelativeInfoFactionFactorList")]
    [Serializable]
    public class FactionCreditModifyRelativeInfoFactionFactorList
    {
        /// <summary>
        /// Field 1 holds the faction id as a plain varint; absent, it reads as 0.
        /// </summary>
        private int _factionId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"factionId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int factionId
        {
            get { return _factionId; }
            set { _factionId = value; }
        }

        /// <summary>
        /// Written as four fixed bytes; absent from the data, it reads back as 0.
        /// </summary>
        private float _factor;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"factor", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float factor
        {
            get { return _factor; }
            set { _factor = value; }
        }
    }
}
