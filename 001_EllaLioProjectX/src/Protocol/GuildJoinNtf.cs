/*
 * Protobuf notification carrying one guild basic info record under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildJoinNtf
    {
        [ProtoMember(1)]
        public ProGuildBasicInfo BasicInfo { get; set; }
    }
}
