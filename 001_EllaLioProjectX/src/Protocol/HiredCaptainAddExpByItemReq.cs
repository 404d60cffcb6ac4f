/*
 * Protobuf-net contract naming a captain by ulong instance id, plus an item id and an item count.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainAddExpByItemReq
    {
        [ProtoMember(1)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(2)]
        public int ItemCount { get; set; }

        [ProtoMember(3)]
        public int ItemId { get; set; }
    }
}
