/*
 * Protobuf-net reply with an int result and two lists, currency updates and store item updates,
 * both initialised so they are never null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StoreItemUseAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProCurrencyUpdateInfo> UpdateCurrencyList { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(3)]
        public List<ProStoreItemUpdateInfo> UpdateItemList { get; set; } = new List<ProStoreItemUpdateInfo>();
    }
}
