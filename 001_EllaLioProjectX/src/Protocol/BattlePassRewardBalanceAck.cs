/*
 * Holds currency and store item update lists and a Result code, plus the IsUpgradedReward flag and
 * Level that the request also carries, under tags 2 and 3 here but 1 and 2 there.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassRewardBalanceAck
    {
        [ProtoMember(1)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdate { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(2)]
        public bool IsUpgradedReward { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }

        [ProtoMember(4)]
        public List<ProStoreItemUpdateInfo> MStoreItemList { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(5)]
        public int Result { get; set; }
    }
}
