/*
 * Protobuf-net message with three lists, currency updates, id-value item pairs and store item
 * updates, at tags 1 to 3, and an int Result at tag 4; every list starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class NpcShopBuyItemAck
    {
        [ProtoMember(1)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateList { get; set; } = new List<ProCurrencyUpdateInfo>();

        /// <summary>
        /// Same element type as NpcShopBuyItemReq.ItemList.
        /// </summary>
        [ProtoMember(2)]
        public List<ProIdValueInfo> ItemList { get; set; } = new List<ProIdValueInfo>();

        [ProtoMember(3)]
        public List<ProStoreItemUpdateInfo> ItemUpdateList { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(4)]
        public int Result { get; set; }
    }
}
