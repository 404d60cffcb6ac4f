using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatInSolarSystemNtf
    {
        [ProtoMember(1)]
        public ProChatInfo ChatInfo { get; set; }
    }
}
