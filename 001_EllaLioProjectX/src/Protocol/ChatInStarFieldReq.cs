/*
 * Holds chat content at tag 1 and chat info at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatInStarFieldReq
    {
        [ProtoMember(1)]
        public ProChatCententInfo ChatContent { get; set; }

        [ProtoMember(2)]
        public ProChatInfo ChatInfo { get; set; }
    }
}
