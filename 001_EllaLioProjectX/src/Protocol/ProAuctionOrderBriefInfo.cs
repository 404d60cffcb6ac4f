/*
 * Protobuf-net message with an int Count at tag 1 and a long Price at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAuctionOrderBriefInfo
    {
        [ProtoMember(1)]
        public int Count { get; set; }

        [ProtoMember(2)]
        public long Price { get; set; }
    }
}
