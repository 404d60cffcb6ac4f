/*
 * Data container for a player's auction items, keyed by ulong instance id; an update passes only
 * an item's state and current count.
 */
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IAuctionDataContainer
    {
        // Auction item
        List<AuctionItemDetailInfo> GetPlayerAuctionItemList();
        AuctionItemDetailInfo GetPlayerAuctionItemByInsId(ulong insId);
        void AddPlayerAuctionItem(AuctionItemDetailInfo info);
        void UpdatePlayerAuctionItem(ulong insId, AuctionItemState state, int currCount);
        void RemovePlayerAuctionItem(ulong insId);
        void ClearPlayerAuctionItem();
    }
}
