/*
 * Holds one reward entry: an Id, a long AchievedTime, and a RewardGet flag that reads back false
 * when omitted.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProFactionCreditLevelRewardInfoSub
    {
        [ProtoMember(1)]
        public long AchievedTime { get; set; }

        [ProtoMember(2)]
        public int Id { get; set; }

        [ProtoMember(3)]
        public bool RewardGet { get; set; }
    }
}
