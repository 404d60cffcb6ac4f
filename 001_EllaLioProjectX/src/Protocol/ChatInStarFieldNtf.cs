/*
 * Holds chat info at tag 1 and content at tag 2, swapped relative to ChatInStarFieldReq.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatInStarFieldNtf
    {
        [ProtoMember(1)]
        public ProChatInfo ChatInfo { get; set; }

        [ProtoMember(2)]
        public ProChatCententInfo ChatContent { get; set; }
    }
}
