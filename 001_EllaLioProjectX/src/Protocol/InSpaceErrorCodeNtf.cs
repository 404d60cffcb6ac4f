using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceErrorCodeNtf
    {
        [ProtoMember(1)]
        public string ErrorCode { get; set; }
    }
}
