/*
 * Holds chat content and chat info at tags 1 and 2, plus a DestGameUserId string at tag 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatInWisperReq
    {
        [ProtoMember(1)]
        public ProChatCententInfo ChatContent { get; set; }

        [ProtoMember(2)]
        public ProChatInfo ChatInfo { get; set; }

        [ProtoMember(3)]
        public string DestGameUserId { get; set; }
    }
}
