/*
 * Protobuf notification carrying one guild logo info record under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildLogoInfoNtf
    {
        [ProtoMember(1)]
        public ProGuildLogoInfo Logo { get; set; }
    }
}
