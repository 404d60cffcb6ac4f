/*
 * Returns the AccRewardIndex at tag 1, as in the request, plus a store item update list and a
 * Result code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassChallangeQuestAccRewardBalanceAck
    {
        [ProtoMember(1)]
        public int AccRewardIndex { get; set; }

        [ProtoMember(2)]
        public List<ProStoreItemUpdateInfo> MStoreItemList { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
