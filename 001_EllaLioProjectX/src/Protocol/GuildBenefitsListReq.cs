/*
 * Protobuf request carrying the integer BenefitsListVersion under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBenefitsListReq
    {
        [ProtoMember(1)]
        public int BenefitsListVersion { get; set; }
    }
}
