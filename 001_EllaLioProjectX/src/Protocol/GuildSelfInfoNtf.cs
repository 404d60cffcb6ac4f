/*
 * Protobuf-net message whose only field, tag 1, holds a ProGuildBasicInfo.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSelfInfoNtf
    {
        [ProtoMember(1)]
        public ProGuildBasicInfo BasicInfo { get; set; }
    }
}
