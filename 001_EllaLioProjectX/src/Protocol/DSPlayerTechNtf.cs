using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerTechNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
