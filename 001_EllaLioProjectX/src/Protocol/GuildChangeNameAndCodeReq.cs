/*
 * Protobuf request carrying the new guild code under tag 1 and the new name under tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildChangeNameAndCodeReq
    {
        [ProtoMember(1)]
        public string NewGuildCode { get; set; }

        [ProtoMember(2)]
        public string NewGuildName { get; set; }
    }
}
