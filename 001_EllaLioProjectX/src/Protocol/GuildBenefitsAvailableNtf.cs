/*
 * Protobuf notification carrying three benefit groups: one sovereignty benefits object and two
 * lists, common and information point, each list starting empty so it is never null on a new
 * message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBenefitsAvailableNtf
    {
        [ProtoMember(1)]
        public ProGuildBenefitsSovereignty BenefitsSovereignty { get; set; }

        [ProtoMember(2)]
        public List<ProGuildBenefitsCommon> CommonBenefitsList { get; set; } = new List<ProGuildBenefitsCommon>();

        [ProtoMember(3)]
        public List<ProGuildBenefitsInformationPoint> InformationPointBenefitsList { get; set; } = new List<ProGuildBenefitsInformationPoint>();
    }
}
