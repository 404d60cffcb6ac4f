using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBenefitsListAck
    {
        [ProtoMember(1)]
        public int BenefitsListVersion { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
