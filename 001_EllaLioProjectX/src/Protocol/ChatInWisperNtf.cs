/*
 * Holds chat info at tag 1 and content at tag 2, swapped relative to ChatInWisperReq.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatInWisperNtf
    {
        [ProtoMember(1)]
        public ProChatInfo ChatInfo { get; set; }

        [ProtoMember(2)]
        public ProChatCententInfo ChatContent { get; set; }
    }
}
