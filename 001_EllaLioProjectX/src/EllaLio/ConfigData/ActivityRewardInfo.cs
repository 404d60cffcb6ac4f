/*
 * Describes one reward of an activity as a protobuf-net contract: P1 is field 1, written as a
 * two's-complement varint, and RewardType is field 2, written as its enum number. Each is a plain
 * property over a private backing field.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ActivityRewardInfo")]
    [Serializable]
    public class ActivityRewardInfo
    {
        private int _P1;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"P1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P1
        {
            get { return _P1; }
            // The setter takes any int unchecked; with TwosComplement a negative P1 still
            // round-trips but costs ten bytes on the wire.
            set { _P1 = value; }
        }

        private ActivityRewardType _RewardType;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"RewardType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ActivityRewardType RewardType
        {
            get { return _RewardType; }
            set { _RewardType = value; }
        }
    }
}
