/*
 * Carries a single AccRewardIndex as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassChallangeQuestAccRewardBalanceReq
    {
        [ProtoMember(1)]
        public int AccRewardIndex { get; set; }
    }
}
