using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPVPInvadeRescueInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
