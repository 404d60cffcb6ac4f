/*
 * Protobuf-net message sending a long cache time, a uint guild id and an int version at tags 1 to
 * 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMessageGetReq
    {
        [ProtoMember(1)]
        public long CacheLastMessageTime { get; set; }

        [ProtoMember(2)]
        public uint GuildId { get; set; }

        [ProtoMember(3)]
        public int Version { get; set; }
    }
}
