/*
 * Reports a Result code together with currency updates and store item updates, both lists starting
 * empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassAllLevelRewardBalanceAck
    {
        [ProtoMember(1)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdate { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(2)]
        public List<ProStoreItemUpdateInfo> MStoreItemList { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
