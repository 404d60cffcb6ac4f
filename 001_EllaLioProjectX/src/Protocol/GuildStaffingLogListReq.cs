/*
 * Protobuf-net message sending a long cached last log time and an int version.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildStaffingLogListReq
    {
        [ProtoMember(1)]
        public long CacheLastLogTime { get; set; }

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}
