using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerCrackInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
