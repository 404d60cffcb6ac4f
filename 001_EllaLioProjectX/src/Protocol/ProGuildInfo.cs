/*
 * Wraps a single ProGuildBasicInfo as field 1 of a protobuf-net message.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildInfo
    {
        [ProtoMember(1)]
        public ProGuildBasicInfo BasicInfo { get; set; }
    }
}
