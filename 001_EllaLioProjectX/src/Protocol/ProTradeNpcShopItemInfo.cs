/*
 * Protobuf contract pairing a TradeItemId with its long Price in an NPC shop.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProTradeNpcShopItemInfo
    {
        [ProtoMember(1)]
        public int TradeItemId { get; set; }

        [ProtoMember(2)]
        public long Price { get; set; }
    }
}
