using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProQuestRewardInfo
    {
        [ProtoMember(1)]
        public int RewardType { get; set; }
    }
}
