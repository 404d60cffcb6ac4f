/*
 * Protobuf-net message returning an int result and a list of ProIdValueInfo entries at tag 2. The
 * list is empty by default, never null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseAuctionIdAndPriceListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProIdValueInfo> AuctionIdAndPriceList { get; set; } = new List<ProIdValueInfo>();
    }
}
