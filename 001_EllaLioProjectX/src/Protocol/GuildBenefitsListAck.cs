/*
 * Protobuf acknowledgement holding the same three benefit groups as the available-benefits
 * notification plus a list version and a result; here the groups sit at tags 3 to 5 rather than 1
 * to 3, so the two messages do not share tag numbers for the same fields.
 */
using System.Collections.Generic;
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

        [ProtoMember(3)]
        public ProGuildBenefitsSovereignty BenefitsSovereignty { get; set; }

        [ProtoMember(4)]
        public List<ProGuildBenefitsCommon> CommonBenefitsList { get; set; } = new List<ProGuildBenefitsCommon>();

        [ProtoMember(5)]
        public List<ProGuildBenefitsInformationPoint> InformationPointBenefitsList { get; set; } = new List<ProGuildBenefitsInformationPoint>();
    }
}
