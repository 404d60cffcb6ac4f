using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProChatCententInfo
    {
        [ProtoMember(1)]
        public ProPlayerSimplestInfo ChatContentPlayer { get; set; }
    }
}
