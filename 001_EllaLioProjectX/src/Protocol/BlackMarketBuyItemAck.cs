/*
 * Reports a Result code with three update lists, for currency, ship store items and store items;
 * each list starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BlackMarketBuyItemAck
    {
        [ProtoMember(1)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateInfo { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public List<ProShipStoreItemUpdateInfo> ShipStoreItemUpdateInfo { get; set; } = new List<ProShipStoreItemUpdateInfo>();

        [ProtoMember(4)]
        public List<ProStoreItemUpdateInfo> StoreItemUpdateInfo { get; set; } = new List<ProStoreItemUpdateInfo>();
    }
}
