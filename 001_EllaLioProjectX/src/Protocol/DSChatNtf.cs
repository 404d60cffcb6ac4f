/*
 * Chat notification whose only payload is a Version number.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSChatNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
