/*
 * Protobuf message with GroupId, StepId and Result, plus lists of currency and store item updates.
 * Here the lists take tags 4 and 5 after the ints, and StepId sits at tag 3.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class UserGuideSaveGroup4CompletedAck
    {
        [ProtoMember(1)]
        public int GroupId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int StepId { get; set; }

        [ProtoMember(4)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateList { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(5)]
        public List<ProStoreItemUpdateInfo> ItemUpdateList { get; set; } = new List<ProStoreItemUpdateInfo>();
    }
}
