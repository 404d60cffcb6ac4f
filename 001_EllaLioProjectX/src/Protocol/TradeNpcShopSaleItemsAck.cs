/*
 * Protobuf message with Result, DataVersion and NextRefreshTime, plus four lists: currency
 * updates, ship store item updates, store item updates and the shop's item entries. Tags 1 to 7
 * follow the alphabetical order of the members.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TradeNpcShopSaleItemsAck
    {
        /// <summary>
        /// Every list here starts empty, so a list that was not sent reads as empty rather than
        /// null.
        /// </summary>
        [ProtoMember(1)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateInfo { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(2)]
        public uint DataVersion { get; set; }

        [ProtoMember(3)]
        public long NextRefreshTime { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }

        [ProtoMember(5)]
        public List<ProShipStoreItemUpdateInfo> ShipStoreItemUpdateInfos { get; set; } = new List<ProShipStoreItemUpdateInfo>();

        [ProtoMember(6)]
        public List<ProStoreItemUpdateInfo> StoreItemUpdateInfos { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(7)]
        public List<ProTradeNpcShopItemInfo> TradeNpcShopItemInfos { get; set; } = new List<ProTradeNpcShopItemInfo>();
    }
}
