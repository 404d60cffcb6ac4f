/*
 * Protobuf-net contract with a result code and three lists (currency updates, store item updates
 * and int stored indexes), each initialized empty so that absent lists read as empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class MailGetAllMailAck
    {
        [ProtoMember(1)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateList { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public List<ProStoreItemUpdateInfo> StoreItemUpdateList { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(4)]
        public List<int> StoredIndexList { get; set; } = new List<int>();
    }
}
