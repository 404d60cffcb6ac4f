/*
 * Protobuf notification whose single boolean IsFailed flag marks a failed outcome when true.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildActionCompletedOrFailedNtf
    {
        [ProtoMember(1)]
        public bool IsFailed { get; set; }
    }
}
