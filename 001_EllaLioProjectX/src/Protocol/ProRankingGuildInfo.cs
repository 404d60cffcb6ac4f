/*
 * One guild entry of a ranking, like the alliance entry but with a CodeName as well; LogoInfo is a
 * nested message left null when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProRankingGuildInfo
    {
        [ProtoMember(1)]
        public uint GuildId { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string CodeName { get; set; }

        [ProtoMember(4)]
        public ProGuildLogoInfo LogoInfo { get; set; }

        [ProtoMember(5)]
        public long UpdateTime { get; set; }

        [ProtoMember(6)]
        public int Score { get; set; }
    }
}
