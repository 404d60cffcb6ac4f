/*
 * Protobuf-net message sending an int count at tag 1 and a uint oldest sequence id at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMomentsOldListReq
    {
        [ProtoMember(1)]
        public int Count { get; set; }

        [ProtoMember(2)]
        public uint OldestSeqId { get; set; }
    }
}
