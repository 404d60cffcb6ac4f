using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ServerDisconnectNtf
    {
        [ProtoMember(1)]
        public string ErrorCode { get; set; }
    }
}
