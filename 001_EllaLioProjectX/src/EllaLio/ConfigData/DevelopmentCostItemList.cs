/*
 * Holds a cost number with a RankType and a SubRankType as three optional protobuf-net fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"DevelopmentCostItemList")]
    [Serializable]
    public class DevelopmentCostItemList
    {
        private int _CostNum;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"CostNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CostNum
        {
            get { return _CostNum; }
            set { _CostNum = value; }
        }

        /// <summary>
        /// Rank and SubRank are stored as their enums' numeric values in fields 2 and 3; absent
        /// ones read back as each enum's zero value.
        /// </summary>
        private RankType _Rank;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }
    }
}
