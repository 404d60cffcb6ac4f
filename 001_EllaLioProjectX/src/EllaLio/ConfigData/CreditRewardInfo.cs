/*
 * Pairs a credit count with a faction id for protobuf-net, as two optional varint fields numbered
 * 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CreditRewardInfo")]
    [Serializable]
    public class CreditRewardInfo
    {
        /// <summary>
        /// A negative count is written as a ten-byte varint under TwosComplement rather than in
        /// zigzag form.
        /// </summary>
        private int _CreditCount;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"CreditCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CreditCount
        {
            get { return _CreditCount; }
            set { _CreditCount = value; }
        }

        private int _FactionId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"FactionId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FactionId
        {
            get { return _FactionId; }
            set { _FactionId = value; }
        }
    }
}
