using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSUserGuideStepInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
