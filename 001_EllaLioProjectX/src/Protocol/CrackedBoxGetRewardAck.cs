/*
 * Returns a BoxItemIndex, a Result code and a store item update list that starts empty rather than
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CrackedBoxGetRewardAck
    {
        [ProtoMember(1)]
        public int BoxItemIndex { get; set; }

        [ProtoMember(2)]
        public List<ProStoreItemUpdateInfo> ItemUpdateList { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
