/*
 * Holds a rank and a sub-rank, two enum values under protobuf tags 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ResultRange")]
    [Serializable]
    public class ResultRange
    {
        private RankType _Rank;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        private SubRankType _SubRank;
        /// <summary>
        /// SubRank is a separate field from Rank, so any pair of values the two enums allow can be
        /// stored.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }
    }
}
