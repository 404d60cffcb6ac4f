/*
 * Tracks one purchasable gift package: its id and category, how its buy limit is counted,
 * purchases in the current cycle against that cycle's limit, expiry and next refresh time, and
 * whether it has been triggered.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProRechargeGiftPackage
    {
        [ProtoMember(1)]
        public int BuyCountLimitType { get; set; }

        [ProtoMember(2)]
        public int Category { get; set; }

        [ProtoMember(3)]
        public int CurrCycleBuyCount { get; set; }

        [ProtoMember(4)]
        public int CurrCycleBuyCountLimit { get; set; }

        [ProtoMember(5)]
        public long ExpireTime { get; set; }

        [ProtoMember(6)]
        public int Id { get; set; }

        [ProtoMember(7)]
        public bool IsTriggered { get; set; }

        [ProtoMember(8)]
        public long NextRefreshTime { get; set; }
    }
}
