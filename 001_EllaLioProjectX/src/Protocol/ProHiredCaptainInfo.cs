using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProHiredCaptainInfo
    {
        [ProtoMember(1)]
        public ProHiredCaptainStaticInfo StaticInfo { get; set; }
    }
}
