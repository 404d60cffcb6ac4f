/*
 * Protobuf-net message with three version numbers at tags 1 to 3: an int BenefitsListVersion, and
 * GuildJoinApplyListVersion and GuildMessageListVersion, both uint.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerGuildInfoInitReq
    {
        [ProtoMember(1)]
        public int BenefitsListVersion { get; set; }

        [ProtoMember(2)]
        public uint GuildJoinApplyListVersion { get; set; }

        [ProtoMember(3)]
        public uint GuildMessageListVersion { get; set; }
    }
}
