/*
 * Selects a reward with an IsUpgradedReward flag at tag 1 and a Level at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassRewardBalanceReq
    {
        [ProtoMember(1)]
        public bool IsUpgradedReward { get; set; }

        [ProtoMember(2)]
        public int Level { get; set; }
    }
}
