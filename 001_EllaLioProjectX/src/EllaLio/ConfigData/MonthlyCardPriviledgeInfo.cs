/*
 * Pairs an integer parameter P1 with a MonthlyCardPriviledgeType as two optional protobuf-net
 * fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"MonthlyCardPriviledgeInfo")]
    [Serializable]
    public class MonthlyCardPriviledgeInfo
    {
        /// <summary>
        /// P1 comes first as field 1 and the type second as field 2; data is matched by these
        /// numbers, not by declaration order.
        /// </summary>
        private int _P1;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"P1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P1
        {
            get { return _P1; }
            set { _P1 = value; }
        }

        private MonthlyCardPriviledgeType _PriviledgeType;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"PriviledgeType", DataFormat = ProtoBuf.DataFormat.Default)]
        public MonthlyCardPriviledgeType PriviledgeType
        {
            get { return _PriviledgeType; }
            set { _PriviledgeType = value; }
        }
    }
}
