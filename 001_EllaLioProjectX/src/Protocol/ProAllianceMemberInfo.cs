/*
 * Protobuf-net message joining a uint GuildId to a uint AllianceId, with an int
 * GuildEvaluateScore, a long JoinTime and a nested ProGuildSimplestInfo at tags 1 to 5.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAllianceMemberInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public int GuildEvaluateScore { get; set; }

        [ProtoMember(3)]
        public uint GuildId { get; set; }

        [ProtoMember(4)]
        public long JoinTime { get; set; }

        [ProtoMember(5)]
        public ProGuildSimplestInfo GuildInfo { get; set; }
    }
}
