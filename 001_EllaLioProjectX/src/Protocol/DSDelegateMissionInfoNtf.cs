using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSDelegateMissionInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
