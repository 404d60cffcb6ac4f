/*
 * Declares no members, so protobuf-net writes it as an empty message.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AuctionItemQueryByIdListAck
    {
    }
}
