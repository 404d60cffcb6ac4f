using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// A trade item an NPC lists: the NPC, and the item's price now and before the last refresh.
    /// </summary>
    [ProtoContract]
    public class ProTradeListItemInfo
    {
        [ProtoMember(1)]
        public int TradeItemId { get; set; }

        [ProtoMember(2)]
        public ProNpcDNId TradeNpcDNId { get; set; }

        [ProtoMember(3)]
        public long CurrPrice { get; set; }

        [ProtoMember(4)]
        public long OldPrice { get; set; }
    }
}
