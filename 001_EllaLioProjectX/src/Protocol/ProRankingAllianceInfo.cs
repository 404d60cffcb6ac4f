/*
 * One alliance entry of a ranking: id, name, logo, the time it was last updated and its integer
 * score.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProRankingAllianceInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public ProAllianceLogoInfo LogoInfo { get; set; }

        [ProtoMember(4)]
        public long UpdateTime { get; set; }

        [ProtoMember(5)]
        public int Score { get; set; }
    }
}
