/*
 * Protobuf request carrying the unsigned guild id to join.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildJoinReq
    {
        [ProtoMember(1)]
        public uint GuildId { get; set; }
    }
}
