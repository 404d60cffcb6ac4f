/*
 * Protobuf-net message sending a key string, an int language type and a SearchGuildName flag at
 * tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSearch4JoinReq
    {
        [ProtoMember(1)]
        public string Key { get; set; }

        [ProtoMember(2)]
        public int LanguageType { get; set; }

        [ProtoMember(3)]
        public bool SearchGuildName { get; set; }
    }
}
