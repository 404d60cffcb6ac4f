/*
 * Protobuf acknowledgement for receiving a benefit: it returns the benefit instance id and integer
 * type, a result, and two update lists, one for currencies and one for store items, both empty by
 * default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBenefitsReceiveAck
    {
        [ProtoMember(1)]
        public ulong BenefitsInstanceId { get; set; }

        [ProtoMember(2)]
        public int BenefitsType { get; set; }

        [ProtoMember(3)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateList { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(4)]
        public int Result { get; set; }

        [ProtoMember(5)]
        public List<ProStoreItemUpdateInfo> StoreItemUpdateList { get; set; } = new List<ProStoreItemUpdateInfo>();
    }
}
