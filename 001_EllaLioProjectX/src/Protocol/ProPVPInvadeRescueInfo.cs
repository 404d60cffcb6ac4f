using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProPVPInvadeRescueInfo
    {
        [ProtoMember(1)]
        public ProPVPSignalInfo SourceSignalInfo { get; set; }
    }
}
