/*
 * Protobuf-net message sending a key string and a SearchGuildName flag at tags 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSearchReq
    {
        [ProtoMember(1)]
        public string Key { get; set; }

        [ProtoMember(2)]
        public bool SearchGuildName { get; set; }
    }
}
