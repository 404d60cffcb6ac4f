/*
 * Returns the bought level, one currency update record and a Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassLevelPurchaseAck
    {
        [ProtoMember(1)]
        public int BuyLevel { get; set; }

        [ProtoMember(2)]
        public ProCurrencyUpdateInfo CurrencyUpdate { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
