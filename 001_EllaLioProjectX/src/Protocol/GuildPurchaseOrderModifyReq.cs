/*
 * Protobuf-net message sending an int item count at tag 1 and a ulong order instance id at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderModifyReq
    {
        [ProtoMember(1)]
        public int ItemCount { get; set; }

        [ProtoMember(2)]
        public ulong OrderInstanceId { get; set; }
    }
}
