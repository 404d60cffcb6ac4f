/*
 * Groups ProFactionCreditLevelRewardInfoSub entries under one FactionId. RewardInfoList starts
 * empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProFactionCreditLevelRewardInfo
    {
        [ProtoMember(1)]
        public int FactionId { get; set; }

        [ProtoMember(2)]
        public List<ProFactionCreditLevelRewardInfoSub> RewardInfoList { get; set; } = new List<ProFactionCreditLevelRewardInfoSub>();
    }
}
