/*
 * Carries a single BuyLevel value as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassLevelPurchaseReq
    {
        [ProtoMember(1)]
        public int BuyLevel { get; set; }
    }
}
