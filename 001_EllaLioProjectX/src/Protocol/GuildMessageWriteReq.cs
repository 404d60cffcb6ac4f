/*
 * Protobuf-net message carrying a content string at tag 1 and a uint guild id at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMessageWriteReq
    {
        [ProtoMember(1)]
        public string Content { get; set; }

        [ProtoMember(2)]
        public uint GuildId { get; set; }
    }
}
