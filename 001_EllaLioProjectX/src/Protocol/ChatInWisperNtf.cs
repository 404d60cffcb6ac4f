using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatInWisperNtf
    {
        [ProtoMember(1)]
        public ProChatInfo ChatInfo { get; set; }
    }
}
