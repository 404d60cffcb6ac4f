/*
 * One quest reward: a reward type code plus an ordered list of integer parameters, empty by
 * default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProQuestRewardInfo
    {
        [ProtoMember(1)]
        public int RewardType { get; set; }

        [ProtoMember(2)]
        public List<int> RewardParamList { get; set; } = new List<int>();
    }
}
