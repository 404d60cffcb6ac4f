/*
 * Protobuf contract bundling three ProStoreItemInfo entries, Item, BindItem and FreezingItem, with
 * three int change values. Any entry left unset reads back as null, so check each before use.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProStoreItemUpdateInfo
    {
        [ProtoMember(1)]
        public ProStoreItemInfo BindItem { get; set; }

        [ProtoMember(2)]
        public int BindItemChangeValue { get; set; }

        [ProtoMember(3)]
        public int ChangeValue { get; set; }

        [ProtoMember(4)]
        public ProStoreItemInfo FreezingItem { get; set; }

        [ProtoMember(5)]
        public int FreezingItemChangeValue { get; set; }

        [ProtoMember(6)]
        public ProStoreItemInfo Item { get; set; }
    }
}
