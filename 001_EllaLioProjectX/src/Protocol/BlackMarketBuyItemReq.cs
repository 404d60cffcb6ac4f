/*
 * Names a shop item id and a count, with the count at tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BlackMarketBuyItemReq
    {
        [ProtoMember(1)]
        public int ShopItemCount { get; set; }

        [ProtoMember(2)]
        public int ShopItemId { get; set; }
    }
}
