using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GMClientProtocolAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
